/*
 * Holds one HandPool in a static field and hands out hands from it. CreateHandRes creates the pool
 * once, GetHandPrefab takes a named hand and can reparent it, DespawnHand gives one back, and
 * Dispose releases and clears the pool. GetHandPrefab expects CreateHandRes to have run first.
 */
using UnityEngine;

public class HandResManager : Singleton<HandResManager>
{
    private static HandPool handPool;

    public void CreateHandRes()
    {
        if (handPool == null)
        { 
            handPool = new HandPool();
        }
    }

    public HandResManager()
    {
        // The pool field is static, so constructing any instance resets it to null for every
        // caller.
        handPool = null;
    }

    public GameObject GetHandPrefab(string name,Transform parent =null)
    {
        GameObject go = null;
        go = handPool.GetHand(name);
        if(go == null)
        {
            Debug.LogError(go);
        }
        else if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        return go;
    }

    public void DespawnHand(Transform tran)
    {
        if(handPool != null)
            handPool.DespawnHand(tran);
    }

    public override void Dispose()
    {
        if(handPool!=null)
        {
            handPool.Dispose();
            handPool = null;
        }
    }

}
