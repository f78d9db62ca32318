/*
 * Builds a tree of RedPointNode objects from a JSON config and lets each subclass set node states
 * by key name in response to notifications. The constructor loads the tree, recording leaf names
 * in config order, then calls the overridable RequestServerMsg. Subclasses declare handled
 * notification names in observeEventList and update nodes in ReceiveSeverMsg. UI components are
 * attached to nodes later through SetNodeUIComponent. Child lists can be rebuilt at runtime with
 * ClearSpecificChilds followed by CreateListUnderSpecificNode. Every lookup is a depth-first
 * search from the root by key name.
 */
using UnityEngine;
using LGui;
using System.Collections.Generic;
using LitJson;
using PureMVC.Interfaces;

public abstract class RedPointSystemBase
{

    #region Fields and Properties
    protected RedPointNode root; //根节点
    /// <summary>
    /// Reports the root node's isShow, or false when the tree failed to load.
    /// </summary>
    public bool IsShowState
    {
        get
        {
            if (root != null)
            {
                return root.isShow;
            }
            return false;
        }
    }

    public string Name = "";
    /// <summary>
    /// Notification names the subclass handles in ReceiveSeverMsg; subclasses fill it in their
    /// constructors.
    /// </summary>
    public List<string> observeEventList = new List<string>();
    /// <summary>
    /// Keys of leaf nodes in depth-first config order; subclasses pair leaves with incoming data by
    /// this index.
    /// </summary>
    protected List<string> leafNodeName = new List<string>();
    protected IFacade facade;

    #endregion
    #region 系统大函数
    /// <summary>
    /// Starts true; only subclasses that track completion change it.
    /// </summary>
    public bool IsDone = true;
    private bool haveRequest = false;//已经请求服务器消息
    public RedPointSystemBase(string name, JsonData jsonData)
    {
        Name = name;
        // The tree and facade are ready before RequestServerMsg runs, so overrides can use both.
        // The call happens inside the base constructor, before the derived constructor's own
        // statements run.
        InitFromLocalTable(jsonData);
        facade = ApplicationFacade.Instance;
        if (haveRequest == false)
        {
            RequestServerMsg();
        }
    }

    /// <summary>
    /// Attaches a UI component to the node with this key; a node that is already shown draws its
    /// red point right away.
    /// </summary>
    public void SetNodeUIComponent(string uiName, LGuiBase lGuiBase, RedPointType redPointType, Transform redPointparent = null)
    {
        RedPointNode redNode = SearchNode(root, uiName);
        SetUINode(redNode, uiName, lGuiBase, redPointType, redPointparent);
    }


    public void ReCalRedPointPosi(string uiName)
    {
        RedPointNode redNode = SearchNode(root, uiName);
        if (redNode != null)
        {
            redNode.ReCalRedPointPosi();
        }
    }

    private void SetUINode(RedPointNode rootNode, string uiName, LGuiBase lGuiBase, RedPointType redPointType, Transform redPointparent = null)
    {
        // With a null node an error is logged; with an empty name or no component nothing happens.
        if (rootNode != null && !uiName.Equals("") && lGuiBase != null)
        {
            if (rootNode.redPointKeyName.Equals(uiName))
            {
                rootNode.redPointParent = redPointparent;
                rootNode.ui = lGuiBase;
                rootNode.redPointType = redPointType;
                // Applies a state that was set before the UI existed, so the point appears as soon
                // as the component is attached.
                if (rootNode.isShow)
                {
                    rootNode.SetImage(rootNode.isShow);
                }
            }
            else
            {
                Debug.LogError("rootNode.redPointKeyName:" + rootNode.redPointKeyName + " is not equals uiName" + uiName);

            }
        }
        else if (rootNode == null)
        {
            Debug.LogError("rootNode is null ,uiName: " + uiName);
        }
    }
    //sercher node
    private RedPointNode SearchNode(RedPointNode rootNode, string uiName)
    {
        // Pre-order depth-first search: the node itself is checked before its children, and the
        // first match wins when keys repeat. An empty name finds nothing.
        if (rootNode != null && !uiName.Equals(""))
        {
            if (rootNode.redPointKeyName.Equals(uiName))
            {
                return rootNode;
            }
            foreach (RedPointNode child in rootNode.childs)
            {
                RedPointNode searchResult = SearchNode(child, uiName);
                if (searchResult != null)
                {
                    return searchResult;
                }
            }
        }
        return null;
    }
    //get state by ui name
    public bool GetNodeState(string uiName)
    {
        // An unknown key reads as not shown.
        bool isShowState = false;
        RedPointNode redNode = SearchNode(root, uiName);
        if (redNode != null)
        {
            isShowState = redNode.isShow;
        }
        return isShowState;
    }
    // Clear ui
    public void ClearNodeUI(string uiName, bool isClearChild = true)
    {
        RedPointNode redNode = SearchNode(root, uiName);
        if (redNode != null)
        {
            // Without isClearChild only this node's image and type are cleared; otherwise the
            // whole subtree is cleared.
            if (!isClearChild)
            {
                redNode.redPointImage = null;
                redNode.redPointType = RedPointType.NULL;
            }
            else
            {
                SearchAndClearAllNodeUI(redNode, uiName);
            }
        }
    }

