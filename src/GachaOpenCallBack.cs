// A gacha reward card was opened.
public delegate void GachaOpenCallBack();
