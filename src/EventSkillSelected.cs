using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public delegate void EventSkillSelected(int skill);
