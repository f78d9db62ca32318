/*
 * Builds a debug panel from the M_Debug module and forwards each button press to a public Action
 * callback that other code can assign. It also shows a scrollable log console and a memory readout
 * that refreshes once per second. OnCreate must run first: it looks up every widget through
 * parent, wires the handlers, and starts the profile timer that BeforeDispose cancels. The console
 * holds at most lineMax pooled text items. headIndex and tailIndex track the log-list positions of
 * the first and last shown entries, and checkCanAdd decides which entries pass using the filter
 * text and three type toggles.
 */
using LGui;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;
using UnityEngine.Profiling;

public class DebugUI : BaseUI
{
    public const string Name = "DebugUI";
    /// <summary>
    /// Module created in OnCreate; every widget lookup goes through it, so nothing here works
    /// before OnCreate has run.
    /// </summary>
    LGuiRootMgr parent;
    public List<LGuiBase> windowList = new List<LGuiBase>();
    /// <summary>
    /// Tab buttons under ItemBg, filled in the same order as windowList so that index i selects
    /// window i.
    /// </summary>
    public List<LGuiBase> itemClickList = new List<LGuiBase>();
    /// <summary>
    /// Type toggles under ConsoleItems. checkCanAdd reads positions 0, 1 and 2 as the Log, Warning
    /// and Error switches, so at least three children are needed.
    /// </summary>
    public List<LGuiBase> consoleClickList = new List<LGuiBase>();
    /// <summary>
    /// The toggle state is kept only in the image name: a toggle showing consoleOffPic hides its
    /// log type, and any other image shows it.
    /// </summary>
    private string consoleOnPic = "DetailInfoNew_20";
    private string consoleOffPic = "DetailInfoNew_29";
    LGuiBase openBtn;
    public List<bool> toogleList = new List<bool>();
    public UnityEngine.UI.Dropdown.DropdownEvent dropdownEvent;
    public LguiDropDown serverDropDown;
    public Action<string> OnBtnUpdateServerClickCall;
    public Action<string> OnBtnUserIdCheckCall;
    public Action<string, string> OnBtnCoinUpdateCall;
    public Action<string, string> OnBtnDiamondUpdateCall;
    public Action OnBtnAddRobotCall;
    /// <summary>
    /// Server address stored by UpdateSvr and passed unchanged to the server-update callback.
    /// </summary>
    string svrAddTxt = "";
    /// <summary>
    /// Labels and values for the six memory rows, bound to txt1..txt6 and txt1_1..txt6_1 by
    /// profileDataInit. setTxt indexes into these, so it is valid only for indices 0 to 5.
    /// </summary>
    private LGuiText[] txtlable = new LGuiText[6];
    private LGuiText[] txtContent = new LGuiText[6];
    #region UI组件定义
    enum ItemSelectType
    {
        Server,
        Debug
    }

    enum ConsoleType
    {
        Debug,
        Warning,
        Error
    }
    public Action OnBtnOpenClickCall;
    public InputField userIdText;
    public InputField cointText;
    public InputField diamondText;
    public InputField loginLimitInput;
    public InputField buyLimitInput;
    public InputField filterText;
    public LGuiInput deviceCodeInput;
    LGuiBase Left;
    LGuiBase WindowList;
    LGuiBase ConsoleItems;
    LGuiBase ItemBg;
    public GameObject Content;
    public ScrollRect ScrollRect;
    public Action OnBtnClearClickCall;
    public Action<string> OnFilterChange;
    #endregion
    #region Log
    public class LogObj
    {
        public GameObject obj;
        public UnityLogHelper.LogScreenInfo logScreenInfo;
    }
    public class AddLogInfo
    {
        public UnityLogHelper.LogScreenInfo logScreenInfo;
        public bool isFromHead;
    }
    Queue<AddLogInfo> addQueue = new Queue<AddLogInfo>();

