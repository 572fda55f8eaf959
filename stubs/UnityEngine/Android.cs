// Stand-in for UnityEngine's Android bridge (AndroidJavaObject/AndroidJavaClass): never throws; each call prints one line and returns a blank value.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public const string DeviceId = "a1b2c3d4e5f60718";
        readonly string className;
        protected AndroidJavaObject(string className) => this.className = className;
        void Print(string method, object[] args) => Console.WriteLine($"Android: {className}.{method}({string.Join(", ", args)})");
        T Result<T>(string method, object[] args)
        {
            Print(method, args);
            // Strings come back empty, or a fixed id for android_id; Unity queries Java.
            if (typeof(T) == typeof(string)) return (T)(object)(args.Contains("android_id") ? DeviceId : "");
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + method);
            return default;
        }
        public T Call<T>(string methodName, params object[] args) => Result<T>(methodName, args);
        public void CallStatic(string methodName, params object[] args) => Print(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Result<T>(methodName, args);
        public T GetStatic<T>(string fieldName) => Result<T>(fieldName, new object[0]);
        public override string ToString() => className;
    }

    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
}
