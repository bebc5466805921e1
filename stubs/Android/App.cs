// Stand-in of Android.App (no Android here): activities and alert dialogs, run by Host, the stand-in of
// what the Android host does around them (starting and finishing activities, the screen, taps and typing).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
    }

    public class Activity : Context
    {
        internal List<View> Views = new List<View>();

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        internal void Create() { OnCreate(null); }

        public void SetContentView(int layoutResID) { Views = LayoutInflater.Inflate(GetType().Assembly, layoutResID); }

        public T FindViewById<T>(int id) where T : View { return (T)Views.FirstOrDefault(v => v.Id == id); }

        public bool IsFinishing { get; private set; }

        public void Finish() { IsFinishing = true; Host.Finish(this); }

        // The host's UI thread is the one that holds Host.Ui: an action from another thread waits for it.
        public void RunOnUiThread(Action action)
        {
            // The action runs at once on the calling thread, which waits for it, unlike Android,
            // which posts it to the UI thread's queue and returns when called from another thread.
            lock (Host.Ui)
            {
                action();
                Host.Changed?.Invoke();
            }
        }
    }

    public class AlertDialog
    {
        internal string Title, Message;
        internal bool Cancelable = true;
        readonly string[] labels = new string[2];
        readonly EventHandler<DialogClickEventArgs>[] handlers = new EventHandler<DialogClickEventArgs>[2];

        public void SetTitle(string title) { Title = title; }
        public void SetMessage(string message) { Message = message; }
        public void SetCancelable(bool flag) { Cancelable = flag; }
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) { labels[0] = text; handlers[0] = handler; }
        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) { labels[1] = text; handlers[1] = handler; }
        /// <summary>
        /// Only one dialog is kept: a second Show replaces the first, whereas Android shows both,
        /// the newer on top.
        /// </summary>
        public void Show() { Host.Dialog = this; }
        public void Cancel() { if (Host.Dialog == this) Host.Dialog = null; }

        internal IEnumerable<string> Buttons { get { return labels.Where(l => l != null); } }

        // A tap on a button runs its handler and dismisses the dialog; elsewhere, it cancels a cancelable dialog.
        internal bool Tap(string label)
        {
            int which = Array.IndexOf(labels, label);
            if (which < 0 && !Cancelable)
                return false;
            Cancel();
            if (which >= 0)
                handlers[which](this, new DialogClickEventArgs());
            return true;
        }

        public class Builder
        {
            readonly AlertDialog dialog = new AlertDialog();

            public Builder(Context context) { }
            public Builder SetTitle(string title) { dialog.SetTitle(title); return this; }
            public Builder SetMessage(string message) { dialog.SetMessage(message); return this; }
            public AlertDialog Create() { return dialog; }
            public AlertDialog Show() { dialog.Show(); return dialog; }
        }
    }

    public static class Host
    {
        static readonly List<Activity> running = new List<Activity>();

        // The newest running activity is the one on the screen; the app has closed when none runs.
        public static Activity Screen { get { return running.LastOrDefault(); } }
        public static AlertDialog Dialog { get; internal set; }
        public static bool Closed { get { return running.Count == 0; } }
        public static readonly object Ui = new object();
        // Raised on the UI thread when work from another thread has changed the screen.
        public static Action Changed;

        public static Activity Launch(Assembly app)
        {
            running.Clear();
            Dialog = null;
            return Start(app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
        }

        internal static Activity Start(Type type)
        {
            var activity = (Activity)Activator.CreateInstance(type);
            running.Add(activity);
            activity.Create();
            return activity;
        }

        internal static void Finish(Activity activity) { running.Remove(activity); }

        // "ID TEXT" types into that field, "ID" taps that view, a dialog's button label taps it.
        // Returns false when the line names nothing on the screen.
        public static bool Input(string line)
        {
            lock (Ui)
            {
                if (Dialog != null)
                    return Dialog.Tap(line);
                int space = line.IndexOf(' ');
                string id = space < 0 ? line : line.Substring(0, space);
                View view = Screen.Views.FirstOrDefault(v => v.IdName == id && v.Visibility == ViewStates.Visible);
                if (view == null)
                    return false;
                if (space < 0)
                    view.PerformClick();
                else if (view is EditText)
                    ((EditText)view).Text = line.Substring(space + 1);
                else
                    return false;
                return true;
            }
        }

        public static string Render()
        {
            lock (Ui)
            {
                var screen = new StringBuilder();
                screen.AppendLine("== " + Screen.GetType().GetCustomAttribute<ActivityAttribute>().Label + " ==");
                foreach (View view in Screen.Views)
                    screen.AppendLine(view.ToString());
                if (Dialog != null)
                    screen.AppendLine("[ " + Dialog.Title + ": " + Dialog.Message + " ]" + string.Concat(Dialog.Buttons.Select(b => " (" + b + ")")));
                return screen.ToString();
            }
        }
    }
}
