/*
 * Shows the balance of one currency in a label. It refreshes when enabled and whenever the billing
 * manager raises a currency grant for that same currency.
 */
using UnityEngine;

public class GUIComponentInventoryEntry : MonoBehaviour {

    public CurrencyType currencyType;
    [Header("GUI References")]
    public UILabel lbCurrencyAmount;

    void OnEnable()
    {
        ManagerBilling.OnGiveCurrency += OnGiveCurrency;
        UpdateEntry();
    }  

    void OnDisable()
    {       
        // Removing the handler from the static event on disable stops grants from updating a
        // disabled entry.
        ManagerBilling.OnGiveCurrency -= OnGiveCurrency;
    }
    public void UpdateEntry()
    {
        lbCurrencyAmount.text = Singleton<ManagerBilling>.instance.GetBalance(currencyType).ToString();
    }

    void OnGiveCurrency(CurrencyType currencyType)
    {
        if (currencyType == this.currencyType)
        {
            UpdateEntry();
        }
    }
}
