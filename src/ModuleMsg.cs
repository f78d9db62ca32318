/*
 * Plain data carriers for a module's root and argument, for module creation, and for the options
 * used when showing a UI.
 */
using System;
using UnityEngine;

public class ModuleMsg
{
    public GameObject RootObj;
    public object Arg;
    public string baseUIName;
}

public class CreateModuleMsg
{
    public LGui.LGuiRootMgr parent;
    public Action OnStartFinish;
}

public class ShowUIArg
{
    public bool isReCreateOnOpen;
    public bool isHideOnCreate;
    public object showArg;
    public UIManager.UIOpenAction openAction;
}
