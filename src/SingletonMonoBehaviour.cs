/*
 * Gives each subclass a lazily found, cached static instance and removes extra copies of the
 * component when they wake.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    #region Singleton
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));


                if (instance == null)
                {
                    Debug.LogError(typeof(T) + "is nothing");
                }
            }

            return instance;
        }
    }
    #endregion

    #region abstract
    protected virtual void Awake()
    {
        CheckInstance();
    }
    #endregion

    protected bool CheckInstance()
    {
        if (this == Instance)
        {
            return true;
        }

        // Destroys only this component, not its GameObject; the object FindObjectOfType first
        // returned stays the instance.
        Destroy(this);
        return false;
    }
}
