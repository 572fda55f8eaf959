/*
 * Debug display of ManagerTime's time tracking. Every frame it copies the last and current times,
 * the internet-derived times and offsets, and the pause durations into labels, and formats second
 * counts through Converter.SecondsToHhMmSs. The time sent by InternetTimeUtility is shown only
 * when its ready event fires, and only while this component is enabled.
 */
using UnityEngine;
using System;

public class TestingManagerTime : MonoBehaviour {

	[Header("LAST")]
	public UILabel lbLastTime;

	[Header("INTERNET")]
	public UILabel lbInternetTime;
	public UILabel lbDesfaseSeconds;
	public UILabel lbDesfaseHoras;
	public UILabel lbInternetTimeBefore;
	public UILabel lbInternetTimeSend;

	[Header("CURRENT")]
	public UILabel lbCurrentTime;
	public UILabel lbAddedTime;

	[Header("PAUSE")]
	public UILabel lbPauseTime;
	public UILabel lbSecondsTime;



	void OnEnable()
	{
		InternetTimeUtility.OnInternetTimeIsReady += OnInternetUtilityReady;
	}

	void OnDisable()
	{
		InternetTimeUtility.OnInternetTimeIsReady -= OnInternetUtilityReady;
	}

	void OnInternetUtilityReady(DateTime timeFromInternet)
	{
		this.lbInternetTimeSend.text = timeFromInternet.ToString ();
	}

	void Update () {

		this.lbLastTime.text = ManagerTime.instance.TEMPlastDateTime.ToString();


		this.lbInternetTime.text = ManagerTime.instance.internetTimeUtiliy.TEMP_TimeInternet.ToString();
		// The offset in seconds is formatted, while the offset in hours is shown as a raw value.
		this.lbDesfaseSeconds.text = Converter.SecondsToHhMmSs(ManagerTime.instance.internetTimeUtiliy.TEMP_DesfaseSeconds, false);
		this.lbDesfaseHoras.text = ManagerTime.instance.internetTimeUtiliy.TEMP_DesfaseHoras.ToString();
		this.lbInternetTimeBefore.text = ManagerTime.instance.internetTimeUtiliy.TEMP_TimeInternetBeforeProcess.ToString();

		this.lbCurrentTime.text = ManagerTime.instance.lastDateTime.ToString();
		this.lbAddedTime.text = ManagerTime.instance.TEMP_timeBeforeAddSeconds.ToString();

		this.lbPauseTime.text = Converter.SecondsToHhMmSs(ManagerTime.instance.TEMP_timeInPause, false);
		this.lbSecondsTime.text = Converter.SecondsToHhMmSs(ManagerTime.instance.TEMP_timeInLastTime, false);
	}
}