    public List<LogObj> logObjList = new List<LogObj>();
    LGuiText stackTxt;
    LGuiBase Clear;
    Scrollbar verscroball;
    /// <summary>
    /// Log-list position of the first shown entry. Set by head inserts, by tail trimming, and by
    /// the skip loop in the scroll handler.
    /// </summary>
    int headIndex;
    /// <summary>
    /// Log-list position of the last shown entry. Set by tail appends, by head trimming, and by the
    /// skip loop in the scroll handler.
    /// </summary>
    int tailIndex;
    GameObject stackContent;
    /// <summary>
    /// Gates the scroll handler together with the full-window check; RefreshCoolDown sets it back
    /// to true 0.2 seconds after a bottom-edge shift starts.
    /// </summary>
    bool canChange = true;
    /// <summary>
    /// Size of the visible window. AddLog refuses to add once logObjList reaches this count, and
    /// the scroll handler only shifts the window while the list holds exactly this many items.
    /// </summary>
    public int lineMax = 20;
    public bool addLock = false;

    #endregion
    public Action OnBtnNewGuestLoginClickCall;
    public Action OnBtnOldGuestLoginClickCall;
    public Action OnBtnMobileLoginCall;
    public Action OnBtnMobileBindCall;
    LGuiBase reconnectBtn;
    LGuiBase newGuestBtn;
    LGuiBase oldAccLogin;
    LGuiBase mobileAccLoginBtn;
    LGuiBase mobileBindBtn;
    public LGuiBase surveyCheck;
    public LGuiBase kuang;
    public LGuiBase loginLimitSubmit;
    public LGuiBase buyLimitSubmit;
    public Action<bool> OnBtnsurveyCheckClickCall;
    public Action<int> OnBtnloginLimitSubmitClickCall;
    public Action<int> OnBtnbuyLimitSubmitClickCall;

    public LGuiText userChargeLv;
    public LGuiText userisNew;
    public LGuiText userOnlineTime;
    public LGuiText userRemainTime;
    public LGuiText userLimitTime;
    System.Diagnostics.Process currentProcess;
    public Action OnBtnReconnectClickCall;

    void profileDataInit()
    {
        // The first call comes one second later, so the label arrays below are filled before
        // RefreshProfileData first indexes them. BeforeDispose cancels this timer by the same
        // method name.
        InvokeRepeating("RefreshProfileData", 1, 1);
        // The process handle is cached here; RefreshProfileData fetches it again if the cached
        // handle is null.
        currentProcess = System.Diagnostics.Process.GetCurrentProcess();
        for (int i = 0; i < 6; i++)
        {
            // The UI names are 1-based: i = 0 binds txt1 and txt1_1, and i = 5 binds txt6 and
            // txt6_1.
            txtlable[i] = parent.Get("txt" + (i + 1)) as LGuiText;
            txtContent[i] = parent.Get("txt" + (i + 1) + "_1") as LGuiText;
        }
    }
    void setTxt(int index,string lable, string content)
    {
        //index 对应到具体的ui txt
        txtlable[index].Text = lable;
        txtContent[index].Text = content;
    }

    void RefreshProfileData()
    {
        // Guards the per-second refresh in case the cached handle is missing.
        if (currentProcess == null)
        {
            currentProcess = System.Diagnostics.Process.GetCurrentProcess();
        }

        long managedMemory = currentProcess.PrivateMemorySize64; //(托管非托管)总共堆栈内存使用信息
        setTxt(0, "PrivateMemorySize64:", StringUtils.Memory2Str(managedMemory));

        long totalMemory = GC.GetTotalMemory(false);//可GC管理虚拟机上的内存数量
        setTxt(1, "TotalMemory:", StringUtils.Memory2Str(totalMemory));

        long used = Profiler.usedHeapSizeLong;//已经使用的内存
        setTxt(2, "usedHeapSize:", StringUtils.Memory2Str(used));

        long reserved = Profiler.GetTotalReservedMemoryLong();//系统总分配的原生内存
        setTxt(3, "TotalReservedMemory:", StringUtils.Memory2Str(reserved));

        long alloc = Profiler.GetTotalAllocatedMemoryLong();//已分配可进行管理的原生内存
        setTxt(4, "TotalAllocatedMemory:", StringUtils.Memory2Str(alloc));

        int totalGraphicsMemory = SystemInfo.graphicsMemorySize;//当前显卡可用的图像内存大小
        setTxt(5, "graphicsMemorySize:", StringUtils.Memory2Str(totalGraphicsMemory));
    }

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        // Must come first, because every Get call below reads from this module.
        parent = LGui.LGuiGlobal.Mgr.CreateModule(Root, "M_Debug");


