/*
 * Stores the save as iCloud key-value data under "keyPlayerPrefs". Start initialises
 * iCloudManager, LoadData requests the key, and the bytes arrive through
 * OnCloudDataReceivedAction, which decodes them as UTF-8 and passes the text to
 * CloudManager.CloudReadData. Writes raise CloudManager's saving flag, and any data that arrives
 * clears it.
 */
using UnityEngine;
using System.Text;

public class IOSCloud : SaveCloud {

    /// <summary>
    /// Subscribing in OnEnable and unsubscribing in OnDisable keeps the static events from calling
    /// into a disabled or destroyed component.
    /// </summary>
    void OnEnable() {
        iCloudManager.OnCloudInitAction += OnCloudInitAction;
        iCloudManager.OnCloudDataReceivedAction += OnCloudDataReceivedAction;
    }

    void OnDisable() {
        iCloudManager.OnCloudInitAction -= OnCloudInitAction;
        iCloudManager.OnCloudDataReceivedAction -= OnCloudDataReceivedAction;
    }

    void Start() {
        Logger.Log(TAG, "iCloudManager init");
        iCloudManager.Instance.init();
    }

    const string TAG = "IOSCloud";

    /// <summary>
    /// The init result is only logged, with a popup in debug builds; LoadData and WriteData do not
    /// check it.
    /// </summary>
    void OnCloudInitAction(ISN_Result result) {
        if (result.IsSucceeded) {
            Logger.Log(TAG, "OnCloudInitAction sucess");
            if (Debug.isDebugBuild)
                IOSNativePopUpManager.showMessage("iCloud", "Initialisation Success!");
        } else {
            Logger.Log(TAG, "OnCloudInitAction Code Error: " + result.Error);
            if (Debug.isDebugBuild) 
                IOSNativePopUpManager.showMessage("iCloud", "Initialisation Failed! Code " + result.Error);
        }
    }

    void OnCloudDataReceivedAction(iCloudData data) {
        CloudManager.instance.GameCloudSaved(false);
        // Empty data is forwarded as string.Empty, so CloudManager still gets a read result.
        if (data.IsEmpty) {
            Logger.Log(TAG, "OnCloudDataReceivedAction data is empty");
            CloudManager.instance.CloudReadData(string.Empty);
        } else {
            Logger.Log(TAG, "OnCloudDataReceivedAction data is full");
            var textToDecrypt = System.Text.Encoding.UTF8.GetString(data.bytesValue);
            CloudManager.instance.CloudReadData(textToDecrypt);
        }

    }
    public override void LoadData() {
        Logger.Log(TAG, "LoadData");
        iCloudManager.Instance.requestDataForKey("keyPlayerPrefs");
    }

    public override void WriteData(byte[] data, System.TimeSpan totalPlaytime) {
        CloudManager.instance.GameCloudSaved(true);
        Logger.Log(TAG, "WriteData");
        iCloudManager.Instance.setData("keyPlayerPrefs", data);
    }

}
