// The ElneDor tweeners are LGui's tween steps and tween component under another name (ElneDorGlobal.Mgr.GetTweener
// is LGuiManager.GetTweener). These names join the two, so each side finds the other's classes.
global using ElneDorTweenerBase = LGui.LGuiTweenerBase;
global using ElneDorTweenerType = LGuiTweenerType;
global using ElneDorGlobal = LGui.LGuiGlobal;
global using ElneDorImage = LGui.LGuiImage;
global using ElneDorText = LGui.LGuiText;
global using ElneDorEmpty = LGui.LGuiEmpty;
global using LGuiTweenerInternal = ElneDor.ElneDorTweenerInternal;
global using LGuiTweenerWidth = ElneDor.ElneDorTweenerWidth;
global using LGuiTweenerHeight = ElneDor.ElneDorTweenerHeight;
global using LGuiTweenerAlpha = ElneDor.ElneDorTweenerAlpha;
global using LGuiTweenerColor = ElneDor.ElneDorTweenerColor;
global using LGuiTweenerFontSize = ElneDor.ElneDorTweenerFontSize;
global using LGuiTweenerSpaceY = ElneDor.ElneDorTweenerSpaceY;