    private void SearchAndClearAllNodeUI(RedPointNode rootNode, string uiName)
    {
        if (rootNode != null && rootNode.redPointKeyName.Equals(uiName))
        {
            rootNode.redPointImage = null;
            rootNode.redPointType = RedPointType.NULL;
            foreach (RedPointNode child in rootNode.childs)
            {
                // Passing the child's own key makes the check always match below the first level,
                // so every descendant is cleared.
                SearchAndClearAllNodeUI(child, child.redPointKeyName);
            }
        }
    }
    private void SearchAndClearAllNode(RedPointNode rootNode, string uiName)
    {
        if (rootNode != null && rootNode.redPointKeyName.Equals(uiName))
        {
            // Unlike the UI-only version, this also resets isShow, hiding every node in the
            // subtree.
            rootNode.isShow = false;
            rootNode.redPointImage = null;
            rootNode.redPointType = RedPointType.NULL;
            foreach (RedPointNode child in rootNode.childs)
            {
                SearchAndClearAllNode(child, child.redPointKeyName);
            }
        }
    }

    /// <summary>
    /// 设置某个节点的状态
    /// </summary>
    /// <param name="uiName">节点名</param>
    /// <param name="flag">节点状态</param>
    protected void SetNodeState(string uiName, bool flag)
    {
        RedPointNode redNode = SearchNode(root, uiName);
        if (redNode != null)
        {
            // Missing keys are logged rather than thrown, so a wrong path only shows up in the
            // log.
            redNode.SetState(flag);
        }
        else
        {
            Debug.LogError("redPointNode is null ,uiName: " + uiName);
        }
    }

    // 初始化红点树
    private void InitFromLocalTable(JsonData jsonData)
    {
        root = this.InitRedPointTree(jsonData);
    }
    /// <summary>
    /// 初始化红点树
    /// </summary>
    /// <returns>The red point tree.</returns>
    /// <param name="jsonData">json 配置表</param>
    private RedPointNode InitRedPointTree(JsonData jsonData)
    {
        RedPointNode rednode = null;
        if (jsonData != null)
        {
            // A node without keyName stops the build of that branch with an error and yields null.
            if (jsonData["keyName"] != null)
            {
                rednode = new RedPointNode(jsonData["keyName"].ToString());
            }
            else
            {
                Debug.LogError("key error please check config");
                return rednode;
            }
            if (rednode != null)
            {
                if (jsonData.Contains("childs"))
                {
                    for (int i = 0; i < jsonData["childs"].Count; i++)
                    {
                        RedPointNode childNode = InitRedPointTree(jsonData["childs"][i]);
                        childNode.parent = rednode;//设置子节点父节点
                        rednode.AddChild(childNode);//父节点添加子节点
                    }
                }
                else
                {
                    // Nodes without a childs array count as leaves; for a root with children A
                    // (holding A1, A2) and B, the list becomes A1, A2, B.
                    leafNodeName.Add(rednode.redPointKeyName);
                }
            }
        }
        return rednode;
    }

    /// <summary>
    /// 删除某个节点下面的子节点列表（采用重新创建树中的子树，一般用于子树数量变更情况）
    /// </summary>
    /// <param name="nodeKeyName">节点名</param>
    public void ClearSpecificChilds(string nodeKeyName)
    {
        RedPointNode specifcNode = SearchNode(root, nodeKeyName);
        if (specifcNode != null)
        {
            // Only the direct children's keys are removed from leafNodeName, and the node's own
            // key is removed as well.
            foreach (var item in specifcNode.childs)
            {
                leafNodeName.Remove(item.redPointKeyName);
                item.OnDispose();
            }
            leafNodeName.Remove(specifcNode.redPointKeyName);
            specifcNode.childs.Clear();
        } 
        else
        {
            Debug.LogError("cant find nodeKeyName :" + nodeKeyName);

        }
    }

    /// <summary>
    /// 创建某个节点下面的叶节点列表
    /// </summary>
    /// <param name="searchNode">节点名</param>
    public void CreateListUnderSpecificNode(string searchNode, List<string> keyNames)
    {
        RedPointNode specifcNode = SearchNode(root, searchNode);
        if (specifcNode != null)
        {
            foreach (string name in keyNames)
            {
                // New nodes are not added to leafNodeName, so index-based pairing over that list
                // does not include them.
                RedPointNode childNode = new RedPointNode(name);
                childNode.parent = specifcNode;//设置子节点父节点
                specifcNode.AddChild(childNode);//父节点添加子节点

            }
        }
        else
        {
            Debug.LogError("cant find searchNode:" + searchNode);
        }
    }


    /// <summary>
    /// 请求服务器消息
    /// </summary>
    public virtual void RequestServerMsg()
    {
        // Overrides call this base to mark that a request was sent; Reset clears the mark.
        haveRequest = true;
    }

    public virtual void Reset()
    {
        haveRequest = false;
        // Hides and unbinds every node from the root down; the tree structure and the leaf list
        // stay.
        SearchAndClearAllNode(root, root.redPointKeyName);
      
    }
    /// <summary>
    /// Handles a notification by name; subclasses switch on data.Name for the names they put in
    /// observeEventList.
    /// </summary>
    public abstract void ReceiveSeverMsg(INotification data);
    #endregion
}
