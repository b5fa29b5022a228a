/*
 * Pages through handbook entries one at a time. The index setter fills the three labels, shows the
 * locker when the player's star count is below the entry's levelsUnlock value, hides the arrow at
 * either end, tweens the strip to 300 units per entry, and switches the items around the current
 * one on or off. Start opens entry 0, and MoveNext and MovePrev step by one.
 */
using UnityEngine;

public class WidgetHandBook : WidgetWindowBase {

	[SerializeField]
	TweenPosition tweenPosition;
	[SerializeField]
	GameObject buttonLeft,buttonRight;
	[SerializeField]
	GameObject locker;
	[SerializeField]
	UILabel labelName,labelDescription,labelTechnique;
	
	public static WidgetHandBook Instance;
	
	[SerializeField]
	int[] levelsUnlock = new int[0];
	
	[SerializeField]
	GameObject[] handBookItems = new GameObject[0];
	
	[SerializeField]
	string[] names = new string[0];
	
	[SerializeField]
	string[] descriptions = new string[0];
	[SerializeField]
	string[] techniques = new string[0];
	
	
	int _index;
	
	
	int index{

		get{
			return _index;
		}
		set{
			
			_index = value;
			
			buttonLeft.SetActive(value != 0);
			
			labelName.text = names[value];
			labelDescription.text = descriptions[value];
			labelTechnique.text = techniques[value];
			
			
			int stars = UiMqnger.data.pointstars.Count;
			
			// Example: with 4 stars and levelsUnlock 6, description and technique are hidden and
			// the locker shows.
			labelDescription.gameObject.SetActive(stars >= levelsUnlock[value]);
			labelTechnique.gameObject.SetActive(stars >= levelsUnlock[value]);
			locker.SetActive(stars < levelsUnlock[value]);
			
			
			
			
			
			buttonRight.SetActive(value != handBookItems.Length - 1);
			
			
			// The tween restarts from where the strip is now, so a page change during a slide
			// carries on to x = 300 * value.
			tweenPosition.SetStartToCurrentValue();
			
			tweenPosition.to = new Vector3(300 * value,0,0);
			
			tweenPosition.ResetToBeginning();
			
			
			tweenPosition.PlayForward();
			
			
			
			
			// Example at index 3: items 2 and 4 are switched on and 1 and 5 off, while items
			// further away keep their state.
			if(value > 0)
				handBookItems[value - 1].SetActive(true);
			
			if(value > 1)
				handBookItems[value - 2].SetActive(false);
			
			
			
			if(value < handBookItems.Length - 1)
				handBookItems[value + 1].SetActive(true);
			
			if(value < handBookItems.Length - 2)
				handBookItems[value + 2].SetActive(false);
	
			
			
		}
	}
	
	
	protected override void Awake(){
		base.Awake();
		Instance = this;
	}
	
	protected override void Start ()
	{
		base.Start();
		index = 0;
		
	}
	
	
	public void MoveNext(){
		index++;
	}
	
	public void MovePrev(){
		index--;
	}
	
	
	
}
