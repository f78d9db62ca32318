// UITipsPlayingPanelNotice is the tips-playing panel's notification list under another name.
global using UITipsPlayingPanelNotice = UITipsPlayingPanelNotification;
