/*
 * Gives each MonoBehaviour subtype T one shared component instance. Instance returns the
 * registered one, else finds one in the scene, else creates a GameObject named after T under a
 * persistent Boot object. Awake registers the first instance and calls Init; DestroySelf calls
 * Dispose, clears the reference and destroys the object.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T: MonoSingleton<T>
{
	private static T mInstance;
	
	public static T Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(T)) as T;
				if (mInstance == null)
				{
					GameObject obj = new GameObject(typeof(T).Name);
					// AddComponent runs Awake at once on the new active object, so Init has
					// already run when this assignment completes.
					mInstance = obj.AddComponent<T>();
					
					GameObject root = GameObject.Find("Boot");
						
					if (root == null)
					{
						root = new GameObject("Boot");
						DontDestroyOnLoad(root);
					}
						
						
					if (root != null)
					{
						obj.transform.SetParent(root.transform);
					}
				}				
			}

			return mInstance;
		}
	}

    public static bool InstanceIsNull()
    {
        return mInstance == null;
    }
	

    public void Startup()
    { 
    }
	
	void Awake()
	{
		if (mInstance == null)
		{
			mInstance = this as T;
		}

		DontDestroyOnLoad(gameObject);

		Init();
		
	}

	protected virtual void Init()
	{
	}

	public void DestroySelf()
	{
		Dispose();
		mInstance = null;
		GameObject.Destroy(gameObject);
	}

	public virtual void Dispose()
	{
	}
	
}
