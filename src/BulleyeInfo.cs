/*
 * Stores one bulleye's identity (id, tier and cluster) and its stored state: reward type,
 * collected flag and active flag. The state is saved as JSON in ManagerPlayerPrefs under a key
 * built from id and cluster. ReloadReward draws a new reward from the tier's percentages and saves
 * it at once. Load restores only the three state fields.
 */
using UnityEngine;

[System.Serializable]
public class BulleyeInfo  {

    //******************************VARIABLES*********************////
    public int id;
    public BulleyesRewardType type;
    public int tier;
    public int cluster;
    public bool collected;
    public bool isBulleyeActive;

    //******************************CONSTRUCTORS*********************////
    private BulleyeInfo() { 
    }

    public BulleyeInfo(int id, int tier, int cluster) {
        this.id = id;
        this.tier = tier;
        this.cluster = cluster;
    }

    public BulleyeInfo(BulleyeInfo info){
        this.id = info.id;
        this.cluster= info.cluster;
        this.tier = info.tier;
        this.type = BulleyesRewardType.NONE;
        // Load replaces type and the two flags with the stored values, or with the defaults when
        // nothing is stored.
        Load();
    }
    //**************************PROPERTIES**********************////
    private string KEY_PLAYER_PREFS{
        get { return Application.bundleIdentifier + "_BulleyeInfo__" + id + "."+cluster; }
    }

    //**************************METHODS**********************////
    public void ReloadReward(){
        int[] percentages = Singleton<EconomyManager>.instance.bulleyesDAO.GetPercentageByTier(tier);

        // The drawn value is shifted by one in the cast below, so a draw of 0 becomes enum value
        // 1.
        int reward = VelriTro.RandomByFrecuency(percentages);
        type =  (BulleyesRewardType)(reward + 1);//Sumamos 1 por que antes del GOLD,SILVER,BRONZE vendria el NONE

        isBulleyeActive = true;
        collected = false;
        Save();
    }   

    public void Load() {
        string jsonInfo = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_PLAYER_PREFS, string.Empty);

        // Both an empty string and "{ }" count as nothing stored, so the defaults are used.
        if (jsonInfo != string.Empty && jsonInfo != "{ }"){
            try{
                // The JSON is parsed into a temporary instance so that this object's id, tier and
                // cluster are kept. Only InvalidCastException is caught here; any other exception
                // leaves this method.
                BulleyeInfo info = new BulleyeInfo();
                JsonUtility.FromJsonOverwrite(jsonInfo, info);
                this.type = info.type;
                this.collected = info.collected;
                this.isBulleyeActive = info.isBulleyeActive;
            }catch(System.InvalidCastException e){
                Logger.LogWarning("BulleyeInfo", "Elemento mal parseado en Load: " +e.Message);
                this.LoadDefault();
            }
        }else{
            this.LoadDefault();
        }
    }

    void LoadDefault() {
        type = BulleyesRewardType.NONE;
        collected = false;
        isBulleyeActive = false;
    }

    public void Save(){
        Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_PLAYER_PREFS, JsonUtility.ToJson(this));
    }

    /// <summary>
    /// Only id is compared, so two entries with the same id in different clusters count as equal.
    /// </summary>
    public bool Equals(BulleyeInfo info) {
        return this.id == info.id;
    }
}
