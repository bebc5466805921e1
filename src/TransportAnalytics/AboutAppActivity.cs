/*
 * Shows the About screen and sends the user to the search screen, to the feedback form, or out of
 * the screen through a confirmation dialog.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.IO;


namespace TransportAnalytics
{
    [Activity(Label = "About App", Icon = "@drawable/icon")]
    public class AboutAppActivity : Activity
    {
        Button buttonGiveFeedback,buttonGetFeedback,buttonExit;
        protected override void OnCreate(Bundle bundle)
        {
            
            base.OnCreate(bundle);

            // Buttons are looked up after SetContentView, because FindViewById searches the layout
            // it sets.
            SetContentView(Resource.Layout.AboutApp);
            buttonGiveFeedback = FindViewById<Button>(Resource.Id.btnFeedback);
            buttonGetFeedback = FindViewById<Button>(Resource.Id.btnGetFeedback);
            buttonExit = FindViewById<Button>(Resource.Id.btnExit);
            // Going back to the search screen finishes this one, so it is not left on the back
            // stack.
            buttonGetFeedback.Click += delegate
            {
                var intent = new Intent(this, typeof(Activity1));
                StartActivity(intent);
                Finish();
            };
            buttonGiveFeedback.Click += new EventHandler(buttonGiveFeedback_Click);
            buttonExit.Click += new EventHandler(buttonExit_Click);
           
        }
        /// <summary>
        /// Finish does not end the method, so the feedback screen is still started after this one
        /// is marked to close.
        /// </summary>
        void buttonGiveFeedback_Click(object sender, EventArgs e)
        {
            Finish();
            StartActivity(typeof(FeedbackActivity));
        }
        /// <summary>
        /// Because of SetCancelable(false), back presses and outside touches don't dismiss the
        /// dialog. Yes finishes only this screen, and No closes the dialog.
        /// </summary>
        void buttonExit_Click(object sender, EventArgs e)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            AlertDialog alertdialog = alert.Create();
            alertdialog.SetTitle("Exit");
            alertdialog.SetMessage("Are You Sure! You Want To Exit?");
            alertdialog.SetCancelable(false);
            alertdialog.SetButton("Yes", (s, ev) =>
            {
                Finish();
            });
            alertdialog.SetButton2("No", (s, ev) =>
            {
                alertdialog.Cancel();
            });


            alertdialog.Show();
        }
    }
}
