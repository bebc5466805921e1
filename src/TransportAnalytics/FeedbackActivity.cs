/*
 * Collects a vehicle number and a set of checkbox feedback choices, then either stores them on the
 * device or sends them to a web service. The checked-change handlers keep the eight complaint
 * boxes apart from the five rating boxes, and keep the ratings apart from each other. On submit,
 * the vehicle number must have at least eight characters once spaces are removed, and at least one
 * box must be checked. If no active network is reported, the record is inserted into a local
 * SQLite table. Otherwise a background thread calls the service and posts its result dialog back
 * to the UI thread.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Locations;
using Android.Provider;
using Android.Telephony;
using Android.Net;
using TransportAnalytics.@in.org.brilara;
using System.Timers;
using System.Threading;
using System.IO;
using SQLite;
namespace TransportAnalytics
{
    [Activity(Label = "Give Vehicle Feedback", Icon = "@drawable/icon")]
    public class FeedbackActivity : Activity
    {
        EditText editVehicleNumber;
        CheckBox checkBoxCharge;
        CheckBox checkBoxMeter;
        CheckBox checkBoxRefusal;
        CheckBox checkBoxMidway;
        CheckBox checkBoxOverloading;
        CheckBox checkBoxRashDriving;
        CheckBox checkBoxMisbehaving;
        CheckBox checkBoxMolestation;
        CheckBox checkBoxAverage;
        CheckBox checkBoxGood;
        CheckBox checkBoxVeryGood;
        CheckBox checkBoxExcellent;
        CheckBox checkBoxOutstanding;
        Button buttonSubmit;
        Button buttonGetFeedback;
        Button buttonAboutApp;
        Button buttonExit;
        /// <summary>
        /// Spaces-stripped copy of the vehicle number text. It is filled in OnCreate, but
        /// buttonSubmit_Click reads the text box again before using it.
        /// </summary>
        string vehicleNumber;

        /// <summary>
        /// Inflates the feedback layout, binds every view, and wires the handlers. The other
        /// methods use these fields, so they assume OnCreate has already run.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.feedback);
            checkBoxCharge = FindViewById<CheckBox>(Resource.Id.checkBoxCharge);
            checkBoxMeter = FindViewById<CheckBox>(Resource.Id.checkBoxMeter);
            checkBoxRefusal = FindViewById<CheckBox>(Resource.Id.checkBoxRefusal);
            checkBoxMidway = FindViewById<CheckBox>(Resource.Id.checkBoxMidway);
            checkBoxOverloading = FindViewById<CheckBox>(Resource.Id.checkBoxOverloading);
            checkBoxRashDriving = FindViewById<CheckBox>(Resource.Id.checkBoxRashDriving);
            checkBoxMisbehaving = FindViewById<CheckBox>(Resource.Id.checkBoxMisbehaving);
            checkBoxMolestation = FindViewById<CheckBox>(Resource.Id.checkBoxMolestation);

            checkBoxAverage = FindViewById<CheckBox>(Resource.Id.checkBoxAverage);
            checkBoxGood = FindViewById<CheckBox>(Resource.Id.checkBoxGood);
            checkBoxVeryGood = FindViewById<CheckBox>(Resource.Id.checkBoxVeryGood);
            checkBoxExcellent = FindViewById<CheckBox>(Resource.Id.checkBoxExcellent);
            checkBoxOutstanding = FindViewById<CheckBox>(Resource.Id.checkBoxOutstanding);

            buttonSubmit = FindViewById<Button>(Resource.Id.buttonSubmit);
            editVehicleNumber = FindViewById<EditText>(Resource.Id.editVehicleNumber);
            // The field named buttonGetFeedback is bound to the view with id buttonGiveFeedback.
            buttonGetFeedback = FindViewById<Button>(Resource.Id.buttonGiveFeedback);
            buttonAboutApp = FindViewById<Button>(Resource.Id.buttonAboutApp);
            buttonExit = FindViewById<Button>(Resource.Id.buttonExit);
            // At this point the box holds only its initial layout text. The value that gets
            // validated and sent is read again in buttonSubmit_Click.
            vehicleNumber = editVehicleNumber.Text.Replace(" ", "");

            // Opens AboutAppActivity and finishes this one, so pressing back there does not return
            // to this form.
            buttonAboutApp.Click += delegate
            {
                Intent intent = new Intent(this, typeof(AboutAppActivity));
                StartActivity(intent);
                this.Finish();
            };

            buttonGetFeedback.Click += new EventHandler(buttonGetFeedback_Click);
            buttonExit.Click += new EventHandler(buttonExit_Click);

            // All eight complaint boxes share one handler because checking any of them has the
            // same effect: every rating box is cleared.
            checkBoxCharge.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(checkBoxCharge_CheckedChange);
            checkBoxMeter.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(checkBoxCharge_CheckedChange);
            checkBoxRefusal.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(checkBoxCharge_CheckedChange);
            checkBoxMidway.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(checkBoxCharge_CheckedChange);
            checkBoxOverloading.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(checkBoxCharge_CheckedChange);
            checkBoxRashDriving.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(checkBoxCharge_CheckedChange);
            checkBoxMisbehaving.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(checkBoxCharge_CheckedChange);
            checkBoxMolestation.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(checkBoxCharge_CheckedChange);

            // Each rating box has its own handler, because each must clear the other four ratings
            // but not itself.
            checkBoxAverage.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(checkBoxAverage_CheckedChange);
            checkBoxGood.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(checkBoxGood_CheckedChange);
            checkBoxVeryGood.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(checkBoxVeryGood_CheckedChange);
            checkBoxExcellent.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(checkBoxExcellent_CheckedChange);
            checkBoxOutstanding.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(checkBoxOutstanding_CheckedChange);

            buttonSubmit.Click += new EventHandler(buttonSubmit_Click);
        }

        /// <summary>
        /// Closes this form and opens Activity1 in its place, so the form is not left on the back
        /// stack.
        /// </summary>
        void buttonGetFeedback_Click(object sender, EventArgs e)
        {
            Finish();
            StartActivity(typeof(Activity1));
        }

        void buttonExit_Click(object sender, EventArgs e)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            AlertDialog alertdialog = alert.Create();
            alertdialog.SetTitle("Exit");
            alertdialog.SetMessage("Are You Sure! You Want To Exit?");
            // With SetCancelable(false), the back key and outside touches do not dismiss the
            // dialog, so the user must choose Yes, which finishes the activity, or No, which
            // cancels only the dialog.
            alertdialog.SetCancelable(false);
            alertdialog.SetButton("Yes", delegate(object s, DialogClickEventArgs ev) { Finish(); });
            alertdialog.SetButton2("No", delegate(object s, DialogClickEventArgs ev) { alertdialog.Cancel(); });
            alertdialog.Show();
        }

        /// <summary>
        /// Checking Outstanding clears every complaint and the other four ratings, while unchecking
        /// it changes nothing. Each cleared box raises its own CheckedChange with IsChecked false,
        /// and no handler acts on false, so clearing does not cascade. For example, if Good and
        /// Meter were checked, checking Outstanding leaves only Outstanding checked.
        /// </summary>
        void checkBoxOutstanding_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (e.IsChecked == true)
            {
                checkBoxCharge.Checked = false;
                checkBoxMeter.Checked = false;
                checkBoxRefusal.Checked = false;
                checkBoxMidway.Checked = false;
                checkBoxOverloading.Checked = false;
                checkBoxRashDriving.Checked = false;
                checkBoxMisbehaving.Checked = false;
                checkBoxMolestation.Checked = false;

                checkBoxAverage.Checked = false;
                checkBoxGood.Checked = false;
                checkBoxVeryGood.Checked = false;
                checkBoxExcellent.Checked = false;
            }
        }

        /// <summary>
        /// Same rule as Outstanding: checking Excellent leaves it as the only checked box of all
        /// thirteen.
        /// </summary>
        void checkBoxExcellent_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (e.IsChecked == true)
            {
                checkBoxCharge.Checked = false;
                checkBoxMeter.Checked = false;
                checkBoxRefusal.Checked = false;
                checkBoxMidway.Checked = false;
                checkBoxOverloading.Checked = false;
                checkBoxRashDriving.Checked = false;
                checkBoxMisbehaving.Checked = false;
                checkBoxMolestation.Checked = false;

                checkBoxAverage.Checked = false;
                checkBoxGood.Checked = false;
                checkBoxVeryGood.Checked = false;
                checkBoxOutstanding.Checked = false;
            }
        }

        /// <summary>
        /// Same rule: checking Very Good clears all complaints and the other ratings.
        /// </summary>
        void checkBoxVeryGood_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (e.IsChecked == true)
            {
                checkBoxCharge.Checked = false;
                checkBoxMeter.Checked = false;
                checkBoxRefusal.Checked = false;
                checkBoxMidway.Checked = false;
                checkBoxOverloading.Checked = false;
                checkBoxRashDriving.Checked = false;
                checkBoxMisbehaving.Checked = false;
                checkBoxMolestation.Checked = false;

                checkBoxAverage.Checked = false;
                checkBoxGood.Checked = false;
                checkBoxExcellent.Checked = false;
                checkBoxOutstanding.Checked = false;
            }
        }

        /// <summary>
        /// Same rule: checking Good clears all complaints and the other ratings.
        /// </summary>
        void checkBoxGood_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (e.IsChecked == true)
            {
                checkBoxCharge.Checked = false;
                checkBoxMeter.Checked = false;
                checkBoxRefusal.Checked = false;
                checkBoxMidway.Checked = false;
                checkBoxOverloading.Checked = false;
                checkBoxRashDriving.Checked = false;
                checkBoxMisbehaving.Checked = false;
                checkBoxMolestation.Checked = false;

                checkBoxAverage.Checked = false;
                checkBoxVeryGood.Checked = false;
                checkBoxExcellent.Checked = false;
                checkBoxOutstanding.Checked = false;
            }
        }

        /// <summary>
        /// Same rule: checking Average clears all complaints and the other ratings.
        /// </summary>
        void checkBoxAverage_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (e.IsChecked == true)
            {
                checkBoxCharge.Checked = false;
                checkBoxMeter.Checked = false;
                checkBoxRefusal.Checked = false;
                checkBoxMidway.Checked = false;
                checkBoxOverloading.Checked = false;
                checkBoxRashDriving.Checked = false;
                checkBoxMisbehaving.Checked = false;
                checkBoxMolestation.Checked = false;

                checkBoxGood.Checked = false;
                checkBoxVeryGood.Checked = false;
                checkBoxExcellent.Checked = false;
                checkBoxOutstanding.Checked = false;
            }
        }

        /// <summary>
        /// A complaint clears only the ratings, so several complaints can stay checked together.
        /// For example, with Meter and Refusal checked, checking Charge leaves all three checked.
        /// Checking Good afterwards clears all three.
        /// </summary>
        void checkBoxCharge_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (e.IsChecked == true)
            {
                checkBoxAverage.Checked = false;
                checkBoxGood.Checked = false;
                checkBoxVeryGood.Checked = false;
                checkBoxExcellent.Checked = false;
                checkBoxOutstanding.Checked = false;
            }
        }

        /// <summary>
        /// Reads the form, validates it, and then takes the offline path or the online path. Only
        /// the checks, the inserts and the dialogs run on the UI thread; the service call runs on
        /// its own thread.
        /// </summary>
        void buttonSubmit_Click(object sender, EventArgs e)
        {
            bool b_accessFare, b_notGoingMeter, b_refusalGo, b_leftMidway, b_overLoading, b_rashDriving, b_misbehaving; 
            bool b_molestation, b_average, b_good, b_veryGood, b_excellent, b_outstanding;

            // Nothing in this method assigns these, so both the local row and the service call
            // always receive 0 for latitude and longitude.
            double latitude = 0, longitude = 0;
            // Counts checked boxes across both groups. It is only compared with zero, to tell
            // whether any feedback was chosen.
            int iCounter = 0;

            // Re-read on every submit, with spaces removed before the length check. For example,
            // "AB 12 CD 3456" becomes "AB12CD3456", which has ten characters and passes.
            vehicleNumber = editVehicleNumber.Text.Replace(" ", "");

            // The device id is read before validation, so it is fetched on every tap, including
            // taps that end in an error dialog.
            TelephonyManager telephony = (TelephonyManager)GetSystemService(Context.TelephonyService);
            string imei=telephony.DeviceId;

            // The thirteen blocks below follow one pattern: copy the box state into a bool and
            // count it if checked.
            if (checkBoxCharge.Checked)
            {
                b_accessFare = true;
                iCounter++;
            }
            else
            {
                b_accessFare = false;
            }
            if (checkBoxMeter.Checked)
            {
                b_notGoingMeter = true;
                iCounter++;
            }
            else
            {
                b_notGoingMeter = false;
            }
            if (checkBoxRefusal.Checked)
            {
                b_refusalGo = true;
                iCounter++;
            }
            else
            {
                b_refusalGo = false;
            }
            if (checkBoxMidway.Checked)
            {
                b_leftMidway = true;
                iCounter++;
            }
            else
            {
                b_leftMidway = false;
            }
            if (checkBoxOverloading.Checked)
            {
                b_overLoading = true;
                iCounter++;
            }
            else
            {
                b_overLoading = false;
            }
            if (checkBoxRashDriving.Checked)
            {
                b_rashDriving = true;
                iCounter++;
            }
            else
            {
                b_rashDriving = false;
            }
            if (checkBoxMisbehaving.Checked)
            {
                b_misbehaving = true;
                iCounter++;
            }
            else
            {
                b_misbehaving = false;
            }
            if (checkBoxMolestation.Checked)
            {
                b_molestation = true;
                iCounter++;
            }
            else
            {
                b_molestation = false;
            }
            if (checkBoxAverage.Checked)
            {
                b_average = true;
                iCounter++;
            }
            else
            {
                b_average = false;
            }
            if (checkBoxGood.Checked)
            {
                b_good = true;
                iCounter++;
            }
            else
            {
                b_good = false;
            }
            if (checkBoxVeryGood.Checked)
            {
                b_veryGood = true;
                iCounter++;
            }
            else
            {
                b_veryGood = false;
            }
            if (checkBoxExcellent.Checked)
            {
                b_excellent = true;
                iCounter++;
            }
            else
            {
                b_excellent = false;
            }
            if (checkBoxOutstanding.Checked)
            {
                b_outstanding = true;
                iCounter++;
            }
            else
            {
                b_outstanding = false;
            }

            // The vehicle number is checked first. If both checks would fail, only the
            // vehicle-number dialog appears.
            if (vehicleNumber.Length < 8)
            {
                AlertDialog.Builder enterValidVehicleAlert = new AlertDialog.Builder(this);
                enterValidVehicleAlert.SetTitle("Oops!!");
                enterValidVehicleAlert.SetMessage("Please Enter Valid Vehicle Number");
                enterValidVehicleAlert.Show();
            }
            else if (iCounter == 0)
            {
                AlertDialog.Builder enterValidFeedbackAlert = new AlertDialog.Builder(this);
                enterValidFeedbackAlert.SetTitle("Oops!!");
                enterValidFeedbackAlert.SetMessage("You have not selected any feedback.");
                enterValidFeedbackAlert.Show();
            }
            else
            {

                // Goes offline whenever isConnectingToInternet reports no connected active
                // network. In that case the record is kept in a local database instead of being
                // sent.
                if (isConnectingToInternet() == false)
                {

                    // The database file localData.db lives in the folder returned for
                    // SpecialFolder.Personal. The same path is rebuilt on each offline submit, so
                    // every offline record goes into the same file.
                    string path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "localData.db");

                    var db = new SQLite.SQLiteConnection(path, false);
                    {
                        // In sqlite-net, CreateTable creates the tempData table only if it is
                        // missing and keeps the existing rows. Running it before each insert
                        // therefore appends rows instead of resetting the table.
                        db.CreateTable<tempData>();

                        tempData item = new tempData();
                        item.vehicleNumber = vehicleNumber;
                        item.Acess_Fare = b_accessFare;
                        item.Not_Going_Meter = b_notGoingMeter;
                        item.Refusal_To_Go = b_refusalGo;
                        item.Left_Midway = b_leftMidway;
                        item.Overloading = b_overLoading;
                        item.Rash_Driving = b_rashDriving;
                        item.Misbehaving = b_misbehaving;
                        item.Molesation = b_molestation;
                        item.Average = b_average;
                        item.Good = b_good;
                        item.VeryGood = b_veryGood;
                        item.Excellent = b_excellent;
                        item.Outstanding = b_outstanding;
                        item.Longitude = longitude;
                        item.Latitude = latitude;
                        item.imei = imei;
                        // DateTime.Now.ToString() formats with the current culture, so the stored
                        // timestamp text depends on the device's locale settings.
                        item.timeStamp = DateTime.Now.ToString();

                        // The insert runs synchronously on the UI thread, and the success dialog
                        // is built only after it returns.
                        db.Insert(item);

                        AlertDialog.Builder successAlert = new AlertDialog.Builder(this);
                        successAlert.SetTitle("Success");
                        successAlert.SetMessage("Thanks For Your Feedback");

                        successAlert.Show();
                    }

                }
                else
                {
                    // The service call runs on a new thread so the network request does not block
                    // the UI thread. Each UI update is marshalled back with RunOnUiThread.
                    ThreadStart submit = delegate
                    {
                    try
                    {
                        Service service = new Service();
                        // The arguments are positional and follow the same order as the tempData
                        // fields above, with latitude before longitude and the timestamp string
                        // last.
                        var ret = service.VehicleSaveFeedback(vehicleNumber, b_accessFare, b_notGoingMeter, b_refusalGo, b_leftMidway,
                            b_overLoading, b_rashDriving, b_misbehaving, b_molestation, b_average, b_good, b_veryGood, b_excellent, b_outstanding, latitude, longitude, imei, DateTime.Now.ToString());

                        // Success is shown only when the reply is exactly "Data Saved". Any other
                        // reply returns without showing a dialog.
                        if (ret == "Data Saved")
                        RunOnUiThread(delegate
                        {
                            // By the time the call returns, the user may have left the form.
                            // Checking IsFinishing skips the dialog on an activity that is
                            // closing.
                            if (IsFinishing)
                                return;
                            AlertDialog.Builder successAlert = new AlertDialog.Builder(this);
                            successAlert.SetTitle("Success");
                            successAlert.SetMessage("Thanks For Your Feedback");

                            successAlert.Show();
                        });
                    }
                    catch (Exception)
                    {
                        // Any exception from creating the service or from the call ends up here,
                        // and the user sees the same generic error dialog whatever the cause.
                        RunOnUiThread(delegate
                        {
                        if (IsFinishing)
                            return;
                        AlertDialog.Builder some_erroralert = new AlertDialog.Builder(this);
                        some_erroralert.SetTitle("Oops!!");
                        some_erroralert.SetMessage("Some Error Occurred!!");
                        some_erroralert.Show();
                        });
                    }
                    };
                    // The thread is started and never joined, so the click handler returns at once
                    // and the dialog appears whenever the call finishes.
                    new Thread(submit).Start();
                }

            }

        }

        /// <summary>
        /// Returns true only when ConnectivityManager reports an active network that is connected.
        /// With no active network (null), it returns false. The check says nothing about whether
        /// the web service itself can be reached.
        /// </summary>
        public bool isConnectingToInternet()
        {
            ConnectivityManager connectivity = (ConnectivityManager)GetSystemService(Context.ConnectivityService);

            NetworkInfo netInfo = connectivity.ActiveNetworkInfo;

            if (netInfo != null && netInfo.IsConnected)
            {
                return true;
            }
            return false;
        }
    }
}
