/*
 * A node in the red point tree that holds a key, the UI it decorates, its shown flag and links to
 * its parent and children. SetState records the flag, creates or toggles the point image through
 * SetImage, then walks up so an ancestor is shown while any of its children is. OnDispose tears
 * down the subtree children first and destroys the created images.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/// <summary>
/// 红点数据节点
/// </summary>
public class RedPointNode
{
    public RedPointType redPointType; //红点类型
    public string redPointKeyName; //节点的key，用以生成节点树（比如root/1/2/3）
    public LGui.LGuiBase ui; //红点需要显示的ui
    public Transform redPointParent; //把红点生成在某个Parent下（非ui的某个子物体，就要传入这个）
    public LGui.LGuiRootMgr redPointImage; //红点生成在这个节点下
    public bool isShow; //是否展示红点
    public RedPointNode parent; //父节点引用
    public List<RedPointNode> childs = new List<RedPointNode>(); //子节点列表

    public RedPointNode(string keName)
    {
        redPointKeyName = keName;
    }

    public void AddChild(RedPointNode aChild)
    {
        childs.Add(aChild);
    }

    /// <summary>
    /// 显示icon图片
    /// </summary>
    /// <param name="aIsShow"></param>
    public void SetImage(bool aIsShow)
    {
        // With no UI there is nothing to decorate: isShow is still recorded by SetState, but no
        // image is touched.
        if (ui == null)
        {
            return;
        }

        if (redPointImage != null)
        {
            // An existing image is shown only while the UI is active in the hierarchy, but it is
            // hidden regardless of that.
            if (aIsShow)
            {
                if (ui.gameObject.activeInHierarchy)
                {
                    redPointImage.gameObject.SetActive(aIsShow);
                }
            }
            else
            {
                redPointImage.gameObject.SetActive(aIsShow);
            }
        }
        else
        {
            // With no image yet, hiding does nothing, and showing creates an image for the type
            // under redPointParent or the UI itself. E.g. a redPoint on a 100 by 80 UI gets offset
            // (35.7, 32, 0). An unlisted type creates nothing, and the positioning step then
            // returns early.
            if (aIsShow)
            {
                Transform a_Parent = redPointParent == null ? ui.transform : redPointParent;

                switch (redPointType)
                {
                    case RedPointType.kelingIcon:
                        redPointImage = LGui.LGuiGlobal.Mgr.CreateModule(a_Parent.gameObject, "KeLingIcon", 0, "");
                        offset = new Vector3(ui.SizeDelta.x / 2.7f, ui.SizeDelta.y / 2f - redPointImage.Get("icon").SizeDelta.y / 2f, 0f);
                        break;
                    case RedPointType.redPoint:
                        redPointImage = LGui.LGuiGlobal.Mgr.CreateModule(a_Parent.gameObject, "RedPoint", 0, "");
                        offset = new Vector3(ui.SizeDelta.x / 2.8f, ui.SizeDelta.y / 2.5f, 0f);
                        break;

                    case RedPointType.kelingQipao:
                        redPointImage = LGui.LGuiGlobal.Mgr.CreateModule(a_Parent.gameObject, "Tab_keling", 0, "");
                        offset = new Vector3(ui.SizeDelta.x / 6f, ui.SizeDelta.y / 2f, 0f);
                        break;
                    case RedPointType.newTab:
                        redPointImage = LGui.LGuiGlobal.Mgr.CreateModule(a_Parent.gameObject, "M_Tab_new", 0, "");
                        offset = new Vector3(ui.SizeDelta.x / 2.5f, ui.SizeDelta.y / 2.5f, 0f);
                        break;
                    default:
                        break;
                }

                ReCalRedPointPosi(a_Parent);
            }
        }
    }

    public void ReCalRedPointPosi(Transform parent = null)
    {
        if (redPointImage == null) return;

        if (parent == null)
        {
            parent = redPointParent == null ? ui.transform : redPointParent;
        }

        // With a separate redPointParent, the offset is taken in the UI's rect space and turned
        // into a world position, because the image sits in another local space. Otherwise it is a
        // local position under the UI.
        if (redPointParent != null)
        {
            redPointImage.transform.position = ui.CachedRectTransform.TransformPoint(offset);
        }
        else
        {
            redPointImage.transform.localPosition = offset;
        }

        // A point created while its UI is inactive in the hierarchy therefore starts out hidden.
        redPointImage.gameObject.SetActive(ui.gameObject.activeInHierarchy);
    }

    public void SetState(bool aIsShow)
    {
        isShow = aIsShow;
        SetImage(isShow);

        // 根节点直接返回
        if (parent == null) return;

        // 本节点显示，则父节点一定显示
        if (isShow)
        {
            // Showing spreads up unconditionally: every ancestor up to the root is set to true.
            parent.SetState(true);
        }
        else //本节点隐藏，则要检测父节点状态
        {
            List<RedPointNode> childList = parent.childs;
            
            bool checkshowstate = true;

            int i = 0;
            // Looks for any shown sibling, including this node's own, now false, entry; i reaching
            // the count means none is shown. E.g. if siblings A is on and B turns off, A keeps the
            // parent shown.
            for (i = 0; i < childList.Count; i++)
            {
                if (childList[i].isShow)
                {
                    break;
                }
            }

            //父节点红点全部为false
            if (i == childList.Count)
            {
                checkshowstate = false;
            }
            parent.SetState(checkshowstate);
        }
    }

    public void OnDispose()
    {
        foreach (var child in childs)
        {
            child.OnDispose();
        }

        if (redPointImage != null)
        {
            GameObject.DestroyImmediate(redPointImage.gameObject);
            redPointImage = null; // 销毁红点的时候同样需要把引用清了
        }

        isShow = false; //销毁节点时，将节点设置为false
        redPointType = RedPointType.NULL; //设置为无效
        childs.Clear(); //清空子节点引用
        parent = null; // 父节点置空
    }

    /// <summary>
    /// Set when SetImage creates the image and reused by ReCalRedPointPosi.
    /// </summary>
    private Vector3 offset;
}
