using UnityEngine;
using System;

[Serializable]
public class BulleyeReward
{
    /// <summary>
    /// Cantidad que otorga esta recompensa
    /// </summary>
    public int amount;

    /// <summary>
    /// amount is what GiveReward passes to the selected car's trunk chronometer.
    /// </summary>
    public BulleyeReward(int amount)
    {
        this.amount = amount;
    }

    /// <summary>
    /// Otorga la recompensa al coche seleccionado.
    /// </summary>
    public void GiveReward()
    {
        //Sumamos chronometer
        Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.PickItem(amount);
    }
}
