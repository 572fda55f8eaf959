/*
 * Runs a prize roulette built as a strip of prize tiles that scroll past a centre widget. The
 * prize list is built once, shuffled and laid out into the tiles. As each tile crosses the left or
 * right limit, it is moved to the other end, given the next or previous prize and rotated through
 * itemPrizes. A spin picks the winning prize first and ramps the speed through OnUpdateSpeed;
 * after a stop request, the third tile recycled leftward is given that prize. Claiming grants the
 * prize once, or twice after a rewarded video, and shows the top bar again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public delegate void RouletteClaimed();
public delegate void TroughtFreeRoulleteCallBack();
public delegate void TroughtPayRoulleteCallBack();
public delegate void TroughtRoulleteEnableStopCallBack();
public delegate void StopRoulleteCallBack();
public delegate void PrizeTakedCallBack(RoulettePrize prize);
public delegate void ActiveButtonsCallBack();
public delegate void UpdateSpeedCallBack(float speed, bool forceSpeed);

public class RouletteController : MonoBehaviour
{

    public static event RouletteClaimed OnRouletteClaimed;

    public static event TroughtFreeRoulleteCallBack OnTroughtFreeRoullete;
    public static event TroughtPayRoulleteCallBack OnTroughtPayRoullete;
    public static event TroughtRoulleteEnableStopCallBack OnTroughtRoulleteEnableStop;
    public static event StopRoulleteCallBack OnStopRoullete;
    public static event PrizeTakedCallBack OnPrizeTaked;
    public static event ActiveButtonsCallBack OnActiveButtons;
    public static event UpdateSpeedCallBack OnUpdateSpeed;


    #region Variables
    public float speedHigh = 5f;
    public float speedSmooth = 0.2f;

    List<RoulettePrize> premios;
    public GameObject prefab;
    public GameObject parentPrizes;
    public GameObject[] positions;
    public GUIWdRouletteInfo lastItemReloadRight;
    public GUIWdRouletteInfo lastItemReloadLeft;
    public GUIWdRouletteInfo[] itemPrizes;

    public UIWidget center;
    public UIGrid uiGrid;

    /// <summary>
    /// Cursor into premios for the next recycled tile. It is incremented before a left recycle and
    /// decremented before a right one, and it wraps at both ends.
    /// </summary>
    int indexDown;

    bool mustStop;
    const int POSITIONS = 3;
    /// <summary>
    /// Five tiles for three positions (3 * 2 - 1); the shifts in the tile handlers assume
    /// itemPrizes has exactly these five slots.
    /// </summary>
    const int PIECES = POSITIONS * 2 - 1;
    /// <summary>
    /// Counts down left recycles after a stop request; ParaRuleta sets it to POSITIONS.
    /// </summary>
    int itemToWin;
    public RoulettePrize premioGanador;

    /// <summary>
    /// The last speed sent through OnUpdateSpeed, kept so it can be sent again after the app
    /// regains focus.
    /// </summary>
    private float lastSpeed;
    private string TAG = "RouletteController";
    #endregion

    #region events
    private void OnEnable()
    {
        GUIWdRouletteInfo.OnRouletteLimitedReachedLeft += LoadNextTileReachedLeft;
        GUIWdRouletteInfo.OnRouletteLimitedReachedRight += LoadNextTileReachedRight;
        GUIWdRouletteInfo.OnRouletteCenterPrizeReached += CenterPrizeReached;
        HeyzapController.OnAdsFailed += RewardFailed;
    }

    private void OnDisable()
    {
        GUIWdRouletteInfo.OnRouletteLimitedReachedLeft -= LoadNextTileReachedLeft;
        GUIWdRouletteInfo.OnRouletteLimitedReachedRight -= LoadNextTileReachedRight;
        GUIWdRouletteInfo.OnRouletteCenterPrizeReached -= CenterPrizeReached;
        HeyzapController.OnAdsFailed -= RewardFailed;
        if (GUIControllerMainMenu.instance)
        {
            NGUITools.SetActive(
                GUIControllerMainMenu
                    .instance
                    .PersistentElements
                    .GetComponentInChildren<GUIWdTopBar>(true)
                    .gameObject,
                true
            );
        }
    }

    /// <summary>
    /// Set once the centre prize is reached; after that, focus changes no longer touch the
    /// roulette.
    /// </summary>
    private bool claimed = false;
    /// <summary>
    /// Losing focus forces the speed to zero. Regaining focus rebuilds the tiles from the same
    /// prize list and resends lastSpeed. If a stop was already requested, it runs ParaRuleta again,
    /// which resets itemToWin to 3, so the winner is placed three recycles later.
    /// </summary>
    private void OnApplicationFocus( bool hasFocus )
    {
        if ( !claimed )
        {
            if ( !hasFocus )
            {
                //Launch On Update Speed to Sync with camera Director
                if ( OnUpdateSpeed != null )
                {
                    OnUpdateSpeed( 0f, true );
                }
            }
            else
            {
                load( premios );
                //Launch On Update Speed to Sync with camera Director
                if ( OnUpdateSpeed != null )
                {
                    OnUpdateSpeed( lastSpeed, false );
                }

                if ( mustStop )
                {
                    ParaRuleta();
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the tile strip from the current prize list when HeyzapController reports an ad
    /// failure.
    /// </summary>
    private void RewardFailed()
    {
        load( premios );
    }

    public void LoadBasica()
    {
        load( createPrizes() );
    }

    /// <summary>
    /// Destroys the existing tiles and creates one tile per entry in positions, each placed at the
    /// right margin of the tile before it. The tiles show premios[0], premios[1] and so on without
    /// wrapping, so premios needs at least positions.Length entries. Slot 4 is read at the end, so
    /// positions needs at least five entries.
    /// </summary>
    private void load( List<RoulettePrize> premios )
    {
        this.premios = premios;

        lastItemReloadRight = null;
        lastItemReloadLeft = null;

        //Restarting prizes
        foreach ( GUIWdRouletteInfo info in parentPrizes.GetComponentsInChildren<GUIWdRouletteInfo>() )
        {
            DestroyImmediate( info.gameObject );
        }
        indexDown = 0;
        itemPrizes = new GUIWdRouletteInfo[ positions.Length ];

        for ( int i = 0; i < positions.Length; i++ )
        {
            RoulettePrize piece = premios[ indexDown ];
            GameObject g = NGUITools.AddChild( positions[ 0 ], prefab );
            g.transform.SetParent( parentPrizes.transform );
            GUIWdRouletteInfo piezaConInfo = g.GetComponent<GUIWdRouletteInfo>();
            piezaConInfo.UpdateInfo( piece, false, center );
            itemPrizes[ i ] = piezaConInfo;

            if ( i > 0 )
            {
                //creamos el siguiente cuadro prize
                piezaConInfo.gameObject.transform.position =
                    itemPrizes[ i - 1].separationMarginRight.transform.position;
            }
            indexDown++;
        }
        lastItemReloadLeft = itemPrizes[ 0 ];
        lastItemReloadRight = itemPrizes[ POSITIONS + 1 ];
    }

    /// <summary>
    /// When ManagerRoulette still holds an unclaimed prize with a positive id, the roulette reopens
    /// in the won state. CenterPrizeReached sets claimed and zeroes the speed, then the centre tile
    /// in slot 2 is redrawn with that prize and its win border is hidden.
    /// </summary>
    private void Start()
    {
        if ( Singleton<ManagerRoulette>.instance.prizeNotClaimed != null &&
            Singleton<ManagerRoulette>.instance.prizeNotClaimed.id > 0 )
        {
            premioGanador = Singleton<ManagerRoulette>.instance.prizeNotClaimed;
            CenterPrizeReached();
            GUIWdRouletteInfo pieza = itemPrizes[ 2 ].GetComponent<GUIWdRouletteInfo>();
            pieza.UpdateInfo( Singleton<ManagerRoulette>.instance.prizeNotClaimed, true, center );
            NGUITools.SetActive( pieza.spPieceBorderWin.gameObject, false );
        }
    }

    /// <summary>
    /// Moves the tile that passed the left limit to the right of the last tile, then rotates
    /// itemPrizes one slot left with that tile at the end. Once a stop is requested, each call
    /// lowers itemToWin, and the call that brings it to 0 shows premioGanador instead of the next
    /// prize. With itemToWin set to 3, the third left recycle after ParaRuleta carries the winner.
    /// </summary>
    private void LoadNextTileReachedLeft( GUIWdRouletteInfo guiWdRouletteInfo )
    {
        guiWdRouletteInfo.gameObject.transform.position = itemPrizes[ PIECES - 1 ].separationMarginRight.transform.position;

        if ( mustStop )
        {
            itemToWin--;
        }

        if ( mustStop && itemToWin == 0 )
        {
            guiWdRouletteInfo.UpdateInfo( premioGanador, true, center );
        }
        else
        {
            indexDown++;
            if ( indexDown >= premios.Count )
            {
                indexDown = 0;
            }
            RoulettePrize piece = premios[ indexDown ];
            guiWdRouletteInfo.UpdateInfo( piece, false, center );
        }

        GUIWdRouletteInfo temp = guiWdRouletteInfo;
        itemPrizes[ 0 ] = itemPrizes[ 1 ];
        itemPrizes[ 1 ] = itemPrizes[ 2 ];
        itemPrizes[ 2 ] = itemPrizes[ 3 ];
        itemPrizes[ 3 ] = itemPrizes[ 4 ];
        itemPrizes[ 4 ] = temp;

        lastItemReloadLeft = itemPrizes[ 0 ];
        lastItemReloadRight = itemPrizes[ PIECES - 1 ];
    }

    /// <summary>
    /// Mirrors the left handler for the other direction: the tile moves to the left of the first
    /// tile and shows the previous prize, with indexDown wrapping to the last entry. itemPrizes
    /// then rotates one slot right. This handler does not count down itemToWin.
    /// </summary>
    private void LoadNextTileReachedRight( GUIWdRouletteInfo guiWdRouletteInfo )
    {
        guiWdRouletteInfo.gameObject.transform.position = itemPrizes[ 0 ].separationMarginLeft.transform.position;

        indexDown--;
        if ( indexDown < 0 )
        {
            indexDown = premios.Count - 1;
        }
        RoulettePrize piece = premios[ indexDown ];
        guiWdRouletteInfo.UpdateInfo( piece, false, center );

        GUIWdRouletteInfo temp = guiWdRouletteInfo;
        itemPrizes[ 4 ] = itemPrizes[ 3 ];
        itemPrizes[ 3 ] = itemPrizes[ 2 ];
        itemPrizes[ 2 ] = itemPrizes[ 1 ];
        itemPrizes[ 1 ] = itemPrizes[ 0 ];
        itemPrizes[ 0 ] = temp;

        lastItemReloadLeft = itemPrizes[ 0 ];
        lastItemReloadRight = itemPrizes[ PIECES - 1 ];
    }

    /// <summary>
    /// Runs when a tile reports reaching the centre and also from Start. It zeroes both the sent
    /// speed and lastSpeed, sets claimed and passes premioGanador to OnPrizeTaked listeners.
    /// </summary>
    private void CenterPrizeReached()
    {
        //Stop movement camera because win
        //Launch On Update Speed to Sync with camera Director
        if ( OnUpdateSpeed != null )
        {
            OnUpdateSpeed( 0f, true );
        }
        lastSpeed = 0f;

        Singleton<GUIAudioController>.instance.effectsAudioController.PlayRouletteWin();
        claimed = true;
        if ( OnPrizeTaked != null )
        {
            OnPrizeTaked( premioGanador );
        }
    }
    #endregion

    #region Roule buttons Actions
    /// <summary>
    /// The winner is chosen and handed to ManagerRoulette before the tiles move, so the spin only
    /// decides where that prize appears. The top bar hidden here is shown again by Claim,
    /// _DoubleClaim or OnDisable, which search inactive children to find it.
    /// </summary>
    private void TirarRuleta( bool isPay )
    {
        NGUITools.SetActive(
                GUIControllerMainMenu
                    .instance
                    .PersistentElements
                    .GetComponentInChildren<GUIWdTopBar>()
                    .gameObject,
                false
            );
        Singleton<ManagerAudio>.instance.GetComponent<GUIAudioController>().effectsAudioController.PlayRouletteIn();

        int index = GetPrize();
        premioGanador = premios[ index ];
        Singleton<ManagerRoulette>.instance.SetPrizeWinned( premioGanador );

        //Launch On trought buttons to Disable them
        if ( isPay )
        {
            if ( OnTroughtPayRoullete != null )
            {
                OnTroughtPayRoullete();
            }
        }
        else
        {
            if ( OnTroughtFreeRoullete != null )
            {
                OnTroughtFreeRoullete();
            }
        }

        StartCoroutine( MoveControllerToStart() );
    }

    public void TirarRuletaGratis()
    {
        TirarRuleta( false );
    }

    /// <summary>
    /// The analytics call reads premioGanador.amount before GiveRewardCoroutine starts, because
    /// that coroutine clears premioGanador after its first wait.
    /// </summary>
    public void Claim()
    {
        Singleton<ManagerRoulette>.instance.TakeRoulette();
        NGUITools.SetActive(
                GUIControllerMainMenu
                    .instance
                    .PersistentElements
                    .GetComponentInChildren<GUIWdTopBar>( true )
                    .gameObject,
                true
            );

        //Launch On Claim to active camera Director
        if ( OnRouletteClaimed != null )
        {
            OnRouletteClaimed();
        }

        //Launch On trought buttons to Active them
        if ( OnActiveButtons != null )
        {
            OnActiveButtons();
        }

        Singleton<ManagerAnalitycs>.instance.RouletteClaim( premioGanador.amount, Analitycs_ROULETTE_TYPE.FREE );
        StartCoroutine( GiveRewardCoroutine( false ) );
    }

    public void DoubleClaim()
    {
        // The reward is not granted here; _DoubleClaim runs only if ManagerAds invokes it as the
        // video-reward callback.
        Singleton<ManagerAds>.instance.LoadVideoReward( _DoubleClaim );
    }

    /// <summary>
    /// Waits 0.1 unscaled seconds before each Give, so a double claim gives the prize twice about
    /// 0.2 seconds apart. It then clears the winner both here and in ManagerRoulette.
    /// </summary>
    IEnumerator GiveRewardCoroutine( bool isDouble )
    {
        Logger.Log( TAG, "GiveRewardCoroutine" );
        yield return StartCoroutine( CoroutineUtil.WaitForUnscaledSeconds( 0.1f ) );
        premioGanador.Give();

        if ( isDouble )
        {
            Logger.Log( TAG, "GiveRewardCoroutine double" );
            yield return StartCoroutine( CoroutineUtil.WaitForUnscaledSeconds( 0.1f ) );
            premioGanador.Give();
        }

        premioGanador = null;
        Singleton<ManagerRoulette>.instance.SetPrizeWinned( null );
    }

    private void _DoubleClaim()
    {
        Logger.Log( TAG, "Giving double claim" );
        Singleton<ManagerRoulette>.instance.TakeRoulette();
        Logger.Log( TAG, "Changing UI" );
        NGUITools.SetActive(
                GUIControllerMainMenu
                    .instance
                    .PersistentElements
                    .GetComponentInChildren<GUIWdTopBar>( true )
                    .gameObject,
                true
            );

        //Launch On Claim to active camera Director
        if ( OnRouletteClaimed != null )
        {
            OnRouletteClaimed();
        }

        //Launch On trought buttons to Active them
        if ( OnActiveButtons != null )
        {
            OnActiveButtons();
        }

        Logger.Log( TAG, "Sending analitycs" );
        Singleton<ManagerAnalitycs>.instance.IncentivedVideoPlayed( Analitycs_INCENTIVE_VIDEO_TYPE.ROULETTE_X2, premioGanador.amount );
        // Reports twice the amount because GiveRewardCoroutine(true) calls Give twice.
        Singleton<ManagerAnalitycs>.instance.RouletteClaim( premioGanador.amount*2, Analitycs_ROULETTE_TYPE.VIDEO );

        Logger.Log( TAG, "Giving reward double" );
        StartCoroutine( GiveRewardCoroutine( true ) );
    }

    /// <summary>
    /// Spin-up sequence: smooth speed for 0.3 unscaled seconds, then high speed, and 2 seconds
    /// later OnTroughtRoulleteEnableStop tells listeners that stopping is allowed. lastSpeed
    /// follows each change.
    /// </summary>
    IEnumerator MoveControllerToStart()
    {
        //Launch On Update Speed to Sync with camera Director
        if ( OnUpdateSpeed != null )
        {
            OnUpdateSpeed( speedSmooth, false );
        }
        lastSpeed = speedSmooth;

        yield return StartCoroutine( CoroutineUtil.WaitForUnscaledSeconds( 0.3f ) );
        //Launch On Update Speed to Sync with camera Director
        if ( OnUpdateSpeed != null )
        {
            OnUpdateSpeed( speedHigh, false );
        }
        lastSpeed = speedHigh;

        yield return StartCoroutine( CoroutineUtil.WaitForUnscaledSeconds( 2f ) );
        if ( OnTroughtRoulleteEnableStop != null )
        {
            OnTroughtRoulleteEnableStop();
        }
    }

    IEnumerator MoveControllerToStop()
    {
        yield return StartCoroutine( CoroutineUtil.WaitForUnscaledSeconds( 0.02f ) );
        //Launch On Update Speed to Sync with camera Director
        if ( OnUpdateSpeed != null )
        {
            OnUpdateSpeed( speedSmooth, false );
        }
        lastSpeed = speedSmooth;
    }

    public void ParaRuleta()
    {
        Singleton<ManagerAudio>.instance.GetComponent<GUIAudioController>().effectsAudioController.PlayRouletteOut();
        StartCoroutine( MoveControllerToStop() );
        mustStop = true;
        itemToWin = POSITIONS;

        //Launch On Trought Buttons to Disable them
        if ( OnStopRoullete != null )
        {
            OnStopRoullete();
        }
    }
    #endregion

    #region Utilities
    /// <summary>
    /// Builds one weight per list entry. Duplicates added by createPrizes therefore leave a prize's
    /// total weight unchanged: a prize of weight 10 listed twice gives each copy 5, for a total of
    /// 10. The array goes to VelriTro.RandomByFrecuency, and its result is used as an index into
    /// premios.
    /// </summary>
    int GetPrize()
    {
        float[] arrayProbability = new float[ premios.Count ];
        for ( int i = 0; i < arrayProbability.Length; i++ )
        {
            // A prize listed more than once shares its weight among its copies.
            int copies = 0;
            foreach ( RoulettePrize p in premios )
            {
                if ( p == premios[ i ] )
                {
                    copies++;
                }
            }
            arrayProbability[ i ] = premios[ i ].weight / copies;
        }

        int index = VelriTro.RandomByFrecuency( arrayProbability );
        return index;
    }

    List<RoulettePrize> _premiosAux;
    /// <summary>
    /// Builds the list only once; later calls return the same cached list while it is non-empty.
    /// Each prize from rouletteDAO is added VelriTro.Range(1, 3) times, then the whole list is
    /// shuffled.
    /// </summary>
    List<RoulettePrize> createPrizes()
    {
        if ( _premiosAux == null || _premiosAux.Count == 0 )
        {
            List<RoulettePrize> betterPrizes = new List<RoulettePrize>();
            _premiosAux = new List<RoulettePrize>();

            betterPrizes.AddRange( Singleton<EconomyManager>.instance.rouletteDAO.GetPrizes() );

            // add each prize once or twice
            for ( int i = 0, c = betterPrizes.Count; i < c; i++ )
            {
                int steps = VelriTro.Range( 1, 3 );
                for ( int j = 0, s = steps; j < s; j++ )
                {
                    _premiosAux.Add( betterPrizes[ i ] );
                }
            }

            // Shuffles the list in place by swapping each entry with a random earlier or equal one.
            for ( int k = _premiosAux.Count - 1; k > 0; k-- )
            {
                // Unity's integer Random.Range excludes the upper bound, so r runs from 0 to k
                // inclusive.
                int r = Random.Range( 0, k + 1 );
                RoulettePrize tmp = _premiosAux[ k ];
                _premiosAux[ k ] = _premiosAux[ r ];
                _premiosAux[ r ] = tmp;
            }
        }

        return _premiosAux;
    }
    #endregion
}
