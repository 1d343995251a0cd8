/*
 * Base for GUI screens: Init fetches the shared StateManager, and showing or hiding a screen
 * toggles its GameObject's active state.
 */
using UnityEngine;

public class GenericGuiScreen : MonoBehaviour 
{
    public StateManager sm;

    public void Init()
    {
        sm = ManagerBase<StateManager>.GetInstance();
    }

    public virtual void ShowScreen()
    {
        this.gameObject.SetActive(true);
    }

    public virtual void HideScreen()
    {
        this.gameObject.SetActive(false);
    }
}
