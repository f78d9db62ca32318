/*
 * A Dropdown that, after the base click handling, caches the "Dropdown List" child if it exists
 * and then calls OnPointerClickCall.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LguiDropDown : Dropdown
{
    public GameObject dropDownList;
    public Action OnPointerClickCall;

    public override void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        if (transform.Find("Dropdown List") != null)
        {
            dropDownList = transform.Find("Dropdown List").gameObject;
        }
        OnPointerClickCall?.Invoke();
    }
}
