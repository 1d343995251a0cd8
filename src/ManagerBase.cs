using UnityEngine;

/// <summary>
/// Base class for the scene's managers: GetInstance() gives the scene's one T.
/// </summary>
public class ManagerBase<T> : MonoBehaviour where T : ManagerBase<T>
{
    static T instance;

    public static T GetInstance()
    {
        return instance;
    }

    protected virtual void Awake()
    {
        instance = (T)this;
    }
}
