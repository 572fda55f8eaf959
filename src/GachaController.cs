/*
 * Runs the gacha screen in three stages: the main panel with free or paid button and timer, the
 * box animation, and a grid of reward cards. GachaFromMainButton either spends the free timer or
 * goes through billing, and MainGachaToBox then draws prizesWined and starts the box. BoxToCards
 * builds one card per prize and reveals them in a coroutine, and OnGachaOpen counts openings until
 * the finish elements appear. A separate strip of possible prizes (premios) is built once and its
 * tiles are recycled from edge to edge as they scroll. ResetAll returns to the main stage and
 * stops any reveal still running.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Script que se encarga del control de la pantalla de casino gacha
/// </summary>
public class GachaController : MonoBehaviour {				
	[Header("Gacha Prize")]
	private List<RoulettePrize> prizesWined;
	public AutoScroll autoScroll;
	/// <summary>
	/// Index in childList of the next card CenterCard will bring forward.
	/// </summary>
	private int centerIndex;
	
	[Header("Tiempos")]	
	public float timeRewardShow;
	public float timeAutoShow;
		
	public GameObject prefabGachaReward;
	public UIGrid gridGachaRewards;
	private List<Transform> childList;	
	public BoxAnimation boxAnimation;
	
	[Header ("Wdigets")]
	public UIWidget wdGachaMain;
	public UIWidget wdGachaRewards;
	public UIWidget wdFinishElements;
	public UIWidget wdBoxAnimation;
	
	[Header ("Buttons")]
	public UIWidget wdFreeButton;
	public UIWidget wdPayButton;
	
	[Header ("Precio")]
	public UILabel lbAmount;
	public UILabel lbAmountAgain;
	
	[Header ("Crono")]
	public UILabel lbCrono;
	
	[Header("Gacha Transition Effects")]	
	private int elements;
	public UIGrid parentPrizes;
	public GameObject firstPosition;
	public GUIWdGachaItem lastItemReloadRight;
	public GUIWdGachaItem lastItemReloadLeft;
	/// <summary>
	/// Strip tiles kept in order from left to right; the recycling handlers shift this array so
	/// that index 0 stays the leftmost tile.
	/// </summary>
	public GUIWdGachaItem[] itemPrizes;
	/// <summary>
	/// Position in premios of the prize most recently loaded into a recycled tile, moved forward or
	/// back and wrapped.
	/// </summary>
	private int indexDown;
	private List<RoulettePrize> premios;
	/// <summary>
	/// Number of cards opened in the current draw, compared with prizesWined.Count.
	/// </summary>
	private int prizesOpened;
	private Coroutine revealRoutine;
	
	private Transform lastElement;
	private Transform scrollElement;
	
	public static event FreeGachaClaimed OnFreeGachaClaimed;
	
	private static GachaController _instance;
	/// <summary>
	/// Looked up once with FindObjectOfType and cached, so it stays null until a GachaController
	/// exists in the scene.
	/// </summary>
	public static GachaController instance {
	    get {
	        if (_instance == null) {
	            _instance = FindObjectOfType<GachaController>();
	        }
			
	        return _instance;
	    }
	}
			
	private void OnEnable() {
		GUIWdGachaItem.OnGachaLimitedReachedLeft += LoadNextTileReachedLeft;
		GUIWdGachaItem.OnGachaLimitedReachedRight += LoadNextTileReachedRight;
		GUIWdGachaItem.OnGachaOpen += OnGachaOpen;
		// When the free gacha becomes available, the whole screen is reset so the free button
		// replaces the pay button.
		ManagerGacha.OnGachaAvaliable += ResetAll;
		
		Singleton<ManagerTime>.instance.CheckInternetPopup();
		
		ResetAll();
	}
	
	private void OnDisable() {
		GUIWdGachaItem.OnGachaLimitedReachedLeft -= LoadNextTileReachedLeft;
		GUIWdGachaItem.OnGachaLimitedReachedRight -= LoadNextTileReachedRight;
		GUIWdGachaItem.OnGachaOpen -= OnGachaOpen;
		ManagerGacha.OnGachaAvaliable -= ResetAll;
		
		// MainGachaToBox hides the top bar and disables the back button. Outside the GAME scene,
		// leaving the screen mid-animation restores both here and in OnDestroy.
		if(Singleton<ManagerScenes>.instance != null) {
			if(Singleton<ManagerScenes>.instance.GetCurrentMainScene() != MainScene.GAME) {
				if(GUIWdTopBar.instance != null) {
					GUIWdTopBar.instance.gameObject.SetActive(true);
					GUIWdTopBar.instance.gameObject.GetComponent<TweenAlpha>().PlayReverse();
				}
				
				if(Singleton<BackButton>.instance != null) {
					Singleton<BackButton>.instance.enabled = true;
				}
			}	
		}
	}
	
	private void OnDestroy() {
		if(Singleton<ManagerScenes>.instance != null) {
			if(Singleton<ManagerScenes>.instance.GetCurrentMainScene() != MainScene.GAME) {
				if(GUIWdTopBar.instance != null) {
					GUIWdTopBar.instance.gameObject.SetActive(true);
					GUIWdTopBar.instance.gameObject.GetComponent<TweenAlpha>().PlayReverse();
				}
				
				if(Singleton<BackButton>.instance != null) {
					Singleton<BackButton>.instance.enabled = true;
				}			
			}	
		}
	}
	
	private void Start () {
		// Load reads premios, which ResetAll fills during OnEnable, and Unity runs OnEnable before
		// Start.
		Load();
				
		// N0 gives group separators and no decimals in the GUIUtils culture; for example 1500
		// becomes 1,500 under an English culture.
		lbAmount.text = Singleton<EconomyManager>.instance.gachaDAO.GetPrice().amount.ToString("N0", Singleton<GUIUtils>.instance.ci);
		lbAmountAgain.text = Singleton<EconomyManager>.instance.gachaDAO.GetPrice().amount.ToString("N0", Singleton<GUIUtils>.instance.ci);
	}
	
	private void Update() {
		if(Singleton<ManagerGacha>.instance.chronoController.data.isAvailable) {
			lbCrono.text = "00:00:00";
		} else {
			// The countdown shows only while the time service reports internet; otherwise
			// placeholder dashes are shown.
			if(Singleton<ManagerTime>.instance.isInternetAvailable) {
				lbCrono.text = Converter.SecondsToHhMmSs(Singleton<ManagerGacha>.instance.chronoController.data.timeLeft, false);
			} else {
				lbCrono.text = "--:--:--";
			}
		}
	}
	
	public void GachaFromMainButton() {
		// Free path: MainGachaToBox(true) restarts the timer through TakeItem. Paid path:
		// MainGachaToBoxBuy is handed to billing as the callback that starts the draw.
		if(Singleton<ManagerGacha>.instance.chronoController.data.isAvailable) {
			MainGachaToBox(true);

            if( OnFreeGachaClaimed != null) {
                OnFreeGachaClaimed();
            }
		} else {	
			Singleton<ManagerBilling>.instance.Buy(MainGachaToBoxBuy, Singleton<EconomyManager>.instance.gachaDAO.GetPrice());
		}				
	}
	
	public void CloseGachaButton() {
		ResetAll();
		
		// In the GAME scene, closing goes through the back button action; elsewhere the top bar
		// handles it.
		if(Singleton<ManagerScenes>.instance.GetCurrentMainScene() == MainScene.GAME) {
			Singleton<BackButton>.instance.ExecuteBackButtonAction();
		} else {
			GUIWdTopBar.instance.ShowGacha();
		}	
	}

	/// <summary>
	/// Coloca las cartas de los premios sorteados
	/// </summary>
	private void _PickGacha () {		
		// DestroyImmediate removes the children at once, so the GetChildList call below sees only
		// the new cards; a deferred Destroy would leave the old ones listed until the end of the
		// frame.
		foreach(Transform t in gridGachaRewards.GetChildList()) {
			DestroyImmediate(t.gameObject);			
		}
		
		centerIndex = 0;
	
		for ( int i = 0, iMax = prizesWined.Count; i < iMax; i ++ ){			
			GameObject ob = NGUITools.AddChild(gridGachaRewards.gameObject, prefabGachaReward);
			GUIWdGachaItem guiWdRouletteInfo = ob.GetComponent<GUIWdGachaItem>();
			guiWdRouletteInfo.dragScrollView.enabled = false; 
			guiWdRouletteInfo.UpdateInfo(prizesWined[i], false);
			guiWdRouletteInfo.isReward = true;
			
			// Only the first card starts full size and clickable; the others are scaled to 0.85
			// with colliders off until CenterCard brings them forward.
			if(i > 0){
				ob.GetComponent<BoxCollider2D>().enabled = false;
				ob.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
			}
		}
		
		childList = gridGachaRewards.GetChildList();
		gridGachaRewards.Reposition();

		// Called with centerIndex at 0, this centers card 0 and advances the index to 1.
		CenterCard(gridGachaRewards.GetChildList()[0].GetComponent<GUIWdGachaItem>());
		NGUITools.SetActive(wdFinishElements.gameObject, false);
				
		prizesOpened = 0;
	}
	
	private void CloseGacha () {
		Singleton<ManagerGacha>.instance.CloseGacha();		
	}
	
	private void OnGachaOpen() {
		prizesOpened++;
		// Fires once, when the last card of the draw opens; for a 5-card draw that is the fifth
		// call. PlayReverse fades the top bar back in after MainGachaToBox faded it out.
		if(prizesOpened == prizesWined.Count) {			
			NGUITools.SetActive(wdFinishElements.gameObject, true);
			Singleton<BackButton>.instance.enabled = true;
			GUIWdTopBar.instance.gameObject.GetComponent<TweenAlpha>().PlayReverse();
		}
	}
	
	#region Transition Effects
		
	/// <summary>
	/// Inicializacion del gacha
	/// </summary>
	private void Load () {	
		foreach(Transform t in parentPrizes.GetChildList()) {
			DestroyImmediate(t.gameObject);
		}
			
		// Load indexes itemPrizes[0] and itemPrizes[elements-1] at the end, so it needs at least
		// one possible prize.
		elements = premios.Count;		
		itemPrizes = new GUIWdGachaItem[elements];		
		indexDown = 0;
		
		//Creamos el numero de elementos establecido
		for (int i = 0; i < elements; i++) {		
			if(premios.Count <= indexDown) {
				break;
			}
			
			RoulettePrize data = premios[indexDown];
			GameObject ob = NGUITools.AddChild(parentPrizes.gameObject, prefabGachaReward);
			GUIWdGachaItem guiWdRouletteInfo = ob.GetComponent<GUIWdGachaItem>();			
			guiWdRouletteInfo.UpdateInfo(data);
			guiWdRouletteInfo.tweenRotationDown.PlayForward();
			itemPrizes[i] = guiWdRouletteInfo;
			
			if(i > 0) {				
				// Each tile is placed at the right margin marker of the tile before it, chaining
				// them into a row that starts at firstPosition.
				ob.transform.position = itemPrizes[i - 1].separationMarginRight.transform.position;				
			} else {
				if(firstPosition) {				
					ob.transform.position = firstPosition.transform.position;
				}
			}			
			
			indexDown++;
		}
		
		lastItemReloadLeft = itemPrizes[0];		
		lastItemReloadRight = itemPrizes[elements-1];								
	}

	private void LoadNextTileReachedLeft(GUIWdGachaItem guiWdRouletteInfo) {		
		// The tile that hit the left limit is moved past the rightmost tile. For example, with 5
		// prizes Load leaves indexDown at 5; this step makes it 6, which wraps to 0, so the
		// recycled tile shows premios[0] and the sequence 0 to 4 continues.
		guiWdRouletteInfo.gameObject.transform.position = itemPrizes[elements - 1].separationMarginRight.transform.position;
		indexDown++;
		
		if(indexDown >= premios.Count) {
			indexDown = 0;
		}
		
		RoulettePrize data = premios[indexDown];
		
		guiWdRouletteInfo.UpdateInfo(data);	
		
		GUIWdGachaItem newGachaItem = guiWdRouletteInfo;
		
		// Shifts every entry one place left and puts the recycled tile last. This keeps the array
		// ordered when the recycled tile was the leftmost one.
		for (int i = 0, iMax = elements - 1; i < iMax; i++) {
			itemPrizes[i] = itemPrizes[i+1];
		}
		
		itemPrizes[elements-1] = newGachaItem;
		
		lastItemReloadLeft = itemPrizes[0];		
		lastItemReloadRight = itemPrizes[elements-1];
	}
	
	private void LoadNextTileReachedRight(GUIWdGachaItem guiWdRouletteInfo) {		
		// Mirror of the left handler: the tile is moved before the leftmost tile, and indexDown
		// steps back, wrapping from -1 to premios.Count - 1.
		guiWdRouletteInfo.gameObject.transform.position = itemPrizes[0].separationMarginLeft.transform.position;
		indexDown--;
		
		if(indexDown < 0) {
			indexDown = premios.Count - 1;
		}
		
		RoulettePrize data = premios[indexDown];
		
		guiWdRouletteInfo.UpdateInfo(data);	
		
		GUIWdGachaItem newGachaItem = guiWdRouletteInfo;
		
		for (int i = (elements - 1), iMax = 0; i > iMax; i--) {
			itemPrizes[i] = itemPrizes[i-1];
		}
		
		itemPrizes[0] = newGachaItem;
		
		lastItemReloadLeft = itemPrizes[0];		
		lastItemReloadRight = itemPrizes[elements-1];
	}
	
	#endregion
	
	#region Efectos transiciones	
	public void MainGachaToBox(bool isFree = false) {
		Singleton<BackButton>.instance.enabled = false;

		GUIWdTopBar.instance.gameObject.GetComponent<TweenAlpha>().PlayForward();
		wdGachaMain.GetComponent<TweenAlpha>().PlayForward();
		NGUITools.SetActive(wdBoxAnimation.gameObject, true);		
		wdBoxAnimation.GetComponent<TweenAlpha>().PlayForward();
		boxAnimation.StartAnimation();
		
		if(isFree) {
			Singleton<ManagerGacha>.instance.TakeItem();
		}

		// The analytics calls below read indices 0 through 4, so the draw must hold at least five
		// prizes.
		prizesWined = Singleton<EconomyManager>.instance.gachaDAO.GetGachaPrizes();
		
		if(isFree) { 
			Singleton<ManagerAnalitycs>.instance.UserGetGacha(Analitycs_GACHA_TYPE.FREE, prizesWined[0].currencyType.ToString(), prizesWined[1].currencyType.ToString(), prizesWined[2].currencyType.ToString(), prizesWined[3].currencyType.ToString(), prizesWined[4].currencyType.ToString());
		} else {
			Singleton<ManagerAnalitycs>.instance.UserGetGacha(Analitycs_GACHA_TYPE.PAID, prizesWined[0].currencyType.ToString(), prizesWined[1].currencyType.ToString(), prizesWined[2].currencyType.ToString(), prizesWined[3].currencyType.ToString(), prizesWined[4].currencyType.ToString());
		}
	}
			
	private void MainGachaToBoxBuy() {
		MainGachaToBox(false);
	}
	
	public void ResetMainGacha() {
		NGUITools.SetActive(wdGachaMain.gameObject, false);
		// Alpha is set back to 1 and the tween is rewound, so the next PlayForward fades the panel
		// out from full opacity.
		wdGachaMain.alpha = 1;	
		wdGachaMain.GetComponent<TweenAlpha>().ResetToBeginning();
		wdGachaMain.GetComponent<TweenAlpha>().enabled = false;
	}
									
	public void BoxToCards() {
		NGUITools.SetActive(wdGachaRewards.gameObject, true);
		wdGachaRewards.GetComponent<TweenAlpha>().PlayForward();
		wdBoxAnimation.GetComponent<TweenAlpha>().PlayReverse();
		_PickGacha();
		// The coroutine handle is kept so ResetAll can stop a reveal that is still in progress.
		revealRoutine = StartCoroutine(RevealAllCards());
	}
	
	public void ResetBox () {
		autoScroll.enabled = false;
		NGUITools.SetActive(wdBoxAnimation.gameObject, false);
		// Alpha 0 lets the next PlayForward fade the box in from invisible.
		wdBoxAnimation.alpha = 0;	
		wdBoxAnimation.GetComponent<TweenAlpha>().ResetToBeginning();
	}
	
	public void OpenAgainButton () {
		Singleton<ManagerBilling>.instance.Buy(_OpenAgainButton, Singleton<EconomyManager>.instance.gachaDAO.GetPrice());
	}
	
	/// <summary>
	/// All three stages are reset and the prizes drawn before the box animation replays; BoxToCards
	/// lays out the cards of that draw.
	/// </summary>
	private void _OpenAgainButton () {
		prizesWined = Singleton<EconomyManager>.instance.gachaDAO.GetGachaPrizes();
		ResetRewards();						
		ResetMainGacha();					
		ResetBox();
		
		NGUITools.SetActive(wdBoxAnimation.gameObject, true);
		wdBoxAnimation.GetComponent<TweenAlpha>().PlayForward();
		boxAnimation.StartAnimation();
		
		GUIWdTopBar.instance.gameObject.GetComponent<TweenAlpha>().PlayForward();
		Singleton<BackButton>.instance.enabled = false;

		Singleton<ManagerAnalitycs>.instance.UserGetGacha(Analitycs_GACHA_TYPE.PAID, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
	}
	
	public void ResetRewards () {
		NGUITools.SetActive(wdGachaRewards.gameObject, false);
		wdGachaRewards.alpha = 0;	
		wdGachaRewards.GetComponent<TweenAlpha>().ResetToBeginning();
	}
	#endregion
	
	public void ResetAll () {
		premios = Singleton<EconomyManager>.instance.gachaDAO.GetGachaPosiblePrizes();
		ResetMainGacha();
		ResetBox();
		ResetRewards();		
		autoScroll.enabled = false;
		
		// Without this, a reveal coroutine left running would keep opening cards that are no
		// longer shown.
		if(revealRoutine != null) {
			StopCoroutine(revealRoutine);
			revealRoutine = null;
		}
	
		NGUITools.SetActive(wdGachaMain.gameObject, true);
		NGUITools.SetActive(wdFreeButton.gameObject, Singleton<ManagerGacha>.instance.chronoController.data.isAvailable);
		NGUITools.SetActive(wdPayButton.gameObject, !Singleton<ManagerGacha>.instance.chronoController.data.isAvailable);		
	}
	
	public void CenterCard(GUIWdGachaItem gachaItem) {
		// This runs once every card has been centered; with 5 cards, calls 1 to 5 center cards 0
		// to 4 and the sixth call takes this branch. Dragging is then enabled on all cards, the
		// view settles on childList[2] (so at least three cards are needed), and StopAllCoroutines
		// also ends RevealAllCards.
		if(centerIndex >= childList.Count){
			foreach(Transform tr in childList){
				tr.GetComponent<GUIWdGachaItem>().dragScrollView.enabled = true;				
			}
			
			scrollElement.GetComponent<GUIWdGachaItem>().tweenPosition.enabled = false;
			CenterNoIndex(childList[2]);		
			childList[2].GetComponent<BoxCollider2D>().enabled = true;
			StopAllCoroutines();
		}else{
			scrollElement = childList[centerIndex].transform;
			CenterNoIndex(scrollElement);
			GUIWdGachaItem g = scrollElement.GetComponent<GUIWdGachaItem>();
			g.boxCollider.enabled = true;
			NGUITools.SetActive(g.spShadowFaceDown.gameObject, true);
			NGUITools.SetActive(g.spFade.gameObject, false);
			g.tweenPosition.PlayForward();
			g.tweenScale.PlayForward();
			// The previously centered card has its position tween rewound and disabled, so only
			// the current card holds the raised position.
			if(lastElement){
				GUIWdGachaItem l = lastElement.GetComponent<GUIWdGachaItem>();
				l.tweenPosition.ResetToBeginning();
				l.tweenPosition.enabled = false;				
			}
			lastElement = scrollElement;
			centerIndex++;
		}					
	}
	
	/// <summary>
	/// Centrar cuando llega al extremo el elemento
	/// </summary>
	/// <param name="element">
	/// A <see cref="Transform"/>
	/// </param>	
	public void CenterNoIndex(Transform element) {		
		UIPanel panel = NGUITools.FindInParents<UIPanel>(element.gameObject);
						
		if (panel != null && panel.clipping != UIDrawCall.Clipping.None) {			
			UIScrollView drag = panel.GetComponent<UIScrollView>();
			// Negating the element's position in panel space gives the panel offset that brings
			// the element to the panel origin; for example, an element at local x 120 gives x
			// -120.
			Vector3 constraint = -panel.cachedTransform.InverseTransformPoint(element.position);
			
			// An axis the scroll view cannot move keeps the panel's current coordinate, so the
			// spring moves only along the scrollable axis.
			if (!drag.canMoveHorizontally) {
				Vector3 pos = panel.cachedTransform.localPosition;
				constraint.x = pos.x;				
			}
			
			if (!drag.canMoveVertically) {
				constraint.y = panel.cachedTransform.localPosition.y;
			}
	
			// SpringPanel animates the panel toward the target with strength 6 instead of jumping
			// there.
			SpringPanel.Begin(panel.cachedGameObject, constraint, 6f);
		}		
	}
	
	private System.Collections.IEnumerator RevealAllCards() {
		// After the initial wait, each card is opened in grid order, with a pause of
		// timeRewardShow plus 0.1 seconds between cards.
		yield return CoroutineUtil.WaitForUnscaledSeconds(timeAutoShow);
        foreach(Transform item in gridGachaRewards.GetChildList()){
			item.GetComponent<GUIWdGachaItem>().Open();
            yield return CoroutineUtil.WaitForUnscaledSeconds(timeRewardShow + 0.1f);
        }        
    }
}
