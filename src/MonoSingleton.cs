/*
 * Gives each MonoBehaviour subclass a single static instance, registered in Awake. Another
 * instance appearing while the first still exists destroys its own component and throws.
 * Subclasses that override Awake must call base.Awake, and Inst stays null until the first Awake
 * runs.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T _instance;

    public static T Inst
    {
        get { return _instance; }
    }

    protected virtual void Awake()
    {
        if (_instance != null && _instance != this && _instance.gameObject != null)
        {
            Destroy(this);
            throw new System.Exception("Scene already have one MonoSingleton " + GetType());
        }
        else
        {
            _instance = this as T;
        }
    }
}
