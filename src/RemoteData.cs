/*
 * Holds the remotely configured screenshot list, filled from a JSON string or set to defaults when
 * none is supplied.
 */
using System;
using UnityEngine;
using Wizcorp.Utils.Logger;

[Serializable]
public class RemoteData {
    public Screenshot[] screenshots;

    /// <summary>
    /// A null or empty input leaves the defaults: a one-slot array whose element is null. Any other
    /// input is parsed as JSON that overwrites the fields of this instance.
    /// </summary>
    public RemoteData(string remoteJSON) {
        
            if ( remoteJSON == String.Empty || remoteJSON == null ) {
                LoadDefaultValues();
            } else {
                JsonUtility.FromJsonOverwrite(remoteJSON, this);
            }
        
    }
    
    public RemoteData() {
        LoadDefaultValues();
    }

    private void LoadDefaultValues(){
        screenshots = new Screenshot[1];
    }

}

[Serializable]
public class Screenshot{
	public RemoteDataManager.GAME game;
	public int screenshotNumber;
	public bool postProcess;
}
