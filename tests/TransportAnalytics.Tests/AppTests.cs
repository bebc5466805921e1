/*
 * Drives the app through the Host class one job per test, with ANDROID_OFFLINE set so that
 * ConnectivityManager reports no active network. Launch restarts the app from its MainLauncher
 * activity. Do types or taps each line in turn and fails on the first line that nothing on the
 * screen answers. The assertions read the text that Host.Render draws, and Shows polls that text
 * for work finished on another thread. ServiceTests reuses Launch, Do and Shows through a static
 * import.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using SQLite;
using TransportAnalytics;
using Xunit;

// The stand-in host keeps one running app, as a phone does.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TransportAnalytics.Tests
{
    // Each job run through the activities as the stand-in host runs them, as a user would at the launcher.
    public class AppTests
    {
        /// <summary>
        /// This runs before each test. The variable is process-wide and ServiceTests clears it, so
        /// each test here sets it again.
        /// </summary>
        public AppTests()
        {
            Environment.SetEnvironmentVariable("ANDROID_OFFLINE", "1");
        }

        internal static Activity Launch()
        {
            // Host.Launch drops whatever the previous test left running, including an open dialog,
            // so each test starts from a fresh Activity1.
            return Host.Launch(typeof(Activity1).Assembly);
        }

        internal static void Do(params string[] lines)
        {
            // The assertion's message is the line itself, so a failure names the step that found
            // nothing on the screen; each line meets the screen the previous one left.
            foreach (string line in lines)
                Assert.True(Host.Input(line), line);
        }

        // Waits for what an answer from the network puts on the screen.
        internal static void Shows(string text)
        {
            // Up to 100 polls 100 ms apart, about ten seconds, before the final assertion reports
            // the screen as it then stands.
            for (int wait = 0; !Host.Render().Contains(text) && wait < 100; wait++)
                Thread.Sleep(100);
            Assert.Contains(text, Host.Render());
        }

        static string[] Ticked()
        {
            // Takes the name before the first colon of each rendered line marked [x], in screen
            // order. Cutting at the colon also drops the carriage return that AppendLine leaves on
            // Windows after splitting at '\n'.
            return Host.Render().Split('\n').Where(l => l.Contains("[x]")).Select(l => l.Substring(0, l.IndexOf(':'))).ToArray();
        }

        [Fact]
        public void LaunchOpensTheGetFeedbackScreen()
        {
            Assert.IsType<Activity1>(Launch());
            Assert.Contains("== Get Feedback ==", Host.Render());
            Assert.Contains("btnSearch: Search", Host.Render());
        }

        [Fact]
        public void EachScreenOpensTheOthersAndFinishesItself()
        {
            Launch();
            Do("buttonAboutApp");
            Assert.IsType<AboutAppActivity>(Host.Screen);
            Do("btnFeedback");
            Assert.IsType<FeedbackActivity>(Host.Screen);
            Do("buttonAboutApp");
            Assert.IsType<AboutAppActivity>(Host.Screen);
            Do("btnGetFeedback");
            Assert.IsType<Activity1>(Host.Screen);
            Do("btnFeedback");
            Assert.IsType<FeedbackActivity>(Host.Screen);
            Do("buttonGiveFeedback");
            Assert.IsType<Activity1>(Host.Screen);
            // Yes closes the app only because every earlier screen finished itself: Host.Closed
            // needs no activity left running.
            Do("btnExit", "Yes");
            Assert.True(Host.Closed);
        }

        [Theory]
        [InlineData(null, "btnExit")]
        [InlineData("buttonAboutApp", "btnExit")]
        [InlineData("btnFeedback", "buttonExit")]
        public void ExitAsksFirstAndNoKeepsTheAppOpen(string screen, string exit)
        {
            Launch();
            if (screen != null)
                Do(screen);
            Do(exit);
            Assert.Contains("[ Exit: Are You Sure! You Want To Exit? ] (Yes) (No)", Host.Render());
            // The dialog is not cancelable, so a label that is not one of its buttons is refused
            // instead of dismissing it, and the screen below is not reached.
            Assert.False(Host.Input("btnSearch"));
            Do("No");
            Assert.Null(Host.Dialog);
            Assert.False(Host.Closed);
            Do(exit, "Yes");
            Assert.True(Host.Closed);
        }

        [Fact]
        public void SearchNeedsEightCharactersBesideSpacesAndTheInternet()
        {
            Launch();
            // KA 01 AB 1 has seven characters besides spaces and is refused; KA 01 AB 12 has eight
            // and gets as far as the connection check, which fails offline.
            Do("editVehicleNumber KA 01 AB 1", "btnSearch");
            Assert.Contains("Please Enter Valid Vehicle Number", Host.Render());
            // OK dismisses the message, since Host.Input answers only the dialog while one is
            // shown.
            Do("OK", "editVehicleNumber KA 01 AB 12", "btnSearch");
            Assert.Contains("May be your internet connection is not working.", Host.Render());
        }

        [Fact]
        public void APraiseUnticksAllOthersAndAComplaintUnticksThePraises()
        {
            Launch();
            // Charge and Molestation are complaints, and ticking Average, a praise, clears both of
            // them; a later praise clears Average in turn.
            Do("btnFeedback", "checkBoxCharge", "checkBoxMolestation", "checkBoxAverage");
            Assert.Equal(new[] { "checkBoxAverage" }, Ticked());
            Do("checkBoxOutstanding");
            Assert.Equal(new[] { "checkBoxOutstanding" }, Ticked());
            // Ticking a complaint clears Outstanding, and complaints can be ticked together.
            Do("checkBoxMeter", "checkBoxRefusal");
            Assert.Equal(new[] { "checkBoxMeter", "checkBoxRefusal" }, Ticked());
        }

        [Fact]
        public void SubmitChecksTheFormAndStoresFeedbackOnThePhoneWhileOffline()
        {
            Launch();
            Do("btnFeedback", "checkBoxRashDriving", "editVehicleNumber KA01AB1", "buttonSubmit");
            Assert.Contains("Please Enter Valid Vehicle Number", Host.Render());
            // Rash driving stayed ticked after the refused submit, so this second tap unticks it
            // and leaves nothing selected.
            Do("OK", "checkBoxRashDriving", "editVehicleNumber KA 01 OFF 1", "buttonSubmit");
            Assert.Contains("You have not selected any feedback.", Host.Render());
            // The ticks stay after the success, so the next buttonSubmit stores the same feedback
            // a second time.
            Do("OK", "checkBoxRashDriving", "checkBoxMisbehaving", "buttonSubmit");
            Assert.Contains("[ Success: Thanks For Your Feedback ]", Host.Render());
            Do("OK", "buttonSubmit");  // once more, within the same second
            Assert.Contains("[ Success: Thanks For Your Feedback ]", Host.Render());
            // The stored vehicle number has lost its spaces, so KA 01 OFF 1 is looked up as
            // KA01OFF1.
            using (var db = new SQLiteConnection(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "localData.db")))
            {
                tempData[] rows = db.Table<tempData>().Where(r => r.vehicleNumber == "KA01OFF1").ToArray();
                // Rows are deleted before the assertions, so a failing run still leaves none for
                // the next run to count.
                foreach (tempData stored in rows)
                    db.Delete(stored);
                Assert.Equal(2, rows.Length);
                tempData row = rows[0];
                Assert.True(row.Rash_Driving && row.Misbehaving);
                Assert.False(row.Acess_Fare || row.Good || row.Outstanding);
                // TelephonyManager here gives the machine name as DeviceId, and that is what the
                // app stored as imei.
                Assert.Equal(Environment.MachineName, row.imei);
            }
        }
    }
}
