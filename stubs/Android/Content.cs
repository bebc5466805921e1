// Stand-in of Android.Content (no Android here): the context's services and intents.
using System;
using Android.App;
using Android.Net;
using Android.Telephony;

namespace Android.Content
{
    /// <summary>
    /// StartActivity runs the new activity's OnCreate before returning, unlike Android, which
    /// starts activities asynchronously.
    /// </summary>
    public class Context
    {
        public const string ConnectivityService = "connectivity";
        public const string TelephonyService = "phone";

        public object GetSystemService(string name)
        {
            if (name == ConnectivityService)
                return new ConnectivityManager();
            if (name == TelephonyService)
                return new TelephonyManager();
            return null;
        }

        public void StartActivity(Intent intent) { Host.Start(intent.Component); }

        public void StartActivity(Type type) { Host.Start(type); }
    }

    public class Intent
    {
        internal readonly Type Component;

        public Intent(Context packageContext, Type type) { Component = type; }
    }

    public class DialogClickEventArgs : EventArgs
    {
    }
}
