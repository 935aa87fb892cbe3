// Stand-in for the NGUI widgets the game uses (UILabel, UISlider, UISprite): the values it sets and
// reads; nothing is drawn. Not NGUI.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
}
