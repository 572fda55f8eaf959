/*
 * Cycles localized loading tips every timeMsg seconds, starting immediately on enable. The tip
 * index lives on ManagerTutorial, so the position carries over between loading screens.
 */
using UnityEngine;

public class LoadingMsg : MonoBehaviour
{
	public string[] msgKeys;

	public UILabel lbMsg;
	public UnityEngine.UI.Text texto;

	public float timeMsg = 1.5f;

	void OnEnable()
	{
		InvokeRepeating("SetMsg", 0f, timeMsg);
	}

	/// <summary>
	/// Writes the current tip to whichever of the NGUI and Unity UI labels is assigned. Then it
	/// advances the index and wraps to 0 after the last key. With 3 keys, index 2 is shown and then
	/// reset to 0.
	/// </summary>
	private void SetMsg()
	{
		if (lbMsg != null)
		{
			lbMsg.text = Localization.Get(msgKeys[Singleton<ManagerTutorial>.instance.indexTipsLoadingScene]);
		}

		if (texto != null)
		{
			texto.text = Localization.Get(msgKeys[Singleton<ManagerTutorial>.instance.indexTipsLoadingScene]);
		}

		if (Singleton<ManagerTutorial>.instance.indexTipsLoadingScene < msgKeys.Length - 1)
		{
			Singleton<ManagerTutorial>.instance.indexTipsLoadingScene++;
		}
		else
		{
			Singleton<ManagerTutorial>.instance.indexTipsLoadingScene = 0;
		}
	}
}
