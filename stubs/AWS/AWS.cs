// Stand-in for the AWS SDK for Unity (S3 with Cognito credentials): GetObjectAsync reads the object from the folder named by env GAME_S3_DIR.
using System;
using System.IO;
using System.Linq;
using Amazon.Runtime;
using Amazon.S3.Model;
using UnityEngine;

namespace Amazon
{
    public class RegionEndpoint
    {
        public static readonly RegionEndpoint EUWest1 = new RegionEndpoint("eu-west-1");
        public string SystemName { get; }
        RegionEndpoint(string systemName) { SystemName = systemName; }
        public static RegionEndpoint GetBySystemName(string systemName) => systemName == EUWest1.SystemName ? EUWest1 : new RegionEndpoint(systemName);
    }

    public static class UnityInitializer
    {
        /// <summary>
        /// Only logs; nothing is added to the object, unlike the SDK, which adds its own components
        /// to it.
        /// </summary>
        public static void AttachToGameObject(GameObject gameObject) => Debug.Log("AWS: UnityInitializer attached to " + gameObject.name);
    }
}

namespace Amazon.Runtime
{
    public abstract class AWSCredentials { }

    public class AmazonServiceResult<TRequest, TResponse>
    {
        public TRequest Request;
        public TResponse Response;
        public Exception Exception;
    }

    public delegate void AmazonServiceCallback<TRequest, TResponse>(AmazonServiceResult<TRequest, TResponse> responseObject);
}

namespace Amazon.CognitoIdentity
{
    // Takes any identity pool id.
    public class CognitoAWSCredentials : AWSCredentials
    {
        public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region) { }
    }
}

namespace Amazon.S3.Model
{
    public class GetObjectRequest
    {
        public string BucketName, Key;
    }

    public class GetObjectResponse
    {
        public string BucketName, Key;
        public Stream ResponseStream;
    }
}

namespace Amazon.S3
{
    public interface IAmazonS3
    {
        void GetObjectAsync(string bucketName, string key, AmazonServiceCallback<GetObjectRequest, GetObjectResponse> callback);
    }

    // Object <key> is the file GAME_S3_DIR/<key> or GAME_S3_DIR/<bucket>/<key>; a missing one gives a null ResponseStream. The callback runs at once.
    public class AmazonS3Client : IAmazonS3
    {
        /// <summary>
        /// Credentials and region are ignored, and no request leaves the machine.
        /// </summary>
        public AmazonS3Client(AWSCredentials credentials, RegionEndpoint region) { }

        public void GetObjectAsync(string bucketName, string key, AmazonServiceCallback<GetObjectRequest, GetObjectResponse> callback)
        {
            string dir = Environment.GetEnvironmentVariable("GAME_S3_DIR") ?? "";
            string path = new[] { Path.Combine(dir, key), Path.Combine(dir, bucketName ?? "", key) }.FirstOrDefault(p => dir != "" && File.Exists(p));
            Debug.Log("AWS S3: GetObject " + bucketName + "/" + key + " -> " + (path ?? "not found"));
            // Exception is never set, so a missing object arrives with a null stream where S3
            // would report an error.
            callback(new AmazonServiceResult<GetObjectRequest, GetObjectResponse>
            {
                Request = new GetObjectRequest { BucketName = bucketName, Key = key },
                Response = new GetObjectResponse { BucketName = bucketName, Key = key, ResponseStream = path == null ? null : new MemoryStream(File.ReadAllBytes(path)) }
            });
        }
    }
}
