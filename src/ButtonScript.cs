/*
 * A clickable GUI button that logs its buttonID on click, lets callers set the text of a UILabel
 * on itself or a child, and finds the nearest GenericGuiScreen on itself or an ancestor. Each time
 * it is enabled it snaps back to the local scale and position cached in Awake.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour
{
    public string buttonID = "";

    GenericGuiScreen parentScreen;
    private UILabel label;

    Vector3 defaultScale;
    Vector3 defaultPosition;

    void Awake()
    {
        defaultScale = transform.localScale;
        defaultPosition = transform.localPosition;
    }

    // Use this for initialization
    void Start()
    {
        Transform curr = transform;
        // Stops at the first GenericGuiScreen found, or once the walk passes the root and curr
        // becomes null.
        while (parentScreen == null &&
            curr != null)
        {
            if (curr.GetComponent<GenericGuiScreen>() != null)
            {
                parentScreen = curr.GetComponent<GenericGuiScreen>();
            }
            else
            {
                curr = curr.parent;
            }
        }

        label = (UILabel)GetComponentInChildren(typeof(UILabel));
    }
	
    // Update is called once per frame
    void Update()
    {
    }

    void OnClick()
    {
        Debug.Log("I was clicked: " + buttonID);
    }

    public void SetLabel(string p_sText)
    {
        if (label)
        {
            label.text = p_sText;
        }
    }

    void OnEnable()
    {
        transform.localScale = defaultScale;
        transform.localPosition = defaultPosition;
    }
}
