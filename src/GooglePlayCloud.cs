/*
 * Synchronises the game save with Google Play saved games, and every open uses the same file name.
 * Loading opens the file, reads its bytes into the inherited data buffer, decodes them as UTF-8
 * and hands the text to CloudManager.CloudReadData. Writing raises CloudManager's saving flag,
 * opens the file and commits the new bytes. If the cloud copy's timestamp lies after the current
 * UTC time, the file is deleted first and rewritten half a second later. After a commit the flag
 * is cleared, and a successful commit is followed by a read-back that refreshes data. Each step is
 * an asynchronous callback that starts the next.
 */
using System;
using UnityEngine;
using System.Text;
using System.Collections;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;


public class GooglePlayCloud : SaveCloud {

	/// <summary>
	/// UseOriginal settles conflicts by keeping the original copy, and ReadNetworkOnly makes each
	/// open go to the network rather than a cached copy; every open call in the class shares both
	/// settings.
	/// </summary>
	const ConflictResolutionStrategy conflictResolutionStrategy  = ConflictResolutionStrategy.UseOriginal;
	const DataSource 				 dataSource 				 = DataSource.ReadNetworkOnly;
	/// <summary>
	/// The name is derived per app, e.g. bundle identifier "app.id" gives "app.id_SavedGame_test2",
	/// and every open in this class uses it.
	/// </summary>
	String FILE_NAME {
        get{ return Application.bundleIdentifier + "_SavedGame_test2"; }
    }

    const string TAG = "GooglePlayCloud";

    /// <summary>
    /// These fields carry the write arguments from DeleteData to the OnDeleteGame callback, which
    /// has no parameter for them. A second write that reaches DeleteData before that callback runs
    /// overwrites them.
    /// </summary>
    private byte[] savedDataDelete;
    private TimeSpan totalPlaytimeDelete;

    /// <summary>
    /// Only starts the asynchronous chain; the result arrives later through OnGameOpened and
    /// OnGameDataRead, which pass it to CloudManager.CloudReadData.
    /// </summary>
    public override void LoadData() {
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;	
        Logger.Log(TAG, "LoadData - Donwloading data from cloud");

        OpenGame(FILE_NAME);
    }

	void OpenGame (string filename) {
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;	
		savedGameClient.OpenWithAutomaticConflictResolution (
            filename, 
            dataSource,
			conflictResolutionStrategy, 
            OnGameOpened);
	}

