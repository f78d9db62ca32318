// Stand-in for Unity's AndroidJavaObject / AndroidJavaClass (the device and its SDK) and WWW.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    // Each call is logged. AndroidJavaObject.OnCall (Stubs-only), when set, answers a call: (className, member, args) -> value.
    // Without an answer a query gives the type's default, and an object result stands for a Java object of that name.
    public class AndroidJavaObject : IDisposable
    {
        public static Func<string, string, object[], object> OnCall;
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) => this.className = className;

        T Answer<T>(string member, object[] args)
        {
            Debug.Log($"[Android] {className}.{member}({string.Join(", ", (args ?? new object[0]).Select(a => a is Array x ? "[" + string.Join(",", x.Cast<object>()) + "]" : a?.ToString() ?? "null"))})");
            object r = OnCall?.Invoke(className, member, args ?? new object[0]);
            if (r is T t) return t;
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + member);
            return r == null ? default : (T)Convert.ChangeType(r, typeof(T));
        }
        public void Call(string methodName, params object[] args) => Answer<object>(methodName, args);
        public T Call<T>(string methodName, params object[] args) => Answer<T>(methodName, args);
        public void CallStatic(string methodName, params object[] args) => Answer<object>(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(methodName, args);
        public T Get<T>(string fieldName) => Answer<T>(fieldName, null);
        public T GetStatic<T>(string fieldName) => Answer<T>(fieldName, null);
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    // Fetches a file:// or http(s) URL in the background; isDone tells when it is there.
    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Task<byte[]> fetch;
        public WWW(string url)
        {
            fetch = url.StartsWith("file://") ? Task.Run(() => File.ReadAllBytes(new Uri(url).LocalPath))
                                              : Task.Run(async () => { using var h = new HttpClient(); return await h.GetByteArrayAsync(url); });
        }
        public bool isDone => fetch.IsCompleted;
        public float progress => isDone ? 1 : 0;
        public override bool keepWaiting => !isDone;
        public string error => fetch.IsFaulted ? fetch.Exception.InnerException?.Message : null;
        public byte[] bytes => fetch.IsCompletedSuccessfully ? fetch.Result : new byte[0];
        public AssetBundle assetBundle => fetch.IsCompletedSuccessfully ? AssetBundle.LoadFromMemory(fetch.Result) : null;
        public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
        public void Dispose() { }
    }
}
