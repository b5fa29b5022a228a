using UnityEngine;

public class ButtonFirstCharge : FreshableButton
{
    public WidgetFirstRecharge widgetfirstrecharge;

	// Use this for initialization
	void Start () 
    {
        // widgetfirstrecharge must be assigned, since Init is called on it unchecked.
        widgetfirstrecharge.Init();
	}
	
}
