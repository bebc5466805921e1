// Stand-in of Android.Views, Android.Widget and Android.Graphics (no Android here): the views that the
// app's layouts hold, inflated from Resources/layout/NAME.axml beside the app's assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Graphics;
using Android.Widget;

namespace Android.Graphics
{
    /// <summary>
    /// Unlike Android's Color, which holds ARGB channels, this stub keeps only the name of one of
    /// four fixed colors, and ToString gives that name.
    /// </summary>
    public struct Color
    {
        readonly string name;

        Color(string name) { this.name = name; }

        public static Color Red { get { return new Color("Red"); } }
        public static Color Green { get { return new Color("Green"); } }
        public static Color LightPink { get { return new Color("LightPink"); } }
        public static Color LightGreen { get { return new Color("LightGreen"); } }

        public override string ToString() { return name; }
    }
}

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public class View
    {
        internal string IdName;
        Color? background;

        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public event EventHandler Click;

        public void SetBackgroundColor(Color color) { background = color; }

        public virtual bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public override string ToString()
        {
            return IdName + ":" + (background == null ? "" : " on " + background) + (Visibility == ViewStates.Visible ? "" : " (hidden)");
        }
    }

    /// <summary>
    /// Unlike Android's LayoutInflater, this stub reads the layout file from disk beside the app's
    /// assembly, finds ids through the app's Resource class by reflection, and skips any element
    /// with no class in Android.Widget, where Android throws an InflateException.
    /// </summary>
    static class LayoutInflater
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        // Layout elements without a stand-in (LinearLayout, TableRow...) only hold views.
        internal static List<View> Inflate(Assembly app, int layoutResID)
        {
            Type resource = app.GetTypes().Single(t => t.Name == "Resource");
            string name = resource.GetNestedType("Layout").GetFields().Single(f => f.IsLiteral && (int)f.GetRawConstantValue() == layoutResID).Name;
            var views = new List<View>();
            foreach (XElement element in XDocument.Load(Path.Combine(Path.GetDirectoryName(app.Location), "Resources", "layout", name + ".axml")).Descendants())
            {
                Type type = typeof(View).Assembly.GetType("Android.Widget." + element.Name.LocalName);
                if (type == null)
                    continue;
                var view = (View)Activator.CreateInstance(type);
                view.IdName = ((string)element.Attribute(android + "id"))?.Replace("@+id/", "");
                if (view.IdName != null)
                    view.Id = (int)resource.GetNestedType("Id").GetField(view.IdName).GetRawConstantValue();
                ((TextView)view).Text = (string)element.Attribute(android + "text") ?? "";
                views.Add(view);
            }
            return views;
        }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class TextView : View
    {
        Color? textColor;

        public string Text { get; set; }
        public float TextSize { get; set; }

        public void SetTextColor(Color color) { textColor = color; }

        public override string ToString()
        {
            string text = base.ToString();
            return text.Insert(IdName.Length + 1, " " + Text + (textColor == null ? "" : " (" + textColor + ")"));
        }
    }

    public class EditText : TextView
    {
    }

    public class Button : TextView
    {
    }

    public class CompoundButton : Button
    {
        bool isChecked;

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        // As on Android, CheckedChange is raised only when the state really changes.
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public override bool PerformClick()
        {
            Checked = !Checked;
            return base.PerformClick();
        }

        public override string ToString()
        {
            return base.ToString().Insert(IdName.Length + 1, isChecked ? " [x]" : " [ ]");
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }

            public bool IsChecked { get; private set; }
        }
    }

    public class CheckBox : CompoundButton
    {
    }
}
