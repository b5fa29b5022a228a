/*
 * A base button whose IsFresh is false unless a subclass overrides it.
 */
using UnityEngine;

public class FreshableButton : MonoBehaviour
{

    public BottomButtonsManager bottomButtonsManager;
	
    public virtual bool IsFresh {
        get { return false;}
    }

    public void SetDirty()
    {
    }


}
