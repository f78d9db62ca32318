/*
 * A small value type that pairs an index with a type number, both set through its constructor.
 */
using UnityEngine;
using DG.Tweening;

struct CommonArg
{
    public int index;
    public int type;

    public CommonArg(int aIndex, int aType)
    {
        this.index = aIndex;
        this.type = aType;
    }
}
