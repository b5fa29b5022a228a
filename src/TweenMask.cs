/*
 * Shows or hides a mask on this object by driving one of three tween components, chosen by type,
 * reusing the component if present and adding it otherwise. Both methods copy the duration and
 * strength settings, set the show flag and hand over the completion callback, while the tween
 * component does the animating. A type value with no case does nothing.
 */
using UnityEngine;

public class TweenMask : MonoBehaviour
{

	public TypeOfMask type;
	public float duration;
	public float waterpower;
	
	public float icepower;
	public float icealpha;
	
	public void Show(OnComplete onComplete)
	{
		switch(type)
		{
			case TypeOfMask.Sprite:
				TweenSprite sprite=null;
				if(gameObject.GetComponent<TweenSprite>())
				{
					sprite=gameObject.GetComponent<TweenSprite>();
				}
				else
				{
					sprite=gameObject.AddComponent<TweenSprite>();
				}
				// The object is activated so that the tween component on it can update and run the
				// reveal.
				gameObject.SetActive(true);
				sprite.duration=duration;
				sprite.show=true;
				// Assigning onComplete replaces any callback left on the same component by an
				// earlier Show or Hide.
				sprite.onComplete=onComplete;
				break;
			case TypeOfMask.FlowWater:
				TweenFlowWater water=null;
				if(gameObject.GetComponent<TweenFlowWater>())
				{
					water=gameObject.GetComponent<TweenFlowWater>();
				}
				else
				{
					water=gameObject.AddComponent<TweenFlowWater>();
				}
				gameObject.SetActive(true);
				water.duration=duration;
				// FlowWater takes waterpower as its peak strength, while Ice below takes both
				// icepower and icealpha.
				water.maxpower=this.waterpower;
				water.show=true;
				water.onComplete=onComplete;
				break;
			case TypeOfMask.Ice:
				TweenIce ice=null;
				if(gameObject.GetComponent<TweenIce>())
				{
					ice=gameObject.GetComponent<TweenIce>();
				}
				else
				{
					ice=gameObject.AddComponent<TweenIce>();
				}
				gameObject.SetActive(true);
				ice.duration=duration;
				ice.maxpower=icepower;
				ice.maxalpha=icealpha;
				ice.show=true;
				ice.onComplete=onComplete;
				break;
		}
	}
	
	/// <summary>
	/// Unlike Show, Hide neither activates nor deactivates the object, so the object must already
	/// be active for the tween to update.
	/// </summary>
	public void Hide(OnComplete onComplete)
	{
		switch(type)
		{
			case TypeOfMask.Sprite:
				TweenSprite sprite=null;
				if(gameObject.GetComponent<TweenSprite>())
				{
					sprite=gameObject.GetComponent<TweenSprite>();
				}
				else
				{
					sprite=gameObject.AddComponent<TweenSprite>();
				}
				sprite.duration=duration;
				sprite.show=false;
				sprite.onComplete=onComplete;
				break;
			case TypeOfMask.FlowWater:
				TweenFlowWater water=null;
				if(gameObject.GetComponent<TweenFlowWater>())
				{
					water=gameObject.GetComponent<TweenFlowWater>();
				}
				else
				{
					water=gameObject.AddComponent<TweenFlowWater>();
				}
				water.duration=duration;
				water.maxpower=this.waterpower;
				water.show=false;
				water.onComplete=onComplete;
				break;
			case TypeOfMask.Ice:
				TweenIce ice=null;
				if(gameObject.GetComponent<TweenIce>())
				{
					ice=gameObject.GetComponent<TweenIce>();
				}
				else
				{
					ice=gameObject.AddComponent<TweenIce>();
				}
				ice.duration=duration;
				ice.maxpower=icepower;
				ice.maxalpha=icealpha;
				ice.show=false;
				ice.onComplete=onComplete;
				break;
		}
	}
}
