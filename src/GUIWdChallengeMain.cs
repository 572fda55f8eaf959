/*
 * One challenge row shows the challenge's name, icon and three prizes. When selected, it
 * highlights itself and fills the shared detail panel. The list panel calls UpdateElementInfo with
 * a 1-based index, and the row with index 1 selects itself straight away.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIWdChallengeMain : MonoBehaviour {

    public GUIPnChallengeMain guiPnChallengeMain;

    public UILabel lbChallengeName;
    public UILabel icChallenge;

    public UISprite spBackground;

    private int index;

    private List<RoulettePrize> prizes;

    public GUIWdChallengePanelItem prize1;
    public GUIWdChallengePanelItem prize2;
    public GUIWdChallengePanelItem prize3;

    private ChallengeInfo chInfo;
    private int carId;

    public void UpdateElementInfo(int index, ChallengeInfo chInfo, int carId, GUIPnChallengeMain guiPnChallengeMain)
    {

        // A null challenge logs an error and leaves the row showing its previous data.
        if(chInfo==null)
        {
            Debug.LogError("Un challange Info de las 5 pruebas es nulo");
            return;
        }

        this.index = index;
        this.chInfo = chInfo;
        this.carId = carId;
        lbChallengeName.text = Localization.Get(chInfo.challengeLocalizationKey);
        icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(chInfo.challengeType);

        // The roulette slots must give at least three prizes; prize1 to prize3 take the first
        // three in order.
        prizes= chInfo.slotsThimblerig.GetRoulettePrizeList();

        prize1.UpdatePrizes(prizes[0]);
        prize2.UpdatePrizes(prizes[1]);
        prize3.UpdatePrizes(prizes[2]);
        if(index==1)
        {
            ChallengeSelected(true);
        }
    }

    public void ChallengeSelected(bool first=false)
    {
       // Every row in the parent panel is reset first, including this one, so only the row being
       // selected ends up highlighted.
       foreach(GUIWdChallengeMain so in guiPnChallengeMain.challengesArray)
        {
            so.ChallengeUnselected();
        }

        this.lbChallengeName.color = this.icChallenge.color = Singleton<GUIUtils>.instance.MisionVerdeMuyBorde;
        this.spBackground.color = Singleton<GUIUtils>.instance.PhotoNotCollected;
        this.prize1.ItemSelected(true);
        this.prize2.ItemSelected(true);
        this.prize3.ItemSelected(true);
        // The detail panel receives this row's car, challenge and full prize list.
        guiPnChallengeMain.guiWdChallengePanelInfo.UpdateInfo(carId, chInfo, prizes);
        
    }

    public void ChallengeUnselected()
    {
        this.lbChallengeName.color = this.icChallenge.color = Singleton<GUIUtils>.instance.Blanco;

        // Odd indices (1, 3, 5) get black and even ones get dark grey, so rows alternate. Index 0
        // keeps its current background.
        if(index==0)
        {
        }
        else if(index%2==1)
        {
            this.spBackground.color = Singleton<GUIUtils>.instance.Negro;
        }
        else
        {
            this.spBackground.color = Singleton<GUIUtils>.instance.GrisOscuro;
        }
        this.prize1.ItemSelected(false);
        this.prize2.ItemSelected(false);
        this.prize3.ItemSelected(false);   
        
    }

}
