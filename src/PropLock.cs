/*
 * Shows either the enabled or the locked object for each prop slot, based on the level's allowed
 * items, and then hides the slot that does not fit the game mode. Start waits one frame, caches
 * each item's unlock level from LevelData, and then toggles the paired arrays. Both arrays are
 * indexed in parallel by ItemType cast to int. The click handler on a locked object reports the
 * cached unlock level, and Awake publishes the static Instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PropLock : MonoBehaviour {

	public GameObject[] goPropsEnable;
	public GameObject[] goPropsDisable;
	/// <summary>
	/// Indexed by (int)ItemType and sized for three items; it stays all zeros until Start fills it
	/// after its one-frame wait.
	/// </summary>
	private int[] propUnlockLevel = new int[3];

	public string Tips = "数组顺序：鱼钩、鱼饵、加时器.";

	/// <summary>
	/// 创建掉落道具使用
	/// </summary>
	/// <value>The instance.</value>
    public static PropLock Instance { get; private set; }		//  创建掉落道具使用


    /// <summary>
    /// True only when the level allows bait and the mode is not Time, since Start deactivates the
    /// enabled object in every other case.
    /// </summary>
    public bool isPropBaitIsActive
    {
        get
        {
            return goPropsEnable[(int)ItemType.Bait].activeSelf;
        }
    }

    public bool isPropTimerIsActive
    {
        get
        {
            return goPropsEnable[(int)ItemType.Timer].activeSelf;
        }
    }

	void Awake(){
		Instance = this;
	}

	IEnumerator Start () {
		// Resumes on the next frame, after other components' Start calls have run.
		yield return 0;

        propUnlockLevel[(int)ItemType.Hook] = LevelData.GetUnLockLevel(ItemType.Hook);
        propUnlockLevel[(int)ItemType.Bait] = LevelData.GetUnLockLevel(ItemType.Bait);
        propUnlockLevel[(int)ItemType.Timer] = LevelData.GetUnLockLevel(ItemType.Timer);

        ItemType[] allowItems = Auxfun.gm.levelData.AllowedItems;
		// Every slot starts locked, and ItemType.Hook + i maps the slot to its item, so i=2
		// matches ItemType.Hook+2. If allowItems is null, all slots stay locked.
		for (int i = 0; i < goPropsEnable.Length; i++) {

			goPropsEnable[i].SetActive(false);
			goPropsDisable[i].SetActive(true);
			if (allowItems != null) {
				for (int j = 0; j < allowItems.Length; j++) {
					if(allowItems[j] == ItemType.Hook + i){
						goPropsEnable[i].SetActive(true);
						goPropsDisable[i].SetActive(false);
						break;
					}
				}
			}
		}

		// Overrides the allowed-item result: Moves mode hides both timer objects and Time mode
		// hides both bait objects.
		if (Auxfun.gm.levelData.GameMode == GameMode.Moves) {
			goPropsEnable[(int)ItemType.Timer].SetActive(false);
			goPropsDisable[(int)ItemType.Timer].SetActive(false);
		}else if (Auxfun.gm.levelData.GameMode == GameMode.Time) {
			goPropsEnable[(int)ItemType.Bait].SetActive(false);
			goPropsDisable[(int)ItemType.Bait].SetActive(false);
		}

	}

	/// <summary>
	/// Matches the sender against the locked objects; its index cast to ItemType gives the name.
	/// The message shows for 1.5 seconds, and an unmatched sender does nothing.
	/// </summary>
	public void DisableButtonClickMessage(GameObject sender){
		for (int i = 0; i < goPropsDisable.Length; i++) {
			if(goPropsDisable[i] == sender){
				ItemType t = (ItemType)i;
				ContainerWidgets.Instance.CenterMessage(t.GetName() + "将在第"+propUnlockLevel[i]+"关解锁！",1.5f);
                return;
			}
		}
	}
	
}
