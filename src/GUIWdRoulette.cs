/*
 * Controls the roulette screen's buttons by reacting to RouletteController and ManagerRoulette
 * events. When idle, it shows Tirar or the countdown; during a spin, at most Parar is visible;
 * once a prize is taken, the claim buttons appear. Every handler added in OnEnable is removed in
 * OnDisable, together with the back-button action. The isPlaying flag stops availability events
 * from restoring the spin button mid-spin, and FixedUpdate keeps the countdown label current or
 * shows the no-internet state.
 */
using UnityEngine;

public class GUIWdRoulette : MonoBehaviour {

	[Header ("Botones")]
	public UIWidget wdTirar; //Se mostrara cuando sea posible tirar gratis o no hay coste para tirar
	public UIWidget wdParar;
    public UIWidget wdGoToGarageButton;
	public UIWidget wdClaimButtons;

	[Header ("Crono")]
	public UILabel lbCrono; //Se mostrara el crono de cuanto falta para tirar en gratis
    public UILabel icWifi;
	public UIWidget wdCrono;

	[Header ("Controlador ruleta")]
	public RouletteController ruleta; //El controlador de la ruleta que mostrará los premios

	[Header ("ScrollView ruleta")]
	public UIScrollView scrollView;
	/// <summary>
	/// Fetched in Awake from the scroll view; DisableButtons uses it to stop auto-scrolling.
	/// </summary>
	private AutoScroll autoScroll;
	public GameObject limitRight;

	[Header ("Elementos regulados por tutorial")]
	public UIWidget wdTutorialInfo;

    /// <summary>
    /// Set when a free spin starts and cleared when the prize is taken. While it is true,
    /// OnRouletteAvaliable changes nothing.
    /// </summary>
    private bool isPlaying;

    private void OnEnable() {
        RouletteController.OnPrizeTaked += PrizeTaked;
		RouletteController.OnActiveButtons += EnableButtonTirar;
		RouletteController.OnTroughtFreeRoullete += DisableButtons;
		RouletteController.OnTroughtPayRoullete += DisableButtons;
		RouletteController.OnTroughtRoulleteEnableStop += EnableButtoParar;
		RouletteController.OnStopRoullete += DisableButtons;
		ManagerRoulette.OnRouletteAvaliable += OnRouletteAvaliable;
        
        // Hidden on every enable; nothing in this class shows it again.
        wdGoToGarageButton.gameObject.SetActive(false);

		NGUITools.SetActive(wdCrono.gameObject, !Singleton<ManagerRoulette> .instance.isRouletteAvailable);
		NGUITools.SetActive(wdClaimButtons.gameObject, false);
        // Resets Tirar and the countdown from current availability, which overrides the countdown
        // state just set unless a spin is running.
        OnRouletteAvaliable();
        
        // Runs last, so its choice between DisableButtons and EnableButtonTirar decides the final
        // button layout.
        LoadBasicRoulette();
        // CloseRoulette stays registered with the back button while this screen is enabled;
        // OnDisable removes it.
        Singleton<BackButton>.instance.AddAction(CloseRoulette);
    }

    private void Awake()
    {
		autoScroll = scrollView.GetComponent<AutoScroll>();
	}

	private void OnDisable() {
        RouletteController.OnPrizeTaked -= PrizeTaked;
		RouletteController.OnActiveButtons -= EnableButtonTirar;
		RouletteController.OnTroughtFreeRoullete -= DisableButtons;
		RouletteController.OnTroughtPayRoullete -= DisableButtons;
		RouletteController.OnTroughtRoulleteEnableStop -= EnableButtoParar;
		RouletteController.OnStopRoullete -= DisableButtons;
		ManagerRoulette.OnRouletteAvaliable -= OnRouletteAvaliable;

		// The BackButton singleton is checked first because it may no longer exist when this
		// component is disabled.
		if (Singleton<BackButton>.instance) {
			Singleton<BackButton>.instance.RemoveAction(CloseRoulette);
		}
    }
    void OnRouletteAvaliable() {
		if (isPlaying) {
			return;
		}
		if (Singleton<ManagerRoulette>.instance.isRouletteAvailable) {
			NGUITools.SetActive(wdTirar.gameObject, true);
			NGUITools.SetActive(wdCrono.gameObject, false);
		} else {
			NGUITools.SetActive(wdTirar.gameObject, false);
			NGUITools.SetActive(wdCrono.gameObject, true);
		}
	}

