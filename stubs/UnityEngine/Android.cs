// Stand-in for the Unity engine: the Java bridge, answering as an Android phone whose user limits ad
// tracking. It knows only the advertising-ID lookup: UnityPlayer's static currentActivity,
// AdvertisingIdClient's static getAdvertisingIdInfo(activity), and getId (the all-zero ID) and
// isLimitAdTrackingEnabled (true) on its answer. Any other Java class or member throws.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected const string UnityPlayer = "com.unity3d.player.UnityPlayer";
        protected const string AdvertisingIdClient = "com.google.android.gms.ads.identifier.AdvertisingIdClient";
        const string Activity = "com.unity3d.player.UnityPlayerActivity";
        const string AdvertisingIdInfo = AdvertisingIdClient + "$Info";

        readonly string className;

        internal AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            bool known = className == UnityPlayer && fieldName == "currentActivity";
            return Answer<T>(fieldName, known ? new AndroidJavaObject(Activity) : null);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            bool known = className == AdvertisingIdClient && methodName == "getAdvertisingIdInfo"
                && args.Length == 1 && args[0] is AndroidJavaObject activity && activity.className == Activity;
            return Answer<T>(methodName, known ? new AndroidJavaObject(AdvertisingIdInfo) : null);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            object answer = null;
            if (className == AdvertisingIdInfo && methodName == "getId") answer = "00000000-0000-0000-0000-000000000000";
            if (className == AdvertisingIdInfo && methodName == "isLimitAdTrackingEnabled") answer = true;
            return Answer<T>(methodName, answer);
        }

        T Answer<T>(string member, object answer)
        {
            if (answer == null) throw new Exception("AndroidJavaObject " + className + "." + member + ": the phone's stand-in does not answer it.");
            return (T)answer;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
            if (className != UnityPlayer && className != AdvertisingIdClient)
                throw new Exception("AndroidJavaClass " + className + ": the phone's stand-in knows no such Java class.");
        }
    }
}
