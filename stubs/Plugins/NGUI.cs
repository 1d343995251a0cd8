// Stand-in for NGUI's UILabel and UISprite: components that keep what the game sets; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    /// <summary>
    /// A plain field here; in NGUI, setting text also marks the label for redrawing.
    /// </summary>
    public string text;
}

public class UISprite : MonoBehaviour
{
}
