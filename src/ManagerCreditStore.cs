/*
 * The popup is instantiated only once and afterwards just shown or hidden, so the same copy is
 * reused; isCreditStoreOpen reads that copy's active flag.
 */
using UnityEngine;

// Opens and closes the credit store popup (GUIWdCreditStoreController) under the current UI root.
public class ManagerCreditStore : Singleton<ManagerCreditStore>
{
	[Header("PANEL TIENDA A INSTANCIAR")]
	public GameObject pnCreditStore;

	[HideInInspector]
	public GameObject pnInstantiate;
	[HideInInspector]
	public bool isRewindOpened;

	public bool isCreditStoreOpen
	{
		get { return pnInstantiate != null && pnInstantiate.activeSelf; }
	}

	public void LoadCreditStore()
	{
		// A destroyed copy compares equal to null in Unity, so a fresh one is then made under the
		// current root.
		if (pnInstantiate == null)
			pnInstantiate = NGUITools.AddChild(UIRootController.currentUIRoot, pnCreditStore);
		else
			NGUITools.SetActive(pnInstantiate, true);
	}

	public void CloseCreditStore()
	{
		if (pnInstantiate != null)
			NGUITools.SetActive(pnInstantiate, false);
	}
}