    /// <summary>
    /// On failure the chain stops after logging, so CloudManager gets no read result for this load.
    /// </summary>
    void OnGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game) {
        if (status == SavedGameRequestStatus.Success) {
            Logger.Log(TAG, "LoadData - Open Game Success");
            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;	
            savedGameClient.ReadBinaryData(game, OnGameDataRead);
        } else {          
            Logger.Log(TAG, "LoadData - Could'nt open the game: " + game);
        }
    }

    void OnGameDataRead(SavedGameRequestStatus status, byte[] data) {
        if (status == SavedGameRequestStatus.Success) {
            // The raw bytes are stored in the inherited buffer before decoding, so SaveCloud.data
            // holds the latest cloud payload while only the decoded text is forwarded.
            this.data = data;
            string textToDecrypt = System.Text.Encoding.UTF8.GetString(data);
            Logger.Log(TAG,"LoadData - Game read  Success " + textToDecrypt);
			// An empty payload is forwarded as string.Empty.
			CloudManager.instance.CloudReadData(
                string.IsNullOrEmpty(textToDecrypt) ? string.Empty : textToDecrypt);
        } else {
            Logger.Log(TAG, "LoadData - Couln't read game " + status);
		}
	}

	/// <summary>
	/// Raises the saving indicator first; it is cleared only in OnSavedGameWritten, once a commit
	/// completes, whatever its status.
	/// </summary>
	public override void WriteData(byte[] data, TimeSpan totalPlaytime) {
        CloudManager.instance.GameCloudSaved(true);
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.OpenWithAutomaticConflictResolution(
            FILE_NAME, 
            dataSource,
            conflictResolutionStrategy, 
            (SavedGameRequestStatus reqStatus, ISavedGameMetadata openedGame) => {
            if (reqStatus == SavedGameRequestStatus.Success) {
                // True only when the cloud file's last-modified time lies after the device's
                // current UTC time, e.g. a cloud stamp of 12:05 against a clock reading 12:00. In
                // that case the file is deleted and rewritten instead of committed directly.
                bool isLastGameDateUpgradeThanLocal = openedGame.LastModifiedTimestamp.CompareTo(DateTime.UtcNow) > 0;
                Logger.Log(TAG, "WriteData - Checking times -> LastModifiedTimestamp: " + openedGame.LastModifiedTimestamp +
                    " , Now: " + DateTime.UtcNow + ", isLastGameDateUpgradeThanLocal: " + isLastGameDateUpgradeThanLocal);

                if (isLastGameDateUpgradeThanLocal) {
                    Logger.Log(TAG, "DeleteData - Open game successfully but date in cloud is upgrade than local ");
                    DeleteData(openedGame, data, totalPlaytime);
                } else {
                    Logger.Log(TAG, "WriteData - Open game successfully ");
                    SaveGame(openedGame, data, totalPlaytime);
                }
                    
            } else {
                Logger.Log(TAG, "WriteData - Couldn't Save game reqStatus: " + reqStatus + ", metadata: " + openedGame);
            }   
        });
    }

	/// <summary>
	/// Builds a metadata update that changes only the description, stamped with local time, then
	/// commits the bytes; the result goes to OnSavedGameWritten.
	/// </summary>
	void SaveGame (ISavedGameMetadata game, byte[] savedData, TimeSpan totalPlaytime) {
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
		builder = builder.WithUpdatedDescription("Saved game at " + DateTime.Now);
 
		SavedGameMetadataUpdate updatedMetadata = builder.Build();
		Logger.Log(TAG, "WriteData - Saving game starting commit " );
		savedGameClient.CommitUpdate (game, updatedMetadata, savedData, OnSavedGameWritten);
	}

	/// <summary>
	/// Clears the saving indicator before checking the status, so it also goes off on failure; only
	/// a successful commit triggers the read-back.
	/// </summary>
	public void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game) {
		CloudManager.instance.GameCloudSaved(false);
        if (status == SavedGameRequestStatus.Success) {
            Logger.Log(TAG, "WriteData - Game saved");
            LoadDataAfterSave();
        } else {
			Logger.Log(TAG, "WriteData - Couldn't save game " + status);
        }
	}
		
	/// <summary>
	/// Downloads the file that was just written; the result only refreshes SaveCloud.data and is
	/// logged, and it is not forwarded to CloudManager.
	/// </summary>
	public void LoadDataAfterSave() {
		
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        Logger.Log(TAG, "WriteData - Downloading data after save ");
        OpenAfterSave(FILE_NAME);
    }

    void OnDataReadAfterSave(SavedGameRequestStatus status, byte[] data) {
        if (status == SavedGameRequestStatus.Success) {
            this.data = data;
            string textToDecrypt = System.Text.Encoding.UTF8.GetString(data);
            Logger.Log(TAG, "WriteData - Game read  Success after save: " + textToDecrypt);
        } else {
            Logger.Log(TAG, "WriteData - Couln't read game after save " + status);
        }
    }

    void OpenAfterSave (string filename) {
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;	
        savedGameClient.OpenWithAutomaticConflictResolution (
            filename, 
            dataSource,
            conflictResolutionStrategy, 
            OnSavedGameOpenedAfterSave);
    }

    /// <summary>
    /// The read-back opens the file again rather than reusing the committed metadata, then reads
    /// its bytes into OnDataReadAfterSave.
    /// </summary>
    void OnSavedGameOpenedAfterSave(SavedGameRequestStatus status, ISavedGameMetadata game) {
        if (status == SavedGameRequestStatus.Success) {
            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;	
            Logger.Log(TAG, "WriteData - Open Game Success after save LastModifiedTimestamp: " + 
                game.LastModifiedTimestamp + " ,TotalTimePlayed: " + game.TotalTimePlayed); 
			savedGameClient.ReadBinaryData(game, OnDataReadAfterSave);
        } else {          
            Logger.Log(TAG, "WriteData - Couldn't open the game after save: " + game);
        }
    }

    /// <summary>
    /// Stores the arguments in fields and reopens the same file; OnDeleteGame then deletes it and
    /// schedules the rewrite.
    /// </summary>
    void DeleteData(ISavedGameMetadata game, byte[] savedData, TimeSpan totalPlaytime) {
        savedDataDelete = savedData;
        totalPlaytimeDelete = totalPlaytime;

        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;        
        savedGameClient.OpenWithAutomaticConflictResolution(
            FILE_NAME, 
            dataSource,
            conflictResolutionStrategy, 
            OnDeleteGame);
    }

    public void OnDeleteGame(SavedGameRequestStatus status, ISavedGameMetadata game) {
        if (status == SavedGameRequestStatus.Success) {
            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;	
            Logger.Log(TAG, "DeleteData - Delete Game Success after save LastModifiedTimestamp: " + 
                game.LastModifiedTimestamp + " ,TotalTimePlayed: " + game.TotalTimePlayed); 
            // Delete is issued without a completion callback, so the rewrite is scheduled by a
            // timed delay instead.
            savedGameClient.Delete(game);

            // The stored fields are passed as arguments now, so the coroutine keeps these values
            // even if a later write replaces the fields during the delay.
            StartCoroutine(SaveGameAfterDelete(game, savedDataDelete, totalPlaytimeDelete));
        } else {
            Logger.Log(TAG, "DeleteData - Couldn't open : " + game);
        }
    }

    /// <summary>
    /// Waits half a second after the delete, then opens the file afresh and commits through
    /// SaveGame with the newly opened metadata, as a normal write does.
    /// </summary>
    IEnumerator SaveGameAfterDelete(ISavedGameMetadata game, byte[] savedData, TimeSpan totalPlaytime) {
        yield return new WaitForSeconds(0.5f); //If not delete is not fast enought and save the same game
        
        Logger.Log(TAG, "WriteData  - After delete game successfully ");
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;       
        savedGameClient.OpenWithAutomaticConflictResolution(
            FILE_NAME, 
            dataSource,
            conflictResolutionStrategy, 
            (SavedGameRequestStatus reqStatus, ISavedGameMetadata openedGame) => {
            if (reqStatus == SavedGameRequestStatus.Success) {
                SaveGame(openedGame, savedData, totalPlaytime);
            } else {
                Logger.Log(TAG, "WriteData - SaveGameAfterDelete - Couldn't Save game reqStatus: " + reqStatus + ", metadata: " + openedGame);
            }
        });
    }
        
}
