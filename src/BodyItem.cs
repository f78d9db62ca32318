/*
 * A UI image that spins a linked 3D body around its up axis while the user drags horizontally, and
 * sends a report when clicked. SetAvatar links the body and slides the image horizontally so it
 * lines up with the body's on-screen position.
 */
using LGui;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class BodyItem : MonoBehaviour
{
    public GameObject body;
    /// <summary>
    /// Degrees of rotation per unit of horizontal drag: a drag of 100 to the right turns the body
    /// by -50 degrees.
    /// </summary>
    float speed = 0.5f;

    LGuiImage mBase;
    public void Start()
    {
        mBase = GetComponent<LGuiImage>();
        mBase.AddOnDrag((ReceiveObj, Arguments, backArg) =>
        {
            LGuiDragData ped = (LGuiDragData)backArg;
            // Drags that happen before SetAvatar has supplied a body are ignored.
            if (body == null) return;
            body.transform.Rotate(Vector3.up, -ped.delta.x * speed);
        }, null);
        mBase.AddOnEndDrag((ReceiveObj, Arguments, backArg) =>
        {
            Vector2 location = (Vector2)backArg;
        }, null);        
        mBase.AddOnClick((ReceiveObj, Arguments, backArg) =>
        {
            // Clicking throws if no "RoleProxy" is registered with the facade.
            RoleProxy proxy = ApplicationFacade.Instance.RetrieveProxy("RoleProxy") as RoleProxy;
            if (proxy == null)
                throw new System.Exception("roleProxy is Null");
            MonoSingleton<TalnotiaSDK>.Instance.BIReport("20038", new List<string>() { proxy.GetData.isNewUser + "" });
        }, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
    }

    /// <summary>
    /// 设置头像模型
    /// </summary>
    /// <param name="avatar"></param>
    public void SetAvatar(GameObject avatar)
    {
        // avatar must not be null, since its position is read at once. Only the x of the anchored
        // position changes, taken from GameUtility.ViewPosiX of the avatar's world position and
        // the UI root camera; y is kept.
        body = avatar;
        Vector2 anchoredPosition = transform.GetComponent<RectTransform>().anchoredPosition;
        anchoredPosition = new Vector2(GameUtility.ViewPosiX(body.transform.position, UIRoot.RootCamera), anchoredPosition.y);
        transform.GetComponent<RectTransform>().anchoredPosition = anchoredPosition;
    }
}
