/*
 * Shows a car's level progress, its upgrade price and an optional blueprint price, and starts the
 * paid level increase. UpdateInfo is subscribed to the level-up event only while the panel is
 * enabled, so it re-runs on each level-up during that time.
 */
using UnityEngine;

public class GUIPnCarProgress : MonoBehaviour 
{	
    [Header("Widgets References")]
    public UIWidget wdMaxLevel;
    public UIWidget wdButtonPay;
    public UIWidget wdBluePrint;

    [Header("UI References")]
    public UILabel lbAmount;
	public UILabel lbPriceSC;
    public UILabel lbPriceSCBluePrint;

    [Header("ProgressBar")]
    public UISprite fillBar;

    private CarInfo currentCarInfo;
    
	void OnEnable()
	{
		CarProgressController.OnCarProgressLevelUp += UpdateInfo;
	}
	
	void OnDisable()
	{
		CarProgressController.OnCarProgressLevelUp -= UpdateInfo;		
	}

	public void UpdateInfo(CarInfo carInfo)
	{			
		currentCarInfo = carInfo;
		CarProgress carProgress = currentCarInfo.carProgress.progress;
		
		lbAmount.text = carProgress.level + "/" + currentCarInfo.carProgress.GetHighLevel();
		// The fill is level divided by highest level; for example, level 3 of 10 gives 0.3. The
		// float casts prevent integer division, which would give 0 until the maximum is reached.
		fillBar.fillAmount = ((float)carProgress.level / (float)currentCarInfo.carProgress.GetHighLevel());

        lbPriceSC.text = carProgress.prices[0].amount.ToString();

        if(currentCarInfo.carProgress.isHighLevel())
        {
            NGUITools.SetActive(wdButtonPay.gameObject, false);
            NGUITools.SetActive(wdMaxLevel.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(wdButtonPay.gameObject, true);
            NGUITools.SetActive(wdMaxLevel.gameObject, false); 

            // A second price on the next level adds a blueprint cost, whose amount is shown in the
            // blueprint widget; with one price that widget is hidden.
            if (currentCarInfo.carProgress.GetNextLevel().prices.Length > 1)
            {
                NGUITools.SetActive(wdBluePrint.gameObject, true);
                lbPriceSCBluePrint.text = currentCarInfo.carProgress.GetNextLevel().prices[1].amount.ToString();
            }
            else
            {
                NGUITools.SetActive(wdBluePrint.gameObject, false);
            }
        }
	}
	
	public void IncreaseCarLevel()
	{			
        // Passes IncreaseLevel as the purchase callback together with the next level's prices.
        // UpdateInfo must have run first so that currentCarInfo is set.
        Singleton<ManagerBilling>.instance.Buy(new DoPurchase(currentCarInfo.carProgress.IncreaseLevel), currentCarInfo.carProgress.GetNextLevel().prices);
	}
}
