/*
 * Keeps a game clock that advances in real seconds once internet time is known, and feeds elapsed
 * seconds to registered ITimeable objects. When InternetTimeUtility reports a time,
 * OnInternetUtilityReady computes the gap since the last stored clock value and raises OnNewDay if
 * the calendar date moved forward. It then passes that gap to the timeables in one call and starts
 * UpdateTime, which adds one second per tick and persists the clock through ManagerPlayerPrefs. On
 * resume from pause, short pauses are applied directly while long ones restart the internet query.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Net.Sockets;
using BalanceHIM;
using System.Collections.Generic;
using DRATAVIO;

/// <summary>
/// Guarantees that Awake's GetComponent finds an InternetTimeUtility.
/// </summary>
[RequireComponent(typeof(InternetTimeUtility))]
public class ManagerTime : Singleton<ManagerTime>
{
    public delegate void NewDay();
    public static event NewDay OnNewDay;

    public delegate void InternetAvaliableCallBack();
    public static event InternetAvaliableCallBack OnInternetAvaliableCallBack;

    /// <summary>
    /// Day of month last seen; -1 from OnEnable until internet time arrives.
    /// </summary>
    public int today { get; set; }

    public bool debugOnNewDayLaunched = false;

    string TAG = "ManagerTime";

    public bool debug;

    public GameObject pnNoInternetGameObject;

    public InternetTimeUtility internetTimeUtiliy;

    public DateTime currentDateTime;
    public DateTime lastDateTime;

    DateTime dateTimeAux;

    /// <summary>
    /// Serialized so the values show in the Inspector; elapsedTime is reset to zero after each
    /// internet sync.
    /// </summary>
    [SerializeField]
    long tickLastDateTime;
    [SerializeField]
    double elapsedTime;

    public bool isInternetAvailable = false; 
   
    public List<GameObject> timeablesObjects;
    /// <summary>
    /// Rebuilt in OnEnable from timeablesObjects, keeping only active objects that have an
    /// ITimeable component; others join through AddToTimeableList.
    /// </summary>
    List<ITimeable> timeables;

    Coroutine timeCoroutine;

    /// <summary>
    /// Tick length in seconds for UpdateTime.
    /// </summary>
    float timeToIncrease = 1.0f;

    void Awake()
    {
        internetTimeUtiliy = GetComponent<InternetTimeUtility>();
    }

    void OnEnable()
    {
        InternetTimeUtility.OnInternetTimeIsReady += OnInternetUtilityReady;
        isInternetAvailable = false;
        timeCoroutine = null;
        // Restores lastDateTime so the gap computed on the next internet report measures time
        // since the last save.
        Load();
        today = -1;
        timeables = new List<ITimeable>();
        foreach (GameObject go in timeablesObjects)
        {
            if (go != null && go.activeSelf && go.GetComponent<ITimeable>() != null)
            {
                timeables.Add(go.GetComponent<ITimeable>());
            }
        }
    }

    void OnDisable()
    {
        InternetTimeUtility.OnInternetTimeIsReady -= OnInternetUtilityReady;
        StopCoroutine(UpdateTime());
    }

    string PLAYER_PREFS_KEY
    {
        get
        {
            return (Application.bundleIdentifier + "_ManagerTime");
        }
    }

    public void LauncNewDay()
    {
        if (OnNewDay != null)
        {
            OnNewDay();
        }
    }

    private void Save()
    {
        // Written with the current culture's default DateTime format, which Load parses back with
        // DateTime.Parse; fractions of a second are dropped.
        ManagerPlayerPrefs.instance.SetString(PLAYER_PREFS_KEY, lastDateTime.ToString());
    }

    private void Load()
    {
        // A missing key parses to DateTime.MinValue, which later marks the clock as never saved.
        TEMPlastDateTime = lastDateTime =
            DateTime.Parse(ManagerPlayerPrefs.instance.GetString(PLAYER_PREFS_KEY, DateTime.MinValue.ToString()));

        Logger.Log(TAG, "Hora recuperada de player prefs: " + lastDateTime, Logger.CHANNELS.TIME);
    }

    public void AddToTimeableList(ITimeable tm)
    {
        timeables.Add(tm);
    }

    public void RemoveFromTimeableList(ITimeable tm)
    {
        timeables.Remove(tm);
    }

    bool show = false;

    IEnumerator UpdateTime()
    {
        // Stops ticking at the next wake-up once isInternetAvailable becomes false.
        while (isInternetAvailable)
        {
            yield return CoroutineUtil.WaitForUnscaledSeconds(timeToIncrease);
            IncreaseTimes(timeToIncrease);
        }
    }

    void IncreaseTimes(float timeToAdd)
    {
        // CheckDateToday runs on the new value before timeables get this tick's seconds, so
        // OnNewDay listeners fire first.
        dateTimeAux = lastDateTime.AddSeconds(timeToAdd);
        CheckDateToday(dateTimeAux);
        elapsedTime += timeToAdd;
        lastDateTime = dateTimeAux;
        tickLastDateTime = lastDateTime.Ticks;

        UpdateTimeableObject(timeToAdd);

        // Saving every tick means at most about one tick of progress is lost on exit.
        Save();
    }

    void UpdateTimeableObject(double timeAmount)
    {
        foreach (ITimeable tm in timeables)
        {
            if (tm != null)
            {
                tm.AddTime(timeAmount);
            }
        }
    }

    void CheckDateToday(DateTime dateTime)
    {
        // The clock only moves forward, so another day of month (31 to 1 too) is a new day.
        if (dateTime.Day != today)
        {
            Logger.Log(TAG, "**************** Nuevo dia ****************", Logger.CHANNELS.TIME);
            today = dateTime.Day;
            if (OnNewDay != null)
            {
                OnNewDay();
            }
        }
    }

    void OnInternetUtilityReady(DateTime timeFromInternet)
    {
        // Only the first report per sync starts the clock; ResquestInternetTime clears
        // timeCoroutine to allow the next one.
        if (timeCoroutine != null)
        {
            return;
        }

        if (debug)
        {
            if (!debugOnNewDayLaunched)
            {
                DateTime actualUTC = DateTime.UtcNow;
                // Debug mode ignores the internet time on its first report and starts at today's
                // UTC midnight minus 120 s, so after 120 ticks the day changes and CheckDateToday
                // raises OnNewDay.
                currentDateTime = new DateTime(actualUTC.Year, actualUTC.Month, actualUTC.Day, 00, 00, 00);
                currentDateTime = currentDateTime.AddSeconds(-120);
                Logger.Log(TAG, "Fecha de debug: " + currentDateTime, Logger.CHANNELS.TIME);
                debugOnNewDayLaunched = true;
            }

        }
        else
        {
            currentDateTime = timeFromInternet;
            Logger.Log(TAG, "Fecha de currentDateTime: " + currentDateTime, Logger.CHANNELS.TIME);
        }
        today = currentDateTime.Day;

        Logger.Log(TAG, "CurrentDateTime: " + currentDateTime + " lastDateTime: " + lastDateTime + ", today: " + today, Logger.CHANNELS.TIME);

        if (lastDateTime != DateTime.MinValue)
        {
            // Example: stored 10:00:00 and internet 10:05:30 give 330 seconds; with no saved
            // clock, elapsedTime is not recomputed here.
            elapsedTime = currentDateTime.Subtract(lastDateTime).TotalSeconds;
        }

        TEMP_timeInLastTime = elapsedTime;

        Logger.Log(TAG, "Han pasado " + elapsedTime + " segundos desde la ultima vez", Logger.CHANNELS.TIME);

        // A start on a later day than the stored date is a new day, raised before time away is applied.
        if (lastDateTime != DateTime.MinValue && currentDateTime.Date > lastDateTime.Date)
        {
            LauncNewDay();
        }
        UpdateTimeableObject(elapsedTime);
        elapsedTime = 0;
        // From here the clock continues from the internet value rather than the stored one.
        lastDateTime = currentDateTime;

        Logger.Log(TAG, "lastDateTime " + lastDateTime.ToString() + "", Logger.CHANNELS.TIME);

        TEMP_timeBeforeAddSeconds = lastDateTime;
        isInternetAvailable = true;
        timeCoroutine = StartCoroutine(UpdateTime());

        // El tiempo esta disponible, notificamos a los listeners
        if (OnInternetAvaliableCallBack != null)
        {
            OnInternetAvaliableCallBack();
        }
    }

    float lastTime = -1;

    float timeMaxPauseToReloadInternet = 90.0f;

    public float TEMP_timeInPause;

    public double TEMP_timeInLastTime;

    public DateTime TEMP_timeBeforeAddSeconds;

    public DateTime TEMPlastDateTime;

    void ApplyElapsedTime()
    {
        // lastTime is positive only between a pause and the matching resume.
        if (lastTime <= 0)
        {
            return;
        }

        if (!internetTimeUtiliy.HasTimeFromInternet())
        {
            Logger.LogError(TAG, "Aun no se ha inicializado el tiempo de internet");
            return;
        }

        float timeInPause = Time.realtimeSinceStartup - lastTime;

        TEMP_timeInPause = timeInPause;

        Logger.Log(TAG, "Han pasado " + timeInPause + " segundos desde la ultima vez, [" +
        Time.realtimeSinceStartup + ", " + lastTime + "]", Logger.CHANNELS.TIME);

        // Example: a 30 s pause advances the clock by 29 s; pauses of 1 s or less add nothing, and
        // 90 s or more trigger a fresh internet query.
        if (timeInPause > 1f && timeInPause < timeMaxPauseToReloadInternet)
        {
            IncreaseTimes(timeInPause - 1f);
        }
        else
        {
            if (timeInPause >= timeMaxPauseToReloadInternet)
            {
                Logger.Log(TAG, "Han pasado demasiado tiempo, volvemos a pedir la hora de internet para calcular de forma correcta el tiempo pasado", Logger.CHANNELS.TIME);
                ResquestInternetTime();
            }
        }
    }

    void OnApplicationPause(bool pause)
    {
        if (pause == false)
        {
            ApplyElapsedTime();
            lastTime = -1;
        }
        else
        {
            lastTime = Time.realtimeSinceStartup;
            // Flushes saved values to disk, since the app may be ended while paused.
            PlayerPrefs.Save();
        }
    }

    private void ResquestInternetTime()
    {
        // Clearing timeCoroutine lets the next OnInternetUtilityReady restart the clock, and Load
        // rolls lastDateTime back to the last saved value.
        StopCoroutine(timeCoroutine);
        isInternetAvailable = false;
        timeCoroutine = null;
        Load();
        internetTimeUtiliy.Reload();
    }

    public void CheckInternetPopup()
    {
        // show keeps the popup from being added more than once per component lifetime.
        if (!isInternetAvailable && !show)
        {
            NGUITools.AddChild(UIRootController.currentUIRoot, pnNoInternetGameObject);
            show = true;
        }
    }
}
