/// <summary>
/// Holds UI layering constants. UITypeZ assigns each UI category an integer from 1000 to 11000 in
/// steps of 1000, and UILayerName gives the matching string names. UIOrderLayer and UIFxOrderLayer
/// hold sorting-order levels.
/// </summary>
public class UITypeZ
{
	public const int Main = 11000;		//主界面
	public const int GamePopUp = 10000;	//游戏弹窗
	public const int UI = 9000;			//游戏UI
	public const int End = 8000;		//游戏结算界面
	public const int ShopUI = 7000;		//商店ui
	public const int TeachGuide = 6000;	//游戏教学
	public const int Load = 5000;		//场景切换
	public const int StopEvent = 4000;	//屏蔽
	public const int PopUp = 3000;		//主界面弹窗
	public const int Tips = 2000;		//tips
	public const int Debug = 1000;		//调试UI
}

public class UILayerName
{
	public const string Main = "Main";
	public const string UI = "UI";
	public const string TeachGuide = "TeachGuide";
	public const string PopUp = "PopUp";
	public const string Load = "Load";
	public const string End = "End";
	public const string GamePopUp = "GamePopUp";
	public const string Debug = "Debug";
	public const string ShopUI = "ShopUI";
	public const string StopEvent = "StopEvent";
	public const string Tips = "Tips";
}

public class UIOrderLayer
{
	public const int Under = 0;
	public const int Center = 400;
	public const int Top = 800;
}

/// <summary>
/// Under and Center sit one above the matching UIOrderLayer values, and DefaultTop repeats
/// UIOrderLayer.Top at 800. The top levels then climb from 801 to 804, with Cover at 901.
/// </summary>
public class UIFxOrderLayer
{
	public const int Under = 1;
	public const int Center = 401;
	public const int DefaultTop = 800;
	public const int Top = 801;
	public const int TopFx = 802;
	public const int TopFxCover = 803;
	public const int TopHandFxCover = 804;
	public const int Cover = 901;
}
