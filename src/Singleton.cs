/*
 * Lazily creates one T with new() on first access to instance and calls its Init. Release drops
 * the reference without calling Dispose, so the next access creates and initialises a fresh
 * instance.
 */
using UnityEngine;

public abstract class Singleton<T> where T : class, new()
{
    public abstract void Dispose();
    private static T m_instance;
    public static T instance
    {
        get
        {
            if (Singleton<T>.m_instance == null)
            {
                Singleton<T>.m_instance = new T();

                if (Singleton<T>.m_instance != null)
                {
                    (Singleton<T>.m_instance as Singleton<T>).Init();
                }
            }
            return Singleton<T>.m_instance;
        }
    }

    public static void Release()
    {
        if (Singleton<T>.m_instance != null)
        {
            Singleton<T>.m_instance = null;
        }
    }

    protected virtual void Init()
    {
    }
}
