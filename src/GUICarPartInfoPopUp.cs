/*
 * Holds the widget references for a car part info pop-up and switches which of its message widgets
 * are visible. Close only hides the pop-up object, so the same instance can be shown again later.
 */
using UnityEngine;

public class GUICarPartInfoPopUp : MonoBehaviour 
{
    private const string INFO_UPGRADE_AVAILABLE = "Puedes mejorar esta pieza o sustituirla por una mejor";
    private const string INSUFICCIENT_RANK_CAR = "Para mejorar o sustituir esta pieza, necesitas mejorar el rango del coche completando retos";
    private const string MAX_RANK_CAR_AND_PIECE = "Rango máximo adquirido";
    /// <summary>
    /// INSTALATION_INFO is a format string: {0} takes a tier and {1} takes a rank.
    /// </summary>
    private const string INSTALATION_INFO = "Instalable en coches de Tier {0} a partir de Rango {1}";

    [Header("GUI References")]
    public UILabel lbSell;

    public UILabel lbCarPartName;
    public UILabel lbUpdatePrize;
    public UILabel lbReplacePrize;
    public UILabel lbNeedRank;

    [Header("PartBox")]
    public UISprite spCarPartIcon;
    public UISprite spCarPartShadow;
    public UILabel icDots;
    public UISprite spBackgroundFrame;

    [Header("Part Info")]
    public UILabel lbTierInfo;
    public UISprite spTierShadow;
    public UILabel icTier;

    public UILabel lbRankInfo;
    public UISprite spRankShadow;
    public UILabel icRankcIcon;
    public UILabel[] rankStars;

    [Header("Widgets diferentes casos")]
    public UIWidget wdUpgradeOrReplace;
    public UIWidget wdNeedRank;
    public UIWidget wdMaxRank;

    [Header("Buttons references")]
    public UIWidget wdSellButton;

    public void UpdateGUI(bool sellButton)
    {

    }

    /// <summary>
    /// With sellButton true, only the sell button shows and the upgrade/replace, need-rank and
    /// max-rank widgets are all hidden. With it false, the sell button hides and those three status
    /// widgets are all shown together.
    /// </summary>
    private void UpdateInfoMessage(bool sellButton)
    {
        NGUITools.SetActive(wdSellButton.gameObject, sellButton);
        NGUITools.SetActive(wdUpgradeOrReplace.gameObject, !sellButton);
        NGUITools.SetActive(wdNeedRank.gameObject, !sellButton);
        NGUITools.SetActive(wdMaxRank.gameObject, !sellButton);

        if(!sellButton)
        {
         
        }
    }

    public void Close()
    {
        // Deactivates rather than destroys the object, so its inspector references stay valid for
        // the next time it is opened.
        this.gameObject.SetActive(false);
    }
}
