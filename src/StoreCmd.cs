// StoreCmd is the shop's notification list under another name.
global using StoreCmd = ShopUINotification;
