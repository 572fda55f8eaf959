// Raised by UIRootController when a UI root becomes enabled.
public delegate void UIRootEnableCallBack();
