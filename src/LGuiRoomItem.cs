/*
 * Styles one room entry, covering the score number, the people and money texts and the background
 * image, from named settings. Init runs on the first OnEnable and loads a JSON resource into
 * roomSetting, keyed by name. Setting RoomName to a known key applies that entry's gradient, text
 * colors and background image. AddRoomItem and DeleteItem edit the dictionary at run time.
 */
using System.Collections.Generic;
using LGui;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class LGuiRoomItem : MonoBehaviour
{
    [SerializeField] private LGuiImageNum score;
    [SerializeField] private LGuiText txt_people;
    [SerializeField] private LGuiText txt_money;
    [SerializeField] private LGuiImage diBg;
    private bool isInit;

    /// <summary>
    /// 刷新人数颜色
    /// </summary>
    /// <param name="color"></param>
    public void RefreshTxtPeopleColor(Color color)
    {
        if (txt_people != null)
        {
            txt_people.Color = color;
        }
    }

    /// <summary>
    /// 刷新金币颜色
    /// </summary>
    /// <param name="color"></param>
    public void RefreshTxtMoneyColor(Color color)
    {
        if (txt_money != null)
        {
            txt_money.Color = color;
        }
    }

    public void OnEnable()
    {
        Init();
    }

    public void Init()
    {
        if (isInit)
        {
            return;
        }

        isInit = true;
        // Reset to empty so that the first real RoomName assignment is not treated as "unchanged".
        roomName = "";
        string map = LGuiGlobal.Tool.LoadText("RoomItemSetting/roomSetting");
        // An empty resource leaves roomSetting as it is.
        if (map != string.Empty)
        {
            JsonData deserializeObject = JsonMapper.ToObject(map);
            foreach (KeyValuePair<string, JsonData> keyValuePair in deserializeObject.Inst_Object)
            {
                // Assigning by indexer replaces any entry with the same key, including one added
                // earlier by AddRoomItem. topColor falls back to white when the key is missing.
                // The other fields are read without a check.
                roomSetting[keyValuePair.Key] = new RoomItemSetting()
                {
                    textColor = LGuiGlobal.Mgr.JsonToColor(keyValuePair.Value["textColor"]),
                    bottomColor = LGuiGlobal.Mgr.JsonToColor(keyValuePair.Value["bottomColor"]),
                    topColor = keyValuePair.Value["topColor"] != null
                        ? LGuiGlobal.Mgr.JsonToColor(keyValuePair.Value["topColor"])
                        : Color.white,
                    txtPeopleColor = LGuiGlobal.Mgr.JsonToColor(keyValuePair.Value["textPeopleColor"]),
                    txtMoneyColor = LGuiGlobal.Mgr.JsonToColor(keyValuePair.Value["textMoneyColor"]),
                    imageName = GameConstDataMgr.PlatFormPicMap(keyValuePair.Value["ImageName"].ToString())
                };
            }

            // The parsed tree goes back to the pool only after every value has been copied out of
            // it.
            MiniPool.JsonDataPool.Instance.Push(deserializeObject);
        }
    }

    public class RoomItemSetting
    {
        public string imageName;
        public Color textColor;
        public Color bottomColor;
        public Color topColor;
        public Color txtPeopleColor;
        public Color txtMoneyColor;
    }

    public Dictionary<string, RoomItemSetting> roomSetting = new Dictionary<string, RoomItemSetting>();

    /// <summary>
    /// An existing name is left untouched. A new entry gets white text and bottom colors, a null
    /// imageName and a zeroed default topColor.
    /// </summary>
    public void AddRoomItem(string name)
    {
        if (!roomSetting.ContainsKey(name))
        {
            roomSetting.Add(name, new RoomItemSetting()
            {
                bottomColor = Color.white,
                textColor = Color.white,
                txtPeopleColor = Color.white,
                txtMoneyColor = Color.white,
            });
        }
    }

    /// <summary>
    /// 删除某项item 如果这项已经被使用则为默认
    /// </summary>
    /// <param name="name"></param>
    public void DeleteItem(string name)
    {
        if (roomSetting.ContainsKey(name))
        {
            roomSetting.Remove(name);
        }

        // Clearing the current name means setting the same name again will reapply it. The visuals
        // already shown are not changed here.
        if (roomName == name)
        {
            roomName = "";
        }
    }

    string m_savePath;

    private string roomName;

    public string RoomName
    {
        get { return roomName; }
        set
        {
            // The same value, null and empty are ignored. An unknown name is logged and leaves
            // roomName unchanged. For a known name, each missing reference is logged on its own,
            // the rest are still styled, and roomName is updated.
            if (roomName != value && !string.IsNullOrEmpty(value))
            {
                if (!roomSetting.ContainsKey(value))
                {
                    Debug.LogError("!roomSetting.ContainsKey " + value);
                    return;
                }

                if (score != null)
                {
                    score.RefreshGradient(roomSetting[value].bottomColor, roomSetting[value].topColor);
                }
                else
                {
                    Debug.LogError("score is null");
                }

                if (txt_people != null)
                {
                    txt_people.Color = roomSetting[value].txtPeopleColor;
                }
                else
                {
                    Debug.LogError("txt_people is null");
                }

                if (txt_money != null)
                {
                    txt_money.Color = roomSetting[value].txtMoneyColor;
                }
                else
                {
                    Debug.LogError("txt_money is null");
                }

                if (diBg != null)
                {
                    diBg.ImageName = roomSetting[value].imageName;
                }
                else
                {
                    Debug.LogError("diBg is null");
                }

                roomName = value;
            }
        }
    }
    
}
