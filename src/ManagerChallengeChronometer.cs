/*
 * Keeps a rotating set of challenges, each paired with a car requirement, and saves it as JSON in
 * player prefs. Load reads the quotas and the interval from challengeDAO, builds the chronometer
 * and restores the saved set, or generates a new one. AddTime advances the chronometer; when it
 * reports that a charge completed, ReloadChallenge draws a fresh set. Each draw prefers challenges
 * from distinct clusters and fills slots in a fixed order: no car (-1), then a car from
 * GetCars(true), then a weighted car from GetCars(false). Each draw is saved and then announced
 * through OnChallengesAvailableReload.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ManagerChallengeChronometer : Singleton<ManagerChallengeChronometer>, ITimeable
{
    /// <summary>
    /// These are defaults for the three per-refresh quotas. Load replaces NONE with the DAO count
    /// for type 0, OWNER_CAR with type 1 and NOT_OWNER_CAR with type 2.
    /// </summary>
    private int CHALLENGE_NUMBER_NONE = 2;

    private int CHALLENGE_NUMBER_NOT_OWNER_CAR = 2;

    private int CHALLENGE_NUMBER_OWNER_CAR = 1;

    public float TIME_BETWEEN_CHARGE;

    /// <summary>
    /// Total challenges per refresh is the sum of the three quotas; for example 2 + 1 + 2 = 5.
    /// </summary>
    private int CHALLENGES_BETWEEN_CHARGE;

    /// <summary>
    /// Number of clusters reported by the DAO. ReloadChallenge forgets its used clusters at the
    /// pick whose index equals this number.
    /// </summary>
    private int CHALLENGES_ZONES_DEFINED;

    public _ManagerChallengeChronometer managerData = new _ManagerChallengeChronometer();

    public static ManagerChallengeChronometer.ChallengesAvailableReloadCallBack OnChallengesAvailableReload;

    public ChronometerItemsController chronoController;

    private string KEY_PLAYER_PREFS
    {
        get
        {
            // The chronometer's own key is this key plus "_chrono".
            return string.Concat(Application.bundleIdentifier, "_ManagerChallengeChronometer");
        }
    }

    public ManagerChallengeChronometer()
    {
    }

    public void AddTime(double timeAmount)
    {
        // A new set is drawn only when the chronometer's AddTime returns true, and the chronometer
        // is then reloaded as well.
        if (this.chronoController.AddTime(timeAmount))
        {
            this.ReloadChallenge();
            this.chronoController.Reload();
        }
    }

    /// <summary>
    /// Returns -1 when the id is not present in availablesChallenges.
    /// </summary>
    public int GetCarRequirement(string challengID)
    {
        if (this.managerData.availablesChallenges.ContainsKey(challengID))
        {
            return this.managerData.availablesChallenges[challengID];
        }
        return -1;
    }

    /// <summary>
    /// Runs from Start and again on each auto-load signal. Each run rebuilds chronoController with
    /// the current TIME_BETWEEN_CHARGE.
    /// </summary>
    private void Load()
    {
        this.TIME_BETWEEN_CHARGE = Singleton<EconomyManager>.instance.challengeDAO.GetTimeBetweenChargeChallenges();
        this.CHALLENGE_NUMBER_NONE = Singleton<EconomyManager>.instance.challengeDAO.GetNumberOfChallengesByType(0);
        this.CHALLENGE_NUMBER_OWNER_CAR = Singleton<EconomyManager>.instance.challengeDAO.GetNumberOfChallengesByType(1);
        this.CHALLENGE_NUMBER_NOT_OWNER_CAR = Singleton<EconomyManager>.instance.challengeDAO.GetNumberOfChallengesByType(2);
        this.CHALLENGES_ZONES_DEFINED = Singleton<EconomyManager>.instance.challengeDAO.GetClustersLength();
        this.CHALLENGES_BETWEEN_CHARGE = this.CHALLENGE_NUMBER_NONE + this.CHALLENGE_NUMBER_NOT_OWNER_CAR + this.CHALLENGE_NUMBER_OWNER_CAR;
        string str = Singleton<ManagerPlayerPrefs>.instance.GetString(this.KEY_PLAYER_PREFS, string.Empty);
        // The chronometer is created before the saved string is checked, so it exists even when
        // the data is regenerated.
        this.chronoController = new ChronometerItemsController(string.Concat(this.KEY_PLAYER_PREFS, "_chrono"), this.TIME_BETWEEN_CHARGE, 0f);
        this.chronoController.Load(false);
        // An empty store or an empty JSON object means nothing was saved, so a new set is
        // generated.
        if (str == string.Empty || str == "{ }")
        {
            this.LoadDefault();
            return;
        }
        try
        {
            // Parses into a fresh object and copies only challengeIds and carIds. A null or empty
            // id list is treated the same as no save.
            _ManagerChallengeChronometer _ManagerChallengeChronometer = new _ManagerChallengeChronometer();
            JsonUtility.FromJsonOverwrite(str, _ManagerChallengeChronometer);
            this.managerData.challengeIds = _ManagerChallengeChronometer.challengeIds;
            this.managerData.carIds = _ManagerChallengeChronometer.carIds;
            if (this.managerData.challengeIds == null || this.managerData.challengeIds.Length == 0)
            {
                this.LoadDefault();
            }
        }
        catch (InvalidCastException invalidCastException1)
        {
            Logger.LogWarning("ManagerChallengeChronometer", string.Concat("Elemento mal parseado en Load: ", invalidCastException1.Message));
            this.LoadDefault();
        }
    }

    private void LoadDefault()
    {
        this.ReloadChallenge();
    }

    private void OnDisable()
    {
        // Unsubscribing here mirrors OnEnable, so a re-enabled manager holds one subscription per
        // event.
        AutoLoad.OnAutoLoadSignal -= new AutoLoad.AutoLoadSignal(this.Load);
        ManagerPlayerPrefs.OnStopSave -= new ManagerPlayerPrefs.StopSaveCallBack(this.OnStopSave);
    }

    private void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += new AutoLoad.AutoLoadSignal(this.Load);
        ManagerPlayerPrefs.OnStopSave += new ManagerPlayerPrefs.StopSaveCallBack(this.OnStopSave);
    }

    private void OnStopSave(bool mustStopToSave)
    {
        this.chronoController.StopSave(mustStopToSave);
    }

    private void ReloadChallenge()
    {
        // AddChallenge later writes slots 0 to CHALLENGES_BETWEEN_CHARGE − 1 of challengeIds and
        // carIds, so those arrays must hold that many entries after Clear.
        this.managerData.Clear(this.CHALLENGES_BETWEEN_CHARGE);
        List<int> nums = new List<int>();
        // GetCars(true) supplies the OWNER_CAR slots. If it is null or empty, a one-element array
        // with ManagerCarInfo.firstCar is used instead.
        CarInfo[] cars = Singleton<ManagerCarInfo>.instance.GetCars(true);
        if (cars == null || cars.Length == 0)
        {
            cars = new CarInfo[] { Singleton<ManagerCarInfo>.instance.GetCarInfoById(ManagerCarInfo.firstCar, false) };
        }
        CarInfo[] carInfoArray = Singleton<ManagerCarInfo>.instance.GetCars(false);
        // Only challenges with a cluster above 0 are candidates.
        ChallengeInfo[] array = Array.FindAll<ChallengeInfo>(Singleton<ManagerChallenge>.instance.challenges.ToArray(), (ChallengeInfo x) => x.cluster > 0);
        List<ChallengeInfo> challengeInfos = new List<ChallengeInfo>();
        for (int i = 0; i < this.CHALLENGES_BETWEEN_CHARGE; i++)
        {
            // Each pick prefers a challenge not yet chosen from a cluster not yet used. If there
            // is none, it takes any unchosen challenge. If there is none at all, it logs an error
            // and adds nothing.
            ChallengeInfo[] challengeInfoArray = Array.FindAll<ChallengeInfo>(array, (ChallengeInfo x) => !nums.Contains(x.cluster) && !challengeInfos.Contains(x));
            if (challengeInfoArray.Length > 0)
            {
                ChallengeInfo challengeInfo = challengeInfoArray[VelriTro.Range(0, challengeInfoArray.Length)];
                challengeInfos.Add(challengeInfo);
                nums.Add(challengeInfo.cluster);
            }
            else
            {
                ChallengeInfo[] challengeInfoArray1 = Array.FindAll<ChallengeInfo>(array, (ChallengeInfo x) => !challengeInfos.Contains(x));
                if (challengeInfoArray1 == null || challengeInfoArray1.Length == 0)
                {
                    Logger.LogError("No se puede configurar bien los challenges a salir porque no hay challenge suficiente");
                }
                else
                {
                    ChallengeInfo challengeInfo1 = challengeInfoArray1[VelriTro.Range(0, challengeInfoArray1.Length)];
                    challengeInfos.Add(challengeInfo1);
                    nums.Add(challengeInfo1.cluster);
                }
            }
            // At the pick whose index equals the cluster count, used clusters are forgotten. With
            // 3 clusters and 5 picks, picks 0–2 take distinct clusters, pick 3 falls back to any
            // unchosen challenge and then clears the list, and pick 4 again prefers an unused
            // cluster.
            if (i == this.CHALLENGES_ZONES_DEFINED)
            {
                nums.Clear();
            }
        }
        // num is the next free slot. Chosen challenges are taken at random and removed, so the
        // order in which they were drawn does not decide which slot they fill.
        int num = 0;
        for (int j = 0; j < this.CHALLENGE_NUMBER_NONE; j++)
        {
            int num1 = VelriTro.Range(0, challengeInfos.Count);
            num = this.AddChallenge(challengeInfos[num1], -1, num);
            challengeInfos.RemoveAt(num1);
        }
        for (int k = 0; k < this.CHALLENGE_NUMBER_OWNER_CAR; k++)
        {
            int num2 = VelriTro.Range(0, challengeInfos.Count);
            num = this.AddChallenge(challengeInfos[num2], cars[VelriTro.Range(0, cars.Length)].ID, num);
            challengeInfos.RemoveAt(num2);
        }
        // Weights are computed for the same array that the RandomByFrecuency result later indexes:
        // carInfoArray when it has cars, otherwise cars.
        float[] carWeight = new float[0];
        if (carInfoArray != null && carInfoArray.Length > 0)
        {
            carWeight = Singleton<EconomyManager>.instance.challengeDAO.GetCarWeight(carInfoArray);
        }
        else
        {
            carWeight = Singleton<EconomyManager>.instance.challengeDAO.GetCarWeight(cars);
        }
        for (int l = 0; l < this.CHALLENGE_NUMBER_NOT_OWNER_CAR; l++)
        {
            int num3 = VelriTro.Range(0, challengeInfos.Count);
            if (carInfoArray != null && carInfoArray.Length > 0)
            {
                num = this.AddChallenge(challengeInfos[num3], carInfoArray[VelriTro.RandomByFrecuency(carWeight)].ID, num);
                challengeInfos.RemoveAt(num3);
            }
            else
            {
                num = this.AddChallenge(challengeInfos[num3], cars[VelriTro.RandomByFrecuency(carWeight)].ID, num);
                challengeInfos.RemoveAt(num3);
            }
        }
        // The new set is saved before listeners are notified.
        this.Save();
        if (ManagerChallengeChronometer.OnChallengesAvailableReload != null)
        {
            ManagerChallengeChronometer.OnChallengesAvailableReload();
        }
    }

    private void Save()
    {
        Singleton<ManagerPlayerPrefs>.instance.SetString(this.KEY_PLAYER_PREFS, JsonUtility.ToJson(this.managerData));
    }

    private void Start()
    {
        this.Load();
    }

    /// <summary>
    /// Resets the challenge and calls AssignSlotsThimblerig, then stores its playerPrefsKey and car
    /// id at slot count. It returns count + 1 so successive calls fill consecutive slots.
    /// </summary>
    private int AddChallenge(ChallengeInfo challenge, int carId, int count)
    {
        challenge.Reset();
        challenge.AssignSlotsThimblerig();
        this.managerData.challengeIds[count] = challenge.playerPrefsKey;
        this.managerData.carIds[count] = carId;
        count++;
        return count;
    }

    public delegate void ChallengesAvailableReloadCallBack();
}
