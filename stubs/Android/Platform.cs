// Stand-in of the rest of the Android API that the app calls (no Android here): Android.OS, .Runtime,
// .Net, .Telephony, and a placeholder in each namespace that the app names without using.
using System;

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        // Android renumbers the ids of library resources here; the app has none.
        public static void UpdateIdValues() { }
    }
}

namespace Android.Net
{
    public class ConnectivityManager
    {
        // The device is connected unless ANDROID_OFFLINE=1 says it is offline.
        public NetworkInfo ActiveNetworkInfo
        {
            get { return Environment.GetEnvironmentVariable("ANDROID_OFFLINE") == "1" ? null : new NetworkInfo(); }
        }
    }

    public class NetworkInfo
    {
        public bool IsConnected { get { return true; } }
    }
}

namespace Android.Telephony
{
    public class TelephonyManager
    {
        public string DeviceId { get { return Environment.MachineName; } }
    }
}

namespace Android.Locations { class Placeholder { } }
namespace Android.Provider { class Placeholder { } }
namespace Android.Database { class Placeholder { } }
namespace Android.Database.Sqlite { class Placeholder { } }
