/*
 * Holds the layout values for drawing a hand of tiles. These are the parent transform and its
 * scale, the tile size, scale and spacing, a running x position, and the local position and Euler
 * rotation for hand tiles and for chi, peng and gang groups. Gang has separate top and bottom
 * positions but shares one rotation.
 */
using UnityEngine;

/// <summary>
/// 手牌绘制数据
/// </summary>
public class TileDrawData {
    /// <summary>绘制的父节点</summary>
    public Transform parent;
    /// <summary>绘制父节点的本地缩放</summary>
    public float parentLocalScale;
    /// <summary>麻将尺寸</summary>
    public float mjSize;
    /// <summary>麻将缩放</summary>
    public float mjScale;
    /// <summary>麻将间隔空间</summary>
    public float mjSpace;
    /// <summary>当前绘制所在x轴上的位置</summary>
    public float curX;
    /// <summary>手牌本地坐标</summary>
    public Vector3 handLocalPos;
    /// <summary>手牌本地欧拉角</summary>
    public Vector3 handLocalEulerAngles;
    /// <summary>吃的本地坐标</summary>
    public Vector3 chiLocalPos;
    /// <summary>吃牌本地欧拉角</summary>
    public Vector3 chiLocalEulerAngles;
    /// <summary>碰的本地坐标</summary>
    public Vector3 pengLocalPos;
    /// <summary>碰牌本地欧拉角</summary>
    public Vector3 pengLocalEulerAngles;
    /// <summary>杠顶部本地坐标</summary>
    public Vector3 gangLocalPosTop;
    /// <summary>杠底部本地坐标</summary>
    public Vector3 gangLocalPosBottom;
    /// <summary>杠本地欧拉角</summary>
    public Vector3 gangLocalEulerAngles;

    /// <summary>
    /// Takes fifteen positional arguments, many of them Vector3, so swapping two position or
    /// rotation arguments at a call site still compiles. Each value is stored as given, with no
    /// checks on null or zero.
    /// </summary>
    public TileDrawData(Transform parent, float parentLocalScale, float mjSize, float mjScale, float mjSpace, float curX
        , Vector3 handLocalPos, Vector3 handLocalEulerAngles, Vector3 chiLocalPos, Vector3 chiLocalEulerAngles
        , Vector3 pengLocalPos, Vector3 pengLocalEulerAngles, Vector3 gangLocalPosTop
        , Vector3 gangLocalPosBottom, Vector3 gangLocalEulerAngles) {
        this.parent = parent;
        this.parentLocalScale = parentLocalScale;
        this.mjSize = mjSize;
        this.mjScale = mjScale;
        this.mjSpace = mjSpace;
        // curX is only the starting value. Because it is a public field, it can be changed after
        // construction.
        this.curX = curX;
        this.handLocalPos = handLocalPos;
        this.handLocalEulerAngles = handLocalEulerAngles;
        this.chiLocalPos = chiLocalPos;
        this.chiLocalEulerAngles = chiLocalEulerAngles;
        this.pengLocalPos = pengLocalPos;
        this.pengLocalEulerAngles = pengLocalEulerAngles;
        this.gangLocalPosTop = gangLocalPosTop;
        this.gangLocalPosBottom = gangLocalPosBottom;
        this.gangLocalEulerAngles = gangLocalEulerAngles;
    }
}
