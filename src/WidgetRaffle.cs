/*
 * Stores itself in the static Instance when it wakes, nothing else.
 */
using UnityEngine;

public class WidgetRaffle : WidgetWindowBase {
	
	public static WidgetRaffle Instance;
	
	
	protected override void Awake(){
		base.Awake();
		
		Instance = this;
	}
	
}
