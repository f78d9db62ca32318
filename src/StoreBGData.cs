/*
 * Holds the background list for the store and the index of the selected entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreBGData
{
    public List<StoreBGConfigData> storeBGList;
    //选中背景的index
    public int selectIndex;
}
