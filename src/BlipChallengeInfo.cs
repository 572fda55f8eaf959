/*
 * Map blip for a challenge point. It shows itself only when its cluster resolves to an available
 * challenge, copies that challenge's type and ID into its POI data and colours the icon by
 * completion. Clicks are ignored while a top bar element is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlipChallengeInfo : BlipInfo
{
	public POIChallengeInfo poiInfo;

	public Text iconChallenge;

	private CanvasGroup myCanvasGroup;

	private bool lockMap;

	void Awake()
	{
		myCanvasGroup = GetComponent<CanvasGroup>();
	}

	void OnEnable()
	{
		GUIWdTopBar.OnTopBarElementOpen += OnTopBarElementOpen;
		UpdateGUI();
	}

	void OnDisable()
	{
		GUIWdTopBar.OnTopBarElementOpen -= OnTopBarElementOpen;
	}

	private void OnTopBarElementOpen(bool isOpen)
	{
		lockMap = isOpen;
	}
	
	public void UpdateGUI()
	{
		// A negative cluster hides the blip and returns before the icon text is set.
		if(poiInfo.cluster < 0)
		{
			this.gameObject.SetActive(false);
			return;
		}else
		{
			ChallengeInfo challengeInfo = ManagerChallenge.instance.FindChallengeInfoByCluster(poiInfo.cluster);
			if(challengeInfo && ManagerChallengeChronometer.instance.managerData.availablesChallenges.ContainsKey(challengeInfo.playerPrefsKey))
			{
				poiInfo.challengeType = challengeInfo.challengeType;
				poiInfo.challengeID = challengeInfo.challengeID;
				this.gameObject.SetActive(true);
				Logger.LogWarning("BipChallengeInfo", "Mostrar en GUI Informacion del coche requerido");
				if(!challengeInfo.completed)
				{
					iconChallenge.color = GUIUtils.instance.Negro;
				}else
				{
					iconChallenge.color = GUIUtils.instance.VerdePruebaJugada;
				}
			}else 
				if(!ManagerChallenge.instance.debugChallenges)
			{
				this.gameObject.SetActive(false);
			}
		}


		// With debugChallenges on, an unavailable challenge leaves the blip as it was, and the
		// icon uses whatever challengeType poiInfo already holds.
		iconChallenge.text = GUIUtils.GetChallengeIconByChallengeType(poiInfo.challengeType);
	}

	public override void Click()
	{
		if(lockMap)
		{
			return;
		}
		guiPnMapController.ShowChallengeInfo(poiInfo);
		base.Click();
	}

	public override POIInfo GetPOIInfo()
	{
		return poiInfo;
	}
}
