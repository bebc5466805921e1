/*
 * Shows the stored feedback for one vehicle, and on each start sends feedback saved on the device
 * to the web service. OnCreate binds fifteen label/value rows and the buttons, then starts a
 * background thread. That thread uploads rows of the local SQLite table tempData and deletes each
 * one the service accepts. A search checks the typed number and the network, then asks the service
 * for the overall rating and the per-category counts on a worker thread. Results come back through
 * RunOnUiThread and are dropped if the screen is closing or a newer search has begun.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Threading;
using TransportAnalytics;
using TransportAnalytics.@in.org.brilara;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web;
using System.IO;
using Android.Net;
using Android.Database.Sqlite;
using Android.Database;
using Android.Locations;
using SQLite;


namespace TransportAnalytics
{
    /// <summary>
    /// This is the launcher screen, and AboutAppActivity returns here by starting it.
    /// </summary>
    [Activity(Label = "Get Feedback", MainLauncher = true, Icon = "@drawable/icon")]
    public class Activity1 : Activity
    {
        EditText editVehicleNumber;
        Button buttonSearch, buttonGiveFeedback,buttonAboutApp,buttonExit;
        /// <summary>
        /// Each row has two cells: Col1 holds a label and Col2 its value. Row 1 Col1 also carries
        /// the not-found message, and rows 2 to 15 are the ones showRows and hideRows toggle.
        /// </summary>
        TextView textRow1Col1, textRow1Col2, textRow2Col1, textRow2Col2, textRow3Col1, textRow3Col2, textRow4Col1, textRow4Col2;
        TextView textRow5Col1, textRow5Col2, textRow6Col1, textRow6Col2, textRow7Col1, textRow7Col2, textRow8Col1;
        TextView textRow8Col2, textRow9Col1, textRow9Col2, textRow10Col1, textRow10Col2, textRow11Col1, textRow11Col2;
        TextView textRow12Col1, textRow12Col2, textRow13Col1, textRow13Col2, textRow14Col1, textRow14Col2, textRow15Col1;
        TextView textRow15Col2;
        /// <summary>
        /// Holds the last number taken from the input with spaces removed. Each search thread
        /// compares its own copy against it to notice that a newer search has replaced it.
        /// </summary>
        string vehicleNumber;
        // One send of the stored feedback at a time: a start of this screen while another sends must not send it again.
        static readonly object sending = new object();
        /// <summary>
        /// The lookups must follow SetContentView, since FindViewById searches that layout. The
        /// upload thread started at the end is neither awaited nor stored.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.GetFeedbackLayout);
            editVehicleNumber = FindViewById<EditText>(Resource.Id.editVehicleNumber);
            buttonSearch = FindViewById<Button>(Resource.Id.btnSearch);
           
           
            textRow1Col1 = FindViewById<TextView>(Resource.Id.tvRow1Col1);
            textRow1Col2 = FindViewById<TextView>(Resource.Id.tvRow1Col2);

            textRow2Col1 = FindViewById<TextView>(Resource.Id.tvRow2Col1);
            textRow2Col2 = FindViewById<TextView>(Resource.Id.tvRow2Col2);

            textRow3Col1 = FindViewById<TextView>(Resource.Id.tvRow3Col1);
            textRow3Col2 = FindViewById<TextView>(Resource.Id.tvRow3Col2);

            textRow4Col1 = FindViewById<TextView>(Resource.Id.tvRow4Col1);
            textRow4Col2 = FindViewById<TextView>(Resource.Id.tvRow4Col2);

            textRow5Col1 = FindViewById<TextView>(Resource.Id.tvRow5Col1);
            textRow5Col2 = FindViewById<TextView>(Resource.Id.tvRow5Col2);

            textRow6Col1 = FindViewById<TextView>(Resource.Id.tvRow6Col1);
            textRow6Col2 = FindViewById<TextView>(Resource.Id.tvRow6Col2);

            textRow7Col1 = FindViewById<TextView>(Resource.Id.tvRow7Col1);
            textRow7Col2 = FindViewById<TextView>(Resource.Id.tvRow7Col2);

            textRow8Col1 = FindViewById<TextView>(Resource.Id.tvRow8Col1);
            textRow8Col2 = FindViewById<TextView>(Resource.Id.tvRow8Col2);

            textRow9Col1 = FindViewById<TextView>(Resource.Id.tvRow9Col1);
            textRow9Col2 = FindViewById<TextView>(Resource.Id.tvRow9Col2);

            textRow10Col1 = FindViewById<TextView>(Resource.Id.tvRow10Col1);
            textRow10Col2 = FindViewById<TextView>(Resource.Id.tvRow10Col2);

            textRow11Col1 = FindViewById<TextView>(Resource.Id.tvRow11Col1);
            textRow11Col2 = FindViewById<TextView>(Resource.Id.tvRow11Col2);

            textRow12Col1 = FindViewById<TextView>(Resource.Id.tvRow12Col1);
            textRow12Col2 = FindViewById<TextView>(Resource.Id.tvRow12Col2);

            textRow13Col1 = FindViewById<TextView>(Resource.Id.tvRow13Col1);
            textRow13Col2 = FindViewById<TextView>(Resource.Id.tvRow13Col2);

            textRow14Col1 = FindViewById<TextView>(Resource.Id.tvRow14Col1);
            textRow14Col2 = FindViewById<TextView>(Resource.Id.tvRow14Col2);

            textRow15Col1 = FindViewById<TextView>(Resource.Id.tvRow15Col1);
            textRow15Col2 = FindViewById<TextView>(Resource.Id.tvRow15Col2);

            
            // This reads whatever the field holds at creation. The search handler reads the field
            // again at click time, so this is only a starting value.
            vehicleNumber = editVehicleNumber.Text.Replace(" ", "");
            
            buttonSearch.Click += new EventHandler(buttonSearch_Click);
            buttonGiveFeedback = FindViewById<Button>(Resource.Id.btnFeedback);
            buttonAboutApp = FindViewById<Button>(Resource.Id.buttonAboutApp);
            buttonExit = FindViewById<Button>(Resource.Id.btnExit);
            // About App replaces this screen: calling Finish after StartActivity takes this
            // activity off the back stack.
            buttonAboutApp.Click += delegate
            {
                var intent = new Intent(this, typeof(AboutAppActivity));
                StartActivity(intent);
                Finish();
            };
            buttonGiveFeedback.Click += new EventHandler(buttonGiveFeedback_Click);
            buttonExit.Click += new EventHandler(buttonExit_Click);

            // Uploads stored feedback. It does anything only if a network is reported as connected
            // at that moment; otherwise the stored rows wait for a later start.
            ThreadStart sync = delegate
            {
                // The lock covers both the connectivity check and the upload. A second thread
                // therefore waits, then sees only the rows the first one did not delete.
                lock (sending)
                if (isConnectingToInternet())
                {

                    // Rows are read from localData.db in the app's personal folder. Feedback
                    // stored for later sending reaches this loop only if it was written to that
                    // file and to the tempData table.
                    string path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "localData.db");
                    var db = new SQLite.SQLiteConnection(path);
                    // Creating the table first lets the read succeed on a device where nothing has
                    // been stored yet; with no rows, the loop sends nothing.
                    db.CreateTable<tempData>();
                    var itemsFetchOrdered = db.Table<tempData>();
                    TransportAnalytics.@in.org.brilara.Service service = new TransportAnalytics.@in.org.brilara.Service();
                    string addReturn;

                    try
                    {
                    foreach (tempData line in itemsFetchOrdered)
                    {

                        // Each stored row is sent with all its fields in one blocking call, and
                        // the reply string decides what happens to it.
                        addReturn = service.VehicleSaveFeedback(line.vehicleNumber, line.Acess_Fare, line.Not_Going_Meter, line.Refusal_To_Go, line.Left_Midway, line.Overloading, line.Rash_Driving, line.Misbehaving, line.Molesation, line.Average, line.Good, line.VeryGood, line.Excellent, line.Outstanding, line.Latitude,line.Longitude,line.imei, line.timeStamp);
                        // Only the exact reply "Data Saved" counts as success, and that row is
                        // deleted so it is not sent again. Any other reply stops the loop, keeping
                        // that row and every row not yet reached.
                        if (addReturn == "Data Saved")
                        {
                            db.Delete(line);
                           
                        }
                        else
                            break;
                    }
                    }
                    catch (Exception)
                    {
                        // The service can't be reached or failed: the rows that are left are sent at the next start.
                    }

                    

                }
            };
            // The thread is started and forgotten, so it can keep running after this activity is
            // gone.
            new Thread(sync).Start();

        }
        /// <summary>
        /// Finish does not end the method, so the feedback form is still started while this screen
        /// leaves the back stack.
        /// </summary>
        void buttonGiveFeedback_Click(object sender, EventArgs e)
        {
            Finish();
            StartActivity(typeof(FeedbackActivity));
        }
        /// <summary>
        /// Because of SetCancelable(false), back presses and outside touches don't dismiss the
        /// dialog. Yes finishes this activity, and No only closes the dialog.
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
        /// <summary>
        /// Only spaces are removed before the length check. "AB 12 CD 3456" becomes "AB12CD3456"
        /// (10 characters) and passes, while "AB 12 CD" becomes "AB12CD" (6) and shows the
        /// invalid-number alert.
        /// </summary>
        void buttonSearch_Click(object sender, EventArgs e)
        {
            vehicleNumber = editVehicleNumber.Text.Replace(" ", "");
            try
            {
                if (vehicleNumber.Length < 8)
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetTitle("Oops!!");
                    alert.SetMessage("Please Enter Valid Vehicle Number");
                    alert.Show();
                }
                else if (isConnectingToInternet())
                {
                    // The service object is created on the UI thread, but every network call made
                    // with it runs on the worker thread started below.
                    TransportAnalytics.@in.org.brilara.Service service = new TransportAnalytics.@in.org.brilara.Service();
                    // This copy lets the callbacks detect a change to vehicleNumber. If a second
                    // search starts before this one returns, number no longer matches and the late
                    // result is dropped.
                    string number = vehicleNumber;
                    ThreadStart search = delegate
                    {
                    try
                    {

                        // Both service calls block, which is why they run here and not on the UI
                        // thread.
                        string overAllRate = service.OverAllRate(number);
                        // The reply "Data Not Found" means there is no record: rate becomes 0, the
                        // detail call is skipped and feedback stays null, and the UI branch for
                        // that case never reads it. Any other reply must parse as an integer. Text
                        // such as "4.5" makes Convert.ToInt32 throw and ends in the
                        // connection-error alert.
                        int rate = overAllRate == "Data Not Found" ? 0 : Convert.ToInt32(overAllRate);
                        feedbackData feedback = overAllRate == "Data Not Found" ? null : service.VehicleRecieveFeedback(number);
                        RunOnUiThread(delegate
                        {
                        // Views are left alone once the activity is finishing, and a result for a
                        // number other than the current one is stale.
                        if (IsFinishing || number != vehicleNumber)
                            return;
                        if (overAllRate == "Data Not Found")
                        {
                            textRow1Col1.Text = "Sorry! Feedback for this vehicle is not available. Be first to give the feedback for this vehicle. Your feedback will help others in getting better services.";
                            hideRows();
                        }
                        else
                        {
                          
                            // Rows are made visible again because an earlier not-found result may
                            // have hidden them. Row 1 is cleared because it may still hold that
                            // message.
                            showRows();
                            textRow1Col1.Text = "";
                            // The sign of the parsed rating picks the colour: "-2" shows red,
                            // while "0" or "3" shows green. The text shown is the service string
                            // itself.
                            if (rate < 0)
                            {
                                textRow2Col2.SetTextColor(Android.Graphics.Color.Red);
                                textRow2Col1.Text = "Rating:";
                                textRow2Col2.Text = overAllRate;
                                textRow2Col2.TextSize = 25;
                            }
                            else
                            {
                                textRow2Col2.SetTextColor(Android.Graphics.Color.Green);
                                textRow2Col1.Text = "Rating:";
                                textRow2Col2.Text = overAllRate;
                                textRow2Col2.TextSize = 25;
                            }
                            // Rows 3 to 10 are complaint categories on pink and rows 11 to 15 are
                            // rating levels on green. Each value reads as count Out of totalCount,
                            // for example "3 Out of 12".
                            textRow3Col1.Text = "Excess Fare:";
                            textRow3Col1.SetBackgroundColor(Android.Graphics.Color.LightPink);
                            textRow3Col2.SetBackgroundColor(Android.Graphics.Color.LightPink);
                            textRow3Col2.Text = feedback.fareCharges + " Out of " + feedback.totalCount;

                            textRow4Col1.Text = "Not By Meter:";
                            textRow4Col1.SetBackgroundColor(Android.Graphics.Color.LightPink);
                            textRow4Col2.SetBackgroundColor(Android.Graphics.Color.LightPink);
                            textRow4Col2.Text = feedback.notByMeter + " Out of " + feedback.totalCount;

                            textRow5Col1.Text = "Refuse To Go:";
                            textRow5Col1.SetBackgroundColor(Android.Graphics.Color.LightPink);
                            textRow5Col2.SetBackgroundColor(Android.Graphics.Color.LightPink);
                            textRow5Col2.Text = feedback.refusalToGo + " Out of " + feedback.totalCount;

                            textRow6Col1.Text = "Left Midway:";
                            textRow6Col1.SetBackgroundColor(Android.Graphics.Color.LightPink);
                            textRow6Col2.SetBackgroundColor(Android.Graphics.Color.LightPink);
                            textRow6Col2.Text = feedback.leftMidway + " Out of " + feedback.totalCount;

                            textRow7Col1.Text = "Overloading:";
                            textRow7Col1.SetBackgroundColor(Android.Graphics.Color.LightPink);
                            textRow7Col2.SetBackgroundColor(Android.Graphics.Color.LightPink);
                            textRow7Col2.Text = feedback.overloading + " Out of " + feedback.totalCount;

                            textRow8Col1.Text = "Rash Driving:";
                            textRow8Col1.SetBackgroundColor(Android.Graphics.Color.LightPink);
                            textRow8Col2.SetBackgroundColor(Android.Graphics.Color.LightPink);
                            textRow8Col2.Text = feedback.rashDriving + " Out of " + feedback.totalCount;

                            textRow9Col1.Text = "Misbehaved:";
                            textRow9Col1.SetBackgroundColor(Android.Graphics.Color.LightPink);
                            textRow9Col2.SetBackgroundColor(Android.Graphics.Color.LightPink);
                            textRow9Col2.Text = feedback.misbehaving + " Out of " + feedback.totalCount;

                            textRow10Col1.Text = "Molestation:";
                            textRow10Col1.SetBackgroundColor(Android.Graphics.Color.LightPink);
                            textRow10Col2.SetBackgroundColor(Android.Graphics.Color.LightPink);
                            textRow10Col2.Text = feedback.molestation + " Out of " + feedback.totalCount;

                            textRow11Col1.Text = "Average:";
                            textRow11Col1.SetBackgroundColor(Android.Graphics.Color.LightGreen);
                            textRow11Col2.SetBackgroundColor(Android.Graphics.Color.LightGreen);
                            textRow11Col2.Text = feedback.average + " Out of " + feedback.totalCount;

                            textRow12Col1.Text = "Good:";
                            textRow12Col1.SetBackgroundColor(Android.Graphics.Color.LightGreen);
                            textRow12Col2.SetBackgroundColor(Android.Graphics.Color.LightGreen);
                            textRow12Col2.Text = feedback.good + " Out of " + feedback.totalCount;

                            textRow13Col1.Text = "Very Good:";
                            textRow13Col1.SetBackgroundColor(Android.Graphics.Color.LightGreen);
                            textRow13Col2.SetBackgroundColor(Android.Graphics.Color.LightGreen);
                            textRow13Col2.Text = feedback.veryGood + " Out of " + feedback.totalCount;

                            textRow14Col1.Text = "Excellent:";
                            textRow14Col1.SetBackgroundColor(Android.Graphics.Color.LightGreen);
                            textRow14Col2.SetBackgroundColor(Android.Graphics.Color.LightGreen);
                            textRow14Col2.Text = feedback.excellent + " Out of " + feedback.totalCount;

                            textRow15Col1.Text = "Outstanding:";
                            textRow15Col1.SetBackgroundColor(Android.Graphics.Color.LightGreen);
                            textRow15Col2.SetBackgroundColor(Android.Graphics.Color.LightGreen);
                            textRow15Col2.Text = feedback.outstanding + " Out of " + feedback.totalCount;
                        }
                        });

                    }
                    catch (SoapException)
                    {
                        // A SOAP fault from either call is handled like a missing record and shows
                        // the same invitation to give feedback.
                        RunOnUiThread(delegate
                        {
                        if (IsFinishing || number != vehicleNumber)
                            return;
                        textRow1Col1.Text = "Sorry! Feedback for this vehicle is not available. Be first to give the feedback for this vehicle. Your feedback will help others in getting better services.";
                        hideRows();
                        });

                    }
                    catch (Exception)
                    {
                        // Other failures, including network errors and a non-integer rating, show
                        // the connection alert, again only if this search is still the current
                        // one.
                        RunOnUiThread(delegate
                        {
                        if (IsFinishing || number != vehicleNumber)
                            return;
                        AlertDialog.Builder alert = new AlertDialog.Builder(this);
                        alert.SetTitle("Oops!!");
                        alert.SetMessage("Error in connection.");
                        alert.Show();
                        });
                    }
                    };
                    // Exceptions on this thread are handled only by the try inside the delegate.
                    // The catch blocks at the end of this method cannot see them.
                    new Thread(search).Start();

                }
                else
                {
                    // No network was reported, so no thread is started and nothing on screen
                    // changes besides this alert.
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetTitle("Oops!!");
                    alert.SetMessage("May be your internet connection is not working.");
                    alert.Show();
                }

            }
            catch (SoapException)
            {
                
                textRow1Col1.Text = "Sorry! Feedback for this vehicle is not available. Be first to give the feedback for this vehicle. Your feedback will help others in getting better services.";
                hideRows();
            }
            catch (Exception)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("Oops!!");
                alert.SetMessage("Error in connection.");
                alert.Show();
            }

        }
        /// <summary>
        /// Row 1 is left alone so it can keep its own text. Like hideRows, this changes views and
        /// so must run on the UI thread.
        /// </summary>
        public void showRows()
        {             


                textRow2Col1.Visibility = ViewStates.Visible;
                textRow2Col2.Visibility = ViewStates.Visible;

                textRow3Col1.Visibility = ViewStates.Visible;
                textRow3Col2.Visibility = ViewStates.Visible;

                textRow4Col1.Visibility = ViewStates.Visible;
                textRow4Col2.Visibility = ViewStates.Visible;

                textRow5Col1.Visibility = ViewStates.Visible;
                textRow5Col2.Visibility = ViewStates.Visible;

                textRow6Col1.Visibility = ViewStates.Visible;
                textRow6Col2.Visibility = ViewStates.Visible;

                textRow7Col1.Visibility = ViewStates.Visible;
                textRow7Col2.Visibility = ViewStates.Visible;

                textRow8Col1.Visibility = ViewStates.Visible;
                textRow8Col2.Visibility = ViewStates.Visible;

                textRow9Col1.Visibility = ViewStates.Visible;
                textRow9Col2.Visibility = ViewStates.Visible;

                textRow10Col1.Visibility = ViewStates.Visible;
                textRow10Col2.Visibility = ViewStates.Visible;

                textRow11Col1.Visibility = ViewStates.Visible;
                textRow11Col2.Visibility = ViewStates.Visible;

                textRow12Col1.Visibility = ViewStates.Visible;
                textRow12Col2.Visibility = ViewStates.Visible;

                textRow13Col1.Visibility = ViewStates.Visible;
                textRow13Col2.Visibility = ViewStates.Visible;

                textRow14Col1.Visibility = ViewStates.Visible;
                textRow14Col2.Visibility = ViewStates.Visible;

                textRow15Col1.Visibility = ViewStates.Visible;
                textRow15Col2.Visibility = ViewStates.Visible;
               
        }
        /// <summary>
        /// Invisible keeps each row's space in the layout, so the table does not shift, and the old
        /// values stay set but unseen until showRows.
        /// </summary>
        public void hideRows()
        { 

                textRow2Col1.Visibility = ViewStates.Invisible;
                textRow2Col2.Visibility = ViewStates.Invisible;

                textRow3Col1.Visibility = ViewStates.Invisible;
                textRow3Col2.Visibility = ViewStates.Invisible;

                textRow4Col1.Visibility = ViewStates.Invisible;
                textRow4Col2.Visibility = ViewStates.Invisible;

                textRow5Col1.Visibility = ViewStates.Invisible;
                textRow5Col2.Visibility = ViewStates.Invisible;

                textRow6Col1.Visibility = ViewStates.Invisible;
                textRow6Col2.Visibility = ViewStates.Invisible;

                textRow7Col1.Visibility = ViewStates.Invisible;
                textRow7Col2.Visibility = ViewStates.Invisible;

                textRow8Col1.Visibility = ViewStates.Invisible;
                textRow8Col2.Visibility = ViewStates.Invisible;

                textRow9Col1.Visibility = ViewStates.Invisible;
                textRow9Col2.Visibility = ViewStates.Invisible;

                textRow10Col1.Visibility = ViewStates.Invisible;
                textRow10Col2.Visibility = ViewStates.Invisible;

                textRow11Col1.Visibility = ViewStates.Invisible;
                textRow11Col2.Visibility = ViewStates.Invisible;

                textRow12Col1.Visibility = ViewStates.Invisible;
                textRow12Col2.Visibility = ViewStates.Invisible;

                textRow13Col1.Visibility = ViewStates.Invisible;
                textRow13Col2.Visibility = ViewStates.Invisible;

                textRow14Col1.Visibility = ViewStates.Invisible;
                textRow14Col2.Visibility = ViewStates.Invisible;

                textRow15Col1.Visibility = ViewStates.Invisible;
                textRow15Col2.Visibility = ViewStates.Invisible;
            
        }
        /// <summary>
        /// Returns true only when an active network exists and reports itself connected. With no
        /// active network, ActiveNetworkInfo is null and the result is false. A true result does
        /// not prove the service can be reached, so callers still catch failures.
        /// </summary>
        public bool isConnectingToInternet()
        {
            ConnectivityManager connectivity = (ConnectivityManager)GetSystemService(Context.ConnectivityService);
            NetworkInfo info = connectivity.ActiveNetworkInfo;
            if (info != null && info.IsConnected)
                return true;
            return false;
        }
    }
}