        userOnlineTime = parent.Get("userOnlineTime") as LGuiText;
        userRemainTime = parent.Get("userRemainTime") as LGuiText;
        userLimitTime = parent.Get("userLimitTime") as LGuiText;


        reconnectBtn = parent.Get("reconnectBtn");
        // Every button below uses the same click animation, click type and sound; only the handler
        // differs.
        reconnectBtn.AddOnClick(OnBtnReconnectClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);

        userisNew = parent.Get("userisNew") as LGuiText;
        userChargeLv = parent.Get("userChargeLv") as LGuiText;

        surveyCheck = parent.Get("surveyCheck");
        kuang = parent.Get("kuang");
        // The clickable area is kuang, but the state that flips is surveyCheck.Activity (see
        // OnBtnsurveyCheckClick).
        kuang.AddOnClick(OnBtnsurveyCheckClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);

        buyLimitSubmit = parent.Get("buyLimitSubmit");
        buyLimitSubmit.AddOnClick(OnBtnBuyLimitSubmitClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        loginLimitSubmit = parent.Get("loginLimitSubmit");
        loginLimitSubmit.AddOnClick(OnBtnLoginLimitSubmitClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);

        newGuestBtn = parent.Get("newAccLogin");
        oldAccLogin = parent.Get("oldAccLogin");
        mobileAccLoginBtn = parent.Get("mobileLogin");
        mobileBindBtn = parent.Get("bindPhone");

        newGuestBtn.AddOnClick(OnBtnNewGuestLoginClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        oldAccLogin.AddOnClick(OnBtnOldGuestLoginClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        mobileAccLoginBtn.AddOnClick(OnBtnMobileLoginClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        mobileBindBtn.AddOnClick(OnBtnMobileBindClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);


        serverDropDown = parent.Get("GroupLayout").transform.Find("Dropdown").GetComponent<LguiDropDown>();
        // When the dropdown is clicked, its popup list canvas is moved to the Debug sorting layer;
        // if the list does not exist yet, an error is logged instead.
        serverDropDown.OnPointerClickCall += () =>
        {
            if (serverDropDown.dropDownList != null)
            {
                serverDropDown.dropDownList.transform.GetComponent<Canvas>().sortingLayerName = "Debug";
            }
            else
            {
                UnityEngine.Debug.LogError("serverDropDown.dropDownList is null");
            }
        };
        dropdownEvent = serverDropDown.onValueChanged;
        userIdText = parent.Get("userIdInput").transform.Find("InputField").GetComponent<InputField>();
        stackTxt = parent.Get("stack") as LGuiText;
        cointText = parent.Get("coinInput").transform.Find("InputField").GetComponent<InputField>();
        diamondText = parent.Get("diamondInput").transform.Find("InputField").GetComponent<InputField>();
        loginLimitInput = parent.Get("loginLimitInput").transform.Find("InputField").GetComponent<InputField>();
        buyLimitInput = parent.Get("buyLimitInput").transform.Find("InputField").GetComponent<InputField>();
        filterText = parent.Get("FilterImg").transform.Find("FilterInputField").GetComponent<InputField>();
        // Each edit forwards the new text and then rebuilds the console, so the filter applies to
        // all entries and not only to those shown later.
        filterText.onValueChanged.AddListener(delegate (string value)
        {
            OnFilterChange?.Invoke(value);
            ContentRefresh();
        });
        Clear = parent.Get("Clear");
        Clear.AddOnClick(OnBtnClearClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);

        parent.Get("ServerUpdate").AddOnClick(OnBtnServerUpdate, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        parent.Get("userIdUpdate").AddOnClick(OnBtnUserIdCheck, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        parent.Get("coinUpdate").AddOnClick(OnBtnCoinUpdate, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        parent.Get("diamondUpdate").AddOnClick(OnBtnDiamondUpdate, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        parent.Get("addrobotBtn").AddOnClick(OnBtnAddRobot, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        openBtn = parent.Get("Open");
        // Starts the toggle arrow at -90 degrees to match the collapsed Left panel set at the end
        // of OnCreate; OnBtnOpen switches between -90 and 90.
        openBtn.LocalEulerAngles = new Vector3(0f, 0f, -90f);
        openBtn.AddOnClick(OnBtnOpen, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        Left = parent.Get("Left");
        WindowList = parent.Get("WindowList");
        ItemBg = parent.Get("ItemBg");
        ConsoleItems = parent.Get("ConsoleItems");
        deviceCodeInput = parent.Get("deviceCodeInput") as LGuiInput;
        int ConsoleItemsCnt = ConsoleItems.transform.childCount;
        int WindowCnt = WindowList.transform.childCount;

        for (int i = 0; i < ConsoleItemsCnt; i++)
        {
            LGuiBase btn = ConsoleItems.transform.GetChild(i).GetComponent<LGuiBase>();

            // The loop index is passed as the click argument, and OnBtnConsoleSelect casts it back
            // to find which toggle was pressed.
            btn.AddOnClick(OnBtnConsoleSelect, i, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
            consoleClickList.Add(btn);
        }
        for (int i = 0; i < WindowCnt; i++)
        {
            windowList.Add(WindowList.transform.GetChild(i).GetComponent<LGuiBase>());
        }
        for (int i = 0; i < WindowCnt; i++)
        {

            // Indexes ItemBg by the WindowList count, so ItemBg needs at least as many children as
            // WindowList has windows.
            LGuiBase btn = ItemBg.transform.GetChild(i).GetComponent<LGuiBase>();
            btn.AddOnClick(OnBtnWinSelect, i, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
            itemClickList.Add(btn);
        }

        Content = parent.Get("DebugWindow").transform.Find("Scroll View/Viewport/Content").gameObject;
        stackContent = parent.Get("Bg_3").transform.Find("Scroll View/Viewport/Content").gameObject;
        ScrollRect = parent.Get("DebugWindow").transform.Find("Scroll View").transform.GetComponent<ScrollRect>();

        verscroball = parent.Get("DebugWindow").transform.Find("Scroll View/Scrollbar Vertical").transform.GetComponent<Scrollbar>();
        // Shifts the log window by one entry when the view reaches an edge. This happens only
        // while the window is full and canChange is true.
        ScrollRect.onValueChanged.AddListener(delegate (Vector2 vector2)
        {
            if (logObjList.Count == lineMax && canChange)
            {
                // Top edge: look for an earlier entry to show above the current first one.
                if (vector2.y >= 0.9999f)
                {
                    // This loop runs its body exactly once, so each scroll event shifts the window
                    // by at most one entry.
                    for (int i = 1; i > 0; i--)
                    {
                        // Walks headIndex back over entries that fail the filter. If none pass,
                        // headIndex ends at 0 and nothing is added.
                        while (headIndex - 1 >= 0)
                        {
                            if (checkCanAdd(HiLog._logScreen._logInfos[headIndex - 1]))
                            {
                                break;
                            }
                            else
                            {
                                headIndex--;
                            }
                        }
                        if (headIndex - 1 >= 0)
                        {
                            // Drops the last item first, so the list is below lineMax and AddLog
                            // will accept the new head. tailIndex is then taken from the new last
                            // item.
                            Singleton<FXManager>.instance.DespawnFX(logObjList[logObjList.Count - 1].obj.transform);
                            logObjList.RemoveAt(logObjList.Count - 1);
                            tailIndex = logObjList[logObjList.Count - 1].logScreenInfo.index;
                            AddLog(HiLog._logScreen._logInfos[headIndex - 1], true);
                        }
                    }
                }
                else if (vector2.y <= 0.0001f)
                {
                    // Bottom edge: shift the window forward. The coroutine restores canChange
                    // after 0.2 seconds.
                    StartCoroutine(RefreshCoolDown());
                    for (int i = 1; i > 0; i--)
                    {
                        // Walks tailIndex forward over filtered-out entries, stopping before the
                        // next entry that passes.
                        while (tailIndex + 1 < HiLog._logScreen._logInfos.Count)
                        {
                            if (checkCanAdd(HiLog._logScreen._logInfos[tailIndex + 1]))
                            {
                                break;
                            }
                            else
                            {
                                tailIndex++;
                            }
                        }

                        if (tailIndex + 1 < HiLog._logScreen._logInfos.Count)
                        {
                            // Example with lineMax 20 and 100 entries whose index equals their
                            // position, showing 0..19: the item for entry 0 is despawned,
                            // headIndex becomes 1, and AddLog appends entry 20, setting tailIndex
                            // to 20.
                            Singleton<FXManager>.instance.DespawnFX(logObjList[0].obj.transform);
                            logObjList.RemoveAt(0);
                            headIndex = logObjList[0].logScreenInfo.index;
                            AddLog(HiLog._logScreen._logInfos[tailIndex + 1], false);
                        }
                    }
                }
            }
        });


        // Called last because it reads labels through parent, which is set at the top of OnCreate.
        profileDataInit();

        // The console side panel starts hidden; OnBtnOpen shows it.
        Left.gameObject.SetActive(false);
    }

    public override int TypeZ()
    {
        return 1000;
    }
    /// <summary>
    /// Coroutine started on each bottom-edge shift; it sets canChange to true once 0.2 seconds have
    /// passed.
    /// </summary>
    IEnumerator RefreshCoolDown()
    {
        yield return new WaitForSeconds(0.2f);
        canChange = true;
    }
    public override void Hide()
    {
        base.Hide();
    }
    void OnBtnReconnectClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnReconnectClickCall?.Invoke();
    }
    void OnBtnsurveyCheckClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Flips the check mark and then passes the new state, so listeners get the value that is
        // now shown.
        surveyCheck.Activity = !surveyCheck.Activity;
        OnBtnsurveyCheckClickCall?.Invoke(surveyCheck.Activity);
    }
    void OnBtnLoginLimitSubmitClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        int value = 0;
        // The callback runs only when the text parses as an int; empty or non-numeric input is
        // dropped without any message.
        if(int.TryParse(loginLimitInput.text, out value))
        {
            OnBtnloginLimitSubmitClickCall?.Invoke(value);
        }

    }
    void OnBtnBuyLimitSubmitClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        int value = 0;
        // Same parse rule as the login limit: the callback fires only for text that parses as an
        // int.
        if(int.TryParse(buyLimitInput.text, out value))
        {
            OnBtnbuyLimitSubmitClickCall?.Invoke(value);
        }

    }
    void OnBtnNewGuestLoginClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnNewGuestLoginClickCall?.Invoke();
    }
    void OnBtnOldGuestLoginClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnOldGuestLoginClickCall?.Invoke();
    }
    void OnBtnMobileLoginClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnMobileLoginCall?.Invoke();
    }
    void OnBtnMobileBindClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnMobileBindCall?.Invoke();
    }
    void OnBtnConsoleSelect(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // The toggle's position in consoleClickList, bound in OnCreate.
        int i = (int)Arguments;
        LGuiImage img = consoleClickList[i] as LGuiImage;
        // Flips the stored on/off image; checkCanAdd reads this image as the filter state.
        if (img.ImageName == consoleOffPic)
        {
            img.ImageName = consoleOnPic;

        }
        else
        {
            img.ImageName = consoleOffPic;
        }
        // Rebuilds the console so the changed type filter applies to every entry.
        ContentRefresh();
    }

    /// <summary>
    /// Clears the shown items and reloads from the start of the log list. AddLog stops adding once
    /// lineMax items exist, so only the first lineMax passing entries appear.
    /// </summary>
    void ContentRefresh()
    {
        ClearLog();
        // Shrinks the scroll content height back to 8, keeping its width, before the rebuild.
        Content.GetComponent<RectTransform>().sizeDelta = new Vector2(Content.GetComponent<RectTransform>().sizeDelta.x, 8);

        for (int i = 0; i < HiLog._logScreen._logInfos.Count; i++)
        {
            AddLog(HiLog._logScreen._logInfos[i], false);
        }
    }
    void OnBtnClearClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Clears the stored log entries as well as the shown items, so a later rebuild has nothing
        // to show.
        HiLog.ClearLog();
        ClearLog();
        Content.GetComponent<RectTransform>().sizeDelta = new Vector2(Content.GetComponent<RectTransform>().sizeDelta.x, 8);

        OnBtnClearClickCall?.Invoke();
    }
    void OnBtnServerUpdate(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnUpdateServerClickCall?.Invoke(svrAddTxt);
    }
    void OnBtnWinSelect(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        int i = (int)Arguments;

        // Activates only the chosen window, and gives its tab the selected image while every other
        // tab gets the unselected one.
        for (int j = 0; j < windowList.Count; j++)
        {
            if (i == j)
            {
                windowList[j].gameObject.SetActive(true);
                (itemClickList[j] as LGuiImage).ImageName = "Chat_UI_17";
                // Window 1 also resizes the console items to their text when it is shown.
                if (j == 1)
                {
                    RefreshConsoleContent();
                }
            }
            else
            {
                windowList[j].gameObject.SetActive(false);
                (itemClickList[j] as LGuiImage).ImageName = "Chat_UI_13";
            }
        }
    }
    void OnBtnOpen(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Toggles the side panel. Opening it also resizes the console items and turns the arrow to
        // 90 degrees; closing turns it back to -90.
        if (Left.gameObject.activeSelf)
        {
            Left.gameObject.SetActive(false);
            openBtn.LocalEulerAngles = new Vector3(0f, 0f, -90f);
        }
        else
        {
            Left.gameObject.SetActive(true);
            RefreshConsoleContent();
            openBtn.LocalEulerAngles = new Vector3(0f, 0f, 90f);
        }
        OnBtnOpenClickCall?.Invoke();
    }
    void OnBtnUserIdCheck(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnUserIdCheckCall?.Invoke(userIdText.text);
    }
    void OnBtnCoinUpdate(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnCoinUpdateCall?.Invoke(userIdText.text, cointText.text);
    }
    void OnBtnDiamondUpdate(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnDiamondUpdateCall?.Invoke(userIdText.text, diamondText.text);
    }
    void OnBtnAddRobot(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnAddRobotCall?.Invoke();
    }
    void OnBtnConsoleItemClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // The stack trace string that AddLog bound to this item's click.
        string Stack = (string)Arguments;

        // Sets the stack view's content height to 0 before new text is shown.
        stackContent.GetComponent<RectTransform>().sizeDelta = new Vector2(stackContent.GetComponent<RectTransform>().sizeDelta.x, 0);

        // An empty trace is logged as an error, but it is still assigned below, which clears the
        // text.
        if (string.IsNullOrEmpty(Stack))
        {
            UnityEngine.Debug.LogError("stack is null");
        }
        stackTxt.Text = Stack;

    }
    public void RefreshConsoleContent()
    {
        foreach (LogObj obj in logObjList)
        {
            var itemObj = obj.obj;

            // Uses the item's first child as its text and sizes the item's rect to that text's
            // size.
            var txt = itemObj.transform.GetChild(0).GetComponent<LGuiText>();

            itemObj.GetComponent<RectTransform>().sizeDelta = new Vector2(txt.SizeDelta.x, txt.SizeDelta.y);
        }

    }

    public void UpdateData(QueryServerData queryServerData)
    {
        // Fills the coin and diamond inputs from a server query; the user id field is left
        // unchanged.
        cointText.text = queryServerData.chip;
        diamondText.text = queryServerData.diamond;
    }
    public void UpdateSvr(string svr)
    {
        svrAddTxt = svr;
    }
    public void ClearLog()
    {
        foreach (LogObj obj in logObjList)
        {
            // Returns each pooled item to FXManager, then resets both window indices to 0 for the
            // next fill.
            Singleton<FXManager>.instance.DespawnFX(obj.obj.transform);
        }
        logObjList.Clear();
        tailIndex = 0;
        headIndex = 0;
        // Also called on the shared log list, before the next fill runs checkCanAdd on its entries
        // again.
        HiLog._logScreen.ClearLogColorTag();

    }
    /// <summary>
    /// Returns whether an entry should be shown. If filter text is set, the entry must contain it,
    /// and each match is wrapped in a green, larger-size tag.
    /// </summary>
    public bool checkCanAdd(UnityLogHelper.LogScreenInfo logScreen)
    {
        //过滤搜索框输入
        if (!string.IsNullOrEmpty(filterText.text))
        {
            if (logScreen.Condition.Contains(filterText.text))
            {
                string markStr = "<color=#14a83b><size=28>" + filterText.text + "</size></color>";
                // This edits the stored entry's Condition itself, not a copy, so the highlight
                // stays on the entry in the shared log list.
                logScreen.Condition = logScreen.Condition.Replace(filterText.text, markStr);
            }
            else
            {
                return false;
            }
        }
        // Log, Warning and Error are checked against toggles 0, 1 and 2. Exception and Assert
        // entries are never hidden by the toggles.
        if (logScreen.Type == LogType.Log)
        {
            if ((consoleClickList[0] as LGuiImage).ImageName == consoleOffPic)
            {
                return false;
            }
        }
        else if (logScreen.Type == LogType.Warning)
        {
            if ((consoleClickList[1] as LGuiImage).ImageName == consoleOffPic)
            {
                return false;
            }
        }
        else if (logScreen.Type == LogType.Error)
        {
            if ((consoleClickList[2] as LGuiImage).ImageName == consoleOffPic)
            {
                return false;
            }
        }
        return true;
    }
    public void AddLog(UnityLogHelper.LogScreenInfo logScreen, bool addFromHead = false)
    {
        // A full window takes no more entries; the scroll handler removes one item before each
        // add.
        if (logObjList.Count >= lineMax)
            return;

        if (checkCanAdd(logScreen))
        {
            // Items come from the FXManager pool and go back through DespawnFX when removed.
            GameObject itemObj = Singleton<FXManager>.instance.GetFXPrefab("UIPrefabs/Log_Txt", null);
            if (addFromHead)
            {
                logObjList.Insert(0, new LogObj { obj = itemObj, logScreenInfo = logScreen });
            }
            else
            {
                logObjList.Add(new LogObj { obj = itemObj, logScreenInfo = logScreen });
            }

            LGuiText txt = itemObj.transform.GetChild(0).GetComponent<LGuiText>();

            // Log is black and Warning is yellow; Error, Exception and Assert are all red.
            switch (logScreen.Type)
            {
                case LogType.Log:
                    txt.Color = Color.black;
                    break;
                case LogType.Warning:
                    txt.Color = Color.yellow;
                    break;
                case LogType.Error:
                case LogType.Exception:
                case LogType.Assert:
                    txt.Color = Color.red;
                    break;
            }
            txt.Text = logScreen.Condition;

            // Passing false keeps the prefab's local layout under Content instead of preserving
            // its world position.
            itemObj.transform.SetParent(Content.transform, false);

            itemObj.GetComponent<RectTransform>().sizeDelta = new Vector2(txt.SizeDelta.x, txt.SizeDelta.y);

            // Binds this entry's stack trace as the click argument, so clicking the line shows its
            // trace in the stack panel.
            itemObj.GetComponent<LGuiBase>().AddOnClick(OnBtnConsoleItemClick, logScreen.StackTrace, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);


            if (addFromHead)
            {
                // A head insert resets the content height to 8 and moves the item to the first
                // sibling slot, so it shows at the top.
                Content.GetComponent<RectTransform>().sizeDelta = new Vector2(Content.GetComponent<RectTransform>().sizeDelta.x, 8);
                itemObj.transform.SetSiblingIndex(0);
                // Only the end being extended updates its index; the other end was set by the
                // caller, either the scroll handler or ClearLog.
                headIndex = logScreen.index;
            }
            else
            {
                tailIndex = logScreen.index;
            }
        }
    }

    protected override void InitDataAndSetComponentState()
    {
    }

    protected override void InitPanel()
    {
    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        // Attaches the mediator for this panel, passing this instance.
        AddMediator(new DebugUIMediator(DebugUIMediator.NAME, this));
    }

    public override void BeforeDispose()
    {
        // Stops the once-per-second refresh started in profileDataInit before the panel is torn
        // down.
        CancelInvoke("RefreshProfileData");
        base.BeforeDispose();
    }
}
