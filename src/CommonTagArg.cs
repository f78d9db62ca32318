/*
 * Small value type carrying one integer index, set through its constructor.
 */
using LGui;

internal struct CommonTagArg
{
    public int index;
    public CommonTagArg(int aIndex)
    {
        index = aIndex;
    }
}
