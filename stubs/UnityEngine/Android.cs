// Stand-in for the Unity engine: the Java bridge. This is not an Android device, so, as off Android,
// every constructor throws.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new Exception("AndroidJavaObject " + className + ": the Java bridge is only available on Android.");
        }

        public T Call<T>(string methodName, params object[] args) { throw new InvalidOperationException(); }
        public void Call(string methodName, params object[] args) { throw new InvalidOperationException(); }
        public T CallStatic<T>(string methodName, params object[] args) { throw new InvalidOperationException(); }
        public void CallStatic(string methodName, params object[] args) { throw new InvalidOperationException(); }
        public T GetStatic<T>(string fieldName) { throw new InvalidOperationException(); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
