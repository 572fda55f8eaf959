/*
 * Manages the bullseye targets read from the economy data: it loads their rewards and saved state,
 * shuffles which targets are active in each cluster, grants a reward and saves progress when one
 * is picked, and cycles through the active targets for callers. Load runs in Start and again on
 * every auto-load signal; on the first load, tracked by a player-prefs flag, it reshuffles all
 * clusters. The TEMP lists are rebuilt after each change and mirror the active targets by tier.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ManagerBulleye : Singleton<ManagerBulleye>
{
    /// <summary>
    /// After Load, slots 0, 1 and 2 hold the bronze, silver and gold rewards; GetRewardByType
    /// indexes them by enum value minus one.
    /// </summary>
    public BulleyeReward[] rewards = new BulleyeReward[3];

    public const float TRANSPARENCY_ON_FULL = 0.5f;
    [SerializeField]
    private Material[] badgesMaterials;

    [SerializeField]
    private List<BulleyeInfo> TEMPbulleyesActives = new List<BulleyeInfo>();
    [SerializeField]
    private List<BulleyeInfo> TEMPbulleyesTier3 = new List<BulleyeInfo>();
    [SerializeField]
    private List<BulleyeInfo> TEMPbulleyesTier2 = new List<BulleyeInfo>();
    [SerializeField]
    private List<BulleyeInfo> TEMPbulleyesTier1 = new List<BulleyeInfo>();

    public List<BulleyeInfo> bulleyesClusters = new List<BulleyeInfo>();
    /// <summary>
    /// Determina los cluster disponibles
    /// </summary>
    public List<int> zonesAvailables = new List<int>();

    public delegate void CollectionableInfoPicked(BulleyeInfo bulleyeInfo);

    public delegate void ReloadCollectionablesCallBack();

    public static event ManagerBulleye.CollectionableInfoPicked OnCollectionableInfoPicked;

    public static ManagerBulleye.ReloadCollectionablesCallBack OnReloadCollectionables;

    public bool isDebug = false;

    /// <summary>
    /// Para generar el proximo bulleye visible.
    /// </summary>
    private int currentActive = 0;

    private string KEY_PLAYER_PREFS
    {
        get
        {
            // The flag key combines the app's bundle identifier with a fixed suffix.
            return Application.bundleIdentifier + "_ManagerCollectionable";
        }
    }

    private void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += Load;
    }

    private void OnDisable()
    {
        AutoLoad.OnAutoLoadSignal -= Load;
    }

    void Start()
    {
        Load();
    }

    private void Load()
    {
        rewards[0] = new BulleyeReward(Singleton<EconomyManager>.instance.bulleyesDAO.GetRewardByType(BulleyesRewardType.BRONZE));
        rewards[1] = new BulleyeReward(Singleton<EconomyManager>.instance.bulleyesDAO.GetRewardByType(BulleyesRewardType.SILVER));
        rewards[2] = new BulleyeReward(Singleton<EconomyManager>.instance.bulleyesDAO.GetRewardByType(BulleyesRewardType.GOLD));

        bulleyesClusters = new List<BulleyeInfo>();
        bulleyesClusters.AddRange(Singleton<EconomyManager>.instance.bulleyesDAO.GetBullEyes());

        // Each cluster id is added once; zonesAvailables is not cleared here, so repeated loads
        // only add ids not yet seen.
        for (int i = 0, iCount = this.bulleyesClusters.Count; i < iCount; i++)
        {
            this.bulleyesClusters[i].Load();
            if (!zonesAvailables.Contains(bulleyesClusters[i].cluster))
            {
                zonesAvailables.Add(bulleyesClusters[i].cluster);
            }
        }

        //Reseteamos de manera inmediata sin IAP
        if (!Singleton<ManagerPlayerPrefs>.instance.GetBool(KEY_PLAYER_PREFS))
        {
            ReloadBulleye();
            Singleton<ManagerPlayerPrefs>.instance.SetBool(KEY_PLAYER_PREFS, true);
        }

        AuxLaodActiveBulleye();
    }

    public BulleyeInfo getCollectionableById(int id)
    {
        // Returns null when no target has that id, since Array.Find gives the default value for a
        // class.
        return Array.Find(this.bulleyesClusters.ToArray(), (BulleyeInfo x) => x.id == id);
    }

    public BulleyeInfo[] getCollectionablesByCluster(int bulleyesZone)
    {
        return Array.FindAll(this.bulleyesClusters.ToArray(), (BulleyeInfo x) => x.cluster == bulleyesZone);
    }

    public void PickedBulleye(BulleyeInfo info)
    {
        // State is saved before the stored instance is reloaded, so the reload reads the collected
        // flag just written; the event, reward, car save, list rebuild and analytics follow in
        // that order.
        info.collected = true;
        info.Save();

        getCollectionableById(info.id).Load();
        if (OnCollectionableInfoPicked != null)
        {
            OnCollectionableInfoPicked(info);
        }

        //Adquirimos la recompensa
        GetRewardByType(info.type).GiveReward();

        // GUARDAR PROGRESO COCHE ACTUAL
        CarInfo selectedCar = Singleton<ManagerCarLoader>.instance.selectedCarInfo;
        selectedCar.Save();

        AuxLaodActiveBulleye();

        Singleton<ManagerAnalitycs>.instance.BulleyePicked(info.id, selectedCar.ID, selectedCar.carProgress.level, info.type);
    }

    public BulleyeReward GetRewardByType(BulleyesRewardType type)
    {
        if (type != BulleyesRewardType.NONE)
        {
            // Enum values 1 to 3 map to slots 0 to 2; NONE logs an error and falls back to the
            // bronze slot.
            return rewards[((int)type) - 1];
        }

        Logger.LogError("Recompensa mal configurada en diana. RewardType == NONE. Le daremos por defecto Bronce");
        return rewards[0];
    }

    public void SetMaterialsTransparency(float transparency)
    {
        for (int i = 0; i < badgesMaterials.Length; i++)
        {
            badgesMaterials[i].SetFloat("_Transparency", transparency);
        }
    }

    public void ReloadBulleye()
    {
        // Every known cluster is reshuffled before listeners are notified, so handlers see the new
        // active set.
        for (int i = 0, iCount = zonesAvailables.Count; i < iCount; i++)
        {
            Reload(zonesAvailables[i]);
        }

        if (OnReloadCollectionables != null)
        {
            OnReloadCollectionables();
        }

        AuxLaodActiveBulleye();
    }

    public void Reload(int bulleyesZone)
    {
        BulleyeInfo[] cluster = getCollectionablesByCluster(bulleyesZone);
        if (cluster == null || cluster.Length == 0) return;

        // All targets in the cluster are first deactivated and marked uncollected, so targets
        // chosen in an earlier shuffle do not stay active.
        for (int i = 0, iCount = cluster.Length; i < iCount; i++)
        {
            cluster[i].isBulleyeActive = false;
            cluster[i].collected = false;
            cluster[i].Save();
        }

        var numberOfItemAvailableByCluster = Singleton<EconomyManager>.instance.bulleyesDAO.GetNumberOfItemAvailableByCluster(bulleyesZone);
        // Entry iTier of the count array belongs to tier iTier + 1: counts {2, 1} pick two tier-1
        // targets and one tier-2 target.
        for (int iTier = 0, tierCount = numberOfItemAvailableByCluster.Length; iTier < tierCount; iTier++)
        {
            var numberOfActiveItems = numberOfItemAvailableByCluster[iTier];
            var itemsByTier = new List<BulleyeInfo>();
            itemsByTier.AddRange(Array.FindAll(cluster, (BulleyeInfo x) => x.tier == iTier + 1));

            for (int i = 0; i < numberOfActiveItems; i++)
            {
                //Si se han extraido mas items de los que hay, rompemos el bucle.
                if (itemsByTier.Count <= 0) break;

                // Each pick is removed from the pool so no target is chosen twice, and the loop
                // stops early if a tier has fewer targets than the count asks for.
                var r = VelriTro.Range(0, itemsByTier.Count);
                var bullEye = itemsByTier[r];
                bullEye.ReloadReward();
                itemsByTier.RemoveAt(r);
            }
        }
    }

    private void AuxLaodActiveBulleye()
    {
        TEMPbulleyesActives.Clear();
        TEMPbulleyesTier1.Clear();
        TEMPbulleyesTier2.Clear();
        TEMPbulleyesTier3.Clear();

        // Active targets with a tier other than 1, 2 or 3 appear only in the overall active list.
        for (int i = 0, iCount = bulleyesClusters.Count; i < iCount; i++)
        {
            if (bulleyesClusters[i].isBulleyeActive)
            {
                TEMPbulleyesActives.Add(bulleyesClusters[i]);

                if (bulleyesClusters[i].tier == 1)
                {
                    TEMPbulleyesTier1.Add(bulleyesClusters[i]);
                }
                else if (bulleyesClusters[i].tier == 2)
                {
                    TEMPbulleyesTier2.Add(bulleyesClusters[i]);
                }
                else if (bulleyesClusters[i].tier == 3)
                {
                    TEMPbulleyesTier3.Add(bulleyesClusters[i]);
                }
            }
        }
    }

    public BulleyeInfo GetBulleyeActive()
    {
        // currentActive is a round-robin cursor holding the index after the last target returned.
        if (currentActive > bulleyesClusters.Count)
        {
            currentActive = 0;
        }

        for (int i = currentActive, iCount = bulleyesClusters.Count; i < iCount; i++)
        {
            if (bulleyesClusters[i].isBulleyeActive)
            {
                currentActive = i + 1;
                return bulleyesClusters[i];
            }
        }

        // Example: active targets at indices 2 and 5 of 8 are returned as 2, 5, 2 and so on. When
        // the scan from the cursor finds none, the cursor resets and the search repeats once from
        // 0; a scan from 0 that finds none returns null, so the recursion is at most one level
        // deep.
        if (currentActive == 0)
        {
            return null;
        }

        currentActive = 0;
        return GetBulleyeActive();
    }
}
