// A gacha card reached an edge of the strip.
public delegate void GachaLimitedReachedCallBack(GUIWdGachaItem item);
