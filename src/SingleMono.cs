using UnityEngine;

/// <summary>
/// One instance per type, reached through Instance; a second copy destroys its own object.
/// </summary>
public class SingleMono<T> : MonoBehaviour where T : SingleMono<T>
{
    public static T Instance { get; private set; }

    /// <summary>
    /// Returns false for a second copy, so callers skip their own set-up.
    /// </summary>
    protected bool Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return false;
        }
        Instance = (T)this;
        return true;
    }
}
