// Stand-in for NGUI: the widgets that the game's scripts write (labels, sprites, filled sprites,
// sliders, a text input). They keep their values; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";

    /// <summary>The text's size in font heights: half a height a character, one line.</summary>
    public Vector2 relativeSize
    {
        get { return new Vector2((text ?? "").Length * 0.5f, 1); }
    }
}

public class UISprite : MonoBehaviour
{
    public string spriteName;

    /// <summary>Snaps the widget to whole pixels.</summary>
    public void MakePixelPerfect()
    {
        Vector3 position = transform.localPosition;
        position.x = Mathf.Round(position.x);
        position.y = Mathf.Round(position.y);
        transform.localPosition = position;
    }
}

public class UIFilledSprite : UISprite
{
    public float fillAmount = 1;
}

public class UISlider : MonoBehaviour
{
    public float sliderValue;
}

/// <summary>Typed text goes to its label.</summary>
public class UIInput : MonoBehaviour
{
    public UILabel label;
    public bool selected;

    public string text
    {
        get { return label.text; }
        set { label.text = value; }
    }
}
