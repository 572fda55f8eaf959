/*
 * Downloads a JSON configuration object from an S3 bucket at start and parses it into remoteData.
 * Credentials come from a Cognito identity pool whose id is stored encrypted and decrypted with
 * PWD. The credentials and the S3 client are created lazily on first use and then reused.
 * remoteData stays null until the asynchronous download returns.
 */
using Amazon;
using System.IO;
using Amazon.S3;
using Amazon.S3.Model;
using UnityEngine;
using Amazon.Runtime;
using Amazon.CognitoIdentity;

public class RemoteDataManager : Singleton<RemoteDataManager> {

    [HideInInspector]
    public RemoteData remoteData;//Json completo de todos los datos del Remote Datas

	public AmazonS3Client client;
	public string S3BucketName;
	public bool develop = true;
	private string remoteJson;
    private AWSCredentials _credentials;
    private IAmazonS3 _s3Client;

    private const string JSON_PREFIX = "ECDS2_";
    private const string DEVELOP_SUFIX = "DEVELOP";
    private const string ANDROID_SUFIX = "ANDROID";

    public string PWD;
    [Header("Amazon data")]
    public string IdentityPoolId = "";
	public string  _IdentityPoolId {
		get { return Encryptation.Decrypt(IdentityPoolId, PWD); }
	}

    public string CognitoIdentityRegion = RegionEndpoint.EUWest1.SystemName;
    public string S3Region = RegionEndpoint.EUWest1.SystemName;
	private RegionEndpoint _CognitoIdentityRegion {
		get { return RegionEndpoint.GetBySystemName(CognitoIdentityRegion); }
    }
	private RegionEndpoint _S3Region {
		get { return RegionEndpoint.GetBySystemName(S3Region); }
    }
    /// <summary>
    /// The explicit values keep the numbers stable, as JsonUtility stores the enum field of
    /// Screenshot as an integer.
    /// </summary>
    public enum GAME
    {
        ECDS1 = 0,
        SF = 1,
        SUV = 2,
        MULTIPLAYER=3,
        NY=4,
    }

    /// <summary>
    /// Built once from the decrypted pool id and the Cognito region, which is resolved by system
    /// name each time it is read.
    /// </summary>
    private AWSCredentials Credentials {
        get {
			if(this._credentials == null)
	            this._credentials = new CognitoAWSCredentials(_IdentityPoolId, _CognitoIdentityRegion);
            return this._credentials;
        }
    }

    private IAmazonS3 Client {
        get {
            if (this._s3Client == null) {
                this._s3Client = new AmazonS3Client(Credentials, _S3Region);
            }
            return _s3Client;
        }
    }
    void Start(){
        // Attaches the SDK's Unity initializer before the first S3 request is made.
        UnityInitializer.AttachToGameObject(this.gameObject);
        ReadJSON();
    }

    string GetFileName() {
        string fileName = JSON_PREFIX + DEVELOP_SUFIX;
        if(!develop) {
            fileName = JSON_PREFIX + ANDROID_SUFIX;
        }
        return fileName;
    }

    void ReadJSON() {
        // Requests the key "ECDS2_" + "DEVELOP" + ".json", i.e. "ECDS2_DEVELOP.json". A null
        // response stream leaves data null, which RemoteData turns into defaults.
        Client.GetObjectAsync(S3BucketName, JSON_PREFIX + DEVELOP_SUFIX + ".json", (responseObj) => {
            string data = null;
            var response = responseObj.Response;
            if (response.ResponseStream != null) {
                using (StreamReader reader = new StreamReader (response.ResponseStream)) {
                    data = reader.ReadToEnd();
                }
            }
            remoteJson=data;
            InitializeData();
        });
    }

    private void InitializeData(){
       this.remoteData=new RemoteData(remoteJson);
    }
}
