// Stands in for the NGUI library's widgets and input components (UIRect, UIWidget, UILabel, UISprite, UITexture,
// UIPanel, UIButton, UIInput, UIEventTrigger, UIDragObject): plain state, nothing is drawn.
// The touch messages (OnClick, OnPress) come from the engine's SendMessage.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    [SerializeField] protected float mAlpha = 1f;
    public virtual float alpha { get { return mAlpha; } set { mAlpha = value; } }
}

public class UIWidget : UIRect
{
    public int width = 100, height = 100, depth;
    public Color color = Color.white;
    // The alpha of a widget is its color's alpha.
    public override float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UITexture : UIWidget { }

public class UIPanel : UIRect
{
    public Vector4 baseClipRegion;
}

public class UIButton : MonoBehaviour
{
    public string normalSprite;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (enabled) EventDelegate.Execute(onClick);
    }
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onPress = new List<EventDelegate>();

    void OnPress(bool pressed)
    {
        if (pressed) EventDelegate.Execute(onPress);
    }
}

public class UIDragObject : MonoBehaviour
{
    public UIRect contentRect;
}
