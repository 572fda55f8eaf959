// Run when an ad closes: the in-house pop-up's close button, or a rewarded video that was watched to the end.
public delegate void DoSomethingOnCloseAds();
