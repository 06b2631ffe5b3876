using UnityEngine;

/// <summary>
/// A SingleMono whose object is kept across scene loads.
/// </summary>
public class SingleMonoDontDestroyOnLoad<T> : SingleMono<T> where T : SingleMono<T>
{
    protected new bool Awake()
    {
        if (!base.Awake())
        {
            return false;
        }
        DontDestroyOnLoad(gameObject);
        return true;
    }
}