	/// <summary>
	/// Runs every physics step. Without internet it shows "--:--" and the wifi icon; otherwise it
	/// formats the roulette chrono's remaining seconds.
	/// </summary>
	private void FixedUpdate() {
		// if there is no internet connection, we show the message
		if (!Singleton<ManagerTime>.instance.isInternetAvailable)
        {
			lbCrono.text = "--:--";
			NGUITools.SetActive(icWifi.gameObject, true);
		} else {
			lbCrono.text = Converter.SecondsToHhMmSs(Singleton<ManagerRoulette>.instance.chronoController.data.timeLeft, false);
			NGUITools.SetActive(icWifi.gameObject, false);
		}
	}

    /// <summary>
    /// Ends the spin: shows the claim buttons and clears isPlaying, so availability events can
    /// update Tirar again.
    /// </summary>
    void PrizeTaked(RoulettePrize premioGanador) {
        EnableButtonsClaim();
        isPlaying = false;
    }

    void EnableButtonsClaim() {
        NGUITools.SetActive(wdClaimButtons.gameObject, true);
    }
    /// <summary>
    /// Returns to the idle layout: Tirar or the countdown according to availability, with Parar and
    /// the claim buttons hidden. A custom movement of (1,0) lets the scroll view move only
    /// horizontally, with its right limit active.
    /// </summary>
    void EnableButtonTirar() {
		OnRouletteAvaliable();
        wdParar.gameObject.SetActive(false);
		NGUITools.SetActive(wdClaimButtons.gameObject, false);
		scrollView.movement = UIScrollView.Movement.Custom;
		scrollView.customMovement = new Vector2(1,0);
		limitRight.SetActive(true);
	}

	/// <summary>
	/// Spin state in which stopping is allowed: Parar is the only visible button.
	/// </summary>
	void EnableButtoParar() {
		wdTirar.gameObject.SetActive(false);
		wdCrono.gameObject.SetActive(false);
		wdParar.gameObject.SetActive(true);
		NGUITools.SetActive(wdClaimButtons.gameObject, false);
	}

	/// <summary>
	/// Hides every button and freezes the scroll view. A custom movement of (0,0) blocks dragging,
	/// the right limit is removed and auto-scrolling is stopped.
	/// </summary>
	void DisableButtons() {
        wdTirar.gameObject.SetActive(false);
        wdCrono.gameObject.SetActive(false);
        wdParar.gameObject.SetActive(false);
		NGUITools.SetActive(wdClaimButtons.gameObject, false);
		scrollView.movement = UIScrollView.Movement.Custom;
		scrollView.customMovement = new Vector2(0,0);
		limitRight.SetActive(false);
		autoScroll.StopMovement();
    }

	#region  LAUNCH ROULETTE
	//Sera llamado por los botones de tirar la ruleta
	public void Tirar() {
		// Spins only when a free roulette is available; otherwise the click does nothing and
		// isPlaying stays false.
		if (Singleton<ManagerRoulette>.instance.isRouletteAvailable) {
			ruleta.TirarRuletaGratis();
			isPlaying = true;
		}
	}

	public void Claim() {
		ruleta.Claim();
	}

	public void DoubleClaim() {
		ruleta.DoubleClaim();
	}
	#endregion

	#region  STOP ROULETTE
	//Sera llamado por el boton de parar la ruleta
	public void Parar() {
		ruleta.ParaRuleta();
	}
	#endregion

	/// <summary>
	/// If an earlier prize is still unclaimed (not null and id above 0), the buttons stay disabled
	/// instead of offering a new spin.
	/// </summary>
	public void LoadBasicRoulette() {
		ruleta.LoadBasica();
		if (Singleton<ManagerRoulette> .instance.prizeNotClaimed != null && Singleton<ManagerRoulette> .instance.prizeNotClaimed.id > 0) {
			DisableButtons();
		} else {
			EnableButtonTirar();
		}
	}
    private void CloseRoulette() {
        Singleton<ManagerRoulette>.instance.CloseRoulette();
    }

	/// <summary>
	/// Sends the on-screen back button through the BackButton singleton instead of closing the
	/// roulette directly.
	/// </summary>
	public void BackButtonRoulette() {
        Singleton<BackButton>.instance.ExecuteBackButtonAction();
	}
}
