/*
 * Shows local and cloud saved progress side by side so the player can pick one to keep. Init fills
 * both boards from two PlayerPrefStore values and hides the selection markers and the accept
 * button. ChooseLocal or ChooseCloud marks one board, sets isCloud and reveals accept. Accept
 * hands the chosen store and the flag to ManagerPlayerPrefs.ShowOverriteDatas and destroys the
 * window. While the window is enabled the back button is absorbed, and pausing the app clears the
 * cloud prefs and destroys the window.
 */
using UnityEngine;
using System;

/// <summary>
/// One set of labels per data source; it is serializable so both boards can be wired in the
/// inspector.
/// </summary>
[Serializable]
public class CloudBoard
{
    public UILabel lblDate;
    public UILabel lblHour;
    public UILabel lblHard;
    public UILabel lblTimePlayed;
    public UILabel lblDeviceName;
    public UISprite spSelected;
}

public class GUIWdCloudConflict : MonoBehaviour
{
    [Header("Current Datas")]
    public CloudBoard currentData;

    [Header("Cloud Datas")]
    public CloudBoard cloudData;

    [Header("Boton Aceptar Cambios")]
    public UIWidget btnAccept;


    /// <summary>
    /// True when the cloud board is the current choice; Accept reads it to pick the store and to
    /// tell ShowOverriteDatas which side won.
    /// </summary>
    private bool isCloud = false;

    private PlayerPrefStore currentDataPrefs;

    private PlayerPrefStore cloudDataPrefs;

    /// <summary>
    /// Registers a back action that does nothing but re-register itself, so back presses are
    /// consumed without closing the window.
    /// </summary>
    void OnEnable()
    {
        if (Singleton<BackButton>.instance != null)
        {
            Singleton<BackButton>.instance.AddAction(BlockBackButton);
        }
    }

    void OnDisable()
    {
        if (Singleton<BackButton>.instance != null)
        {
            Singleton<BackButton>.instance.RemoveAction(BlockBackButton);
        }
    }

    /// <summary>
    /// Each back press uses up this action, so re-adding it keeps the window from ever being
    /// dismissed by back.
    /// </summary>
    private void BlockBackButton()
    {
        //se coloca de nuevo en la pila
        Singleton<BackButton>.instance.AddAction(BlockBackButton);
    }

    /// <summary>
    /// Both stores are kept for Accept; nothing can be accepted until one of the Choose methods
    /// runs, because the accept button starts hidden.
    /// </summary>
    public void Init(PlayerPrefStore currentDataPrefs, PlayerPrefStore cloudDataPrefs)
    {
        this.currentDataPrefs = currentDataPrefs;
        this.cloudDataPrefs = cloudDataPrefs;

        FillPlayerPrefStore(currentDataPrefs, currentData);
        FillPlayerPrefStore(cloudDataPrefs, cloudData);

        NGUITools.SetActive(currentData.spSelected.gameObject, false);
        NGUITools.SetActive(cloudData.spSelected.gameObject, false);
        NGUITools.SetActive(btnAccept.gameObject, false);
    }

    /// <summary>
    /// On pause the pending cloud prefs are dropped and the window is removed, so the conflict is
    /// not resolved with data from before the pause.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Logger.Log("GUIWdCloudConflict", "Removing data prefs");
            Singleton<ManagerPlayerPrefs>.instance.ClearCloudPrefs();
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// on button click
    /// </summary>
    public void ChooseLocal()
    {
        Logger.Log("GUIWdCloudConflict", "ChooseLocal ");
        NGUITools.SetActive(currentData.spSelected.gameObject, true);
        NGUITools.SetActive(cloudData.spSelected.gameObject, false);
        NGUITools.SetActive(btnAccept.gameObject, true);
        isCloud = false;
    }

    public void ChooseCloud()
    {
        Logger.Log("GUIWdCloudConflict", "ChooseCloud ");
        NGUITools.SetActive(cloudData.spSelected.gameObject, true);
        NGUITools.SetActive(currentData.spSelected.gameObject, false);
        NGUITools.SetActive(btnAccept.gameObject, true);
        isCloud = true;
    }

    public void Accept()
    {
        Logger.Log("GUIWdCloudConflict", "Accept ");
        if (isCloud)
        {
            Logger.Log("GUIWdCloudConflict", "OnCloudReadData playerGlobalPlayTime: " + cloudDataPrefs.playerGlobalPlayTime);
        }

        // Passes the store that matches the current choice; with no choice made the accept button
        // stays hidden, so the local default is not reachable through it.
        Singleton<ManagerPlayerPrefs>.instance.ShowOverriteDatas((isCloud) ? cloudDataPrefs : currentDataPrefs, isCloud);
        UnityEngine.Object.Destroy(this.gameObject);
    }


    /// <summary>
    /// Writes one store's save time, hard currency, play time and device name into one board.
    /// </summary>
    public void FillPlayerPrefStore(PlayerPrefStore dataPrefs, CloudBoard cloudBoard)
    {
        try
        {
            // lastTimeSaved is stored as a DateTime binary value; an invalid value makes
            // FromBinary throw, and the catch then shows placeholder text. The fields are not
            // zero-padded, so 9:05 shows as 9:5 H.
            DateTime dateTime = DateTime.FromBinary(dataPrefs.lastTimeSaved);
            cloudBoard.lblDate.text = dateTime.Day + "/" + dateTime.Month + "/" + dateTime.Year;
            cloudBoard.lblHour.text = dateTime.Hour + ":" + dateTime.Minute + " H";
        }
        catch (Exception)
        {
            cloudBoard.lblDate.text = "unknow_";
            cloudBoard.lblHour.text = "unknow_";
        }
        cloudBoard.lblHard.text = dataPrefs.hardCurrency + "";
        cloudBoard.lblTimePlayed.text = Converter.SecondsToHhMmSs(dataPrefs.playerGlobalPlayTime, false);
        cloudBoard.lblDeviceName.text = dataPrefs.deviceName;
    }

}
