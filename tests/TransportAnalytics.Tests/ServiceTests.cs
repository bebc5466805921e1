/*
 * Runs the jobs that need the web service against BrilaraService.Program, started in-process on a
 * loopback port, with the device reported online. ServiceReplacement is an xUnit class fixture, so
 * one listener serves every test in ServiceTests. That listener keeps all the feedback it receives
 * in memory until it is disposed, which is why each test uses its own vehicle numbers. The tests
 * choose the service address through BRILARA_SERVICE_URL and drive the screens with Launch, Do and
 * Shows from AppTests. They wait with Shows because the service's answers reach the screen from
 * another thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using SQLite;
using Xunit;
using static TransportAnalytics.Tests.AppTests;

namespace TransportAnalytics.Tests
{
    public sealed class ServiceReplacement : IDisposable
    {
        readonly HttpListener listener;

        public ServiceReplacement()
        {
            // Listen starts the background thread that answers requests and returns the started
            // listener, which Dispose closes.
            listener = BrilaraService.Program.Listen("http://127.0.0.1:" + FreePort() + "/");
        }

        /// <summary>
        /// The prefix ends in a slash and HttpListener serves any path under it, so Service.asmx
        /// only shapes the address.
        /// </summary>
        public string Url { get { return listener.Prefixes.Single() + "Service.asmx"; } }

        internal static int FreePort()
        {
            // Port 0 makes the system pick an unused port. The socket is stopped at once so that
            // the number can be handed to HttpListener or used as an address where nothing
            // listens.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        /// <summary>
        /// Closing the listener makes IsListening false, which ends the answering loop in Listen.
        /// </summary>
        public void Dispose() { listener.Close(); }
    }

    // The jobs that talk to the web service, online, with its replacement started on a free loopback port.
    public class ServiceTests : IClassFixture<ServiceReplacement>
    {
        readonly ServiceReplacement service;

        /// <summary>
        /// This runs before each test. AppTests sets ANDROID_OFFLINE and the variables are
        /// process-wide, so it is cleared here to report a connected network.
        /// </summary>
        public ServiceTests(ServiceReplacement service)
        {
            this.service = service;
            Environment.SetEnvironmentVariable("ANDROID_OFFLINE", null);
            Environment.SetEnvironmentVariable("BRILARA_SERVICE_URL", service.Url);
        }

        static string Row(int row, int col)
        {
            // Single fails when no line, or more than one, starts with that id. TrimEnd drops the
            // carriage return that AppendLine leaves on Windows after splitting at '\n'.
            return Host.Render().Split('\n').Single(l => l.StartsWith("tvRow" + row + "Col" + col + ":")).TrimEnd();
        }

        /// <summary>
        /// Starts and ends on the Get Feedback screen, since buttonGiveFeedback goes back to
        /// Activity1. Shows waits for the success dialog, which appears only after the service
        /// answers.
        /// </summary>
        static void Submit(string vehicleNumber, params string[] boxes)
        {
            Do("btnFeedback", "editVehicleNumber " + vehicleNumber);
            Do(boxes);
            Do("buttonSubmit");
            Shows("[ Success: Thanks For Your Feedback ]");
            Do("OK", "buttonGiveFeedback");
        }

        [Fact]
        public void SubmitOnlineIsCountedByTheRatingAndEachCategory()
        {
            Launch();
            // Two complaints in one feedback and one praise in the next. The service sums praises
            // minus complaints per feedback, so (0 − 2) + (1 − 0) = −1, shown in red.
            Submit("KA 05 ON 0001", "checkBoxCharge", "checkBoxMeter");
            Submit("KA 05 ON 0001", "checkBoxGood");
            Do("editVehicleNumber KA 05 ON 0001", "btnSearch");
            Shows("tvRow2Col2: -1 (Red)");
            Assert.Equal("tvRow2Col2: -1 (Red)", Row(2, 2));
            // The rows from row 3 on follow the service's category order, fare first; complaint
            // rows are LightPink and praise rows LightGreen. Row 5 is refusal to go, ticked in 0
            // of the 2 feedbacks, and row 12 is the tenth category, good.
            Assert.Equal("tvRow3Col2: 1 Out of 2 on LightPink", Row(3, 2));
            Assert.Equal("tvRow5Col2: 0 Out of 2 on LightPink", Row(5, 2));
            Assert.Equal("tvRow12Col2: 1 Out of 2 on LightGreen", Row(12, 2));
            // Without spaces this is the same vehicle. A third feedback ticking Average lifts the
            // rating to −1 + 1 = 0, shown in green, and row 11, average, counts 1 of 3.
            Submit("KA05ON0001", "checkBoxAverage");
            Do("editVehicleNumber KA05ON0001", "btnSearch");
            Shows("tvRow2Col2: 0 (Green)");
            Assert.Equal("tvRow2Col2: 0 (Green)", Row(2, 2));
            Assert.Equal("tvRow11Col2: 1 Out of 3 on LightGreen", Row(11, 2));
        }

        [Fact]
        public void SearchOfAVehicleWithoutFeedbackSaysSoAndHidesTheRows()
        {
            Launch();
            Submit("KA05ON0002", "checkBoxGood");
            Do("editVehicleNumber KA05ON0002", "btnSearch");
            Shows("tvRow2Col2: 1 (Green)");
            // The earlier results stay in their rows, marked hidden, while row 1 says that the
            // searched vehicle has no feedback. Row 15, outstanding, still holds 0 of 1 from
            // KA05ON0002.
            Do("editVehicleNumber KA05NONE01", "btnSearch");
            Shows("Sorry!");
            Assert.StartsWith("tvRow1Col1: Sorry! Feedback for this vehicle is not available.", Row(1, 1));
            Assert.Equal("tvRow2Col2: 1 (Green) (hidden)", Row(2, 2));
            Assert.Equal("tvRow15Col2: 0 Out of 1 on LightGreen (hidden)", Row(15, 2));
        }

        // The tap returns while the network holds the call, and the screen says so when the network drops it.
        static void AnswersAtOnceAndSaysWhenTheNetworkDrops(string tap, string says)
        {
            var network = new TcpListener(IPAddress.Loopback, 0);  // takes the call and never answers
            network.Start();
            Environment.SetEnvironmentVariable("BRILARA_SERVICE_URL", "http://" + network.LocalEndpoint + "/Service.asmx");
            try
            {
                // Do runs on a pool thread, so a tap that blocks on the network fails this
                // assertion after five seconds instead of hanging the test.
                Assert.True(Task.Run(() => Do(tap)).Wait(5000), tap + " waits for the network");
            }
            finally
            {
                // Stopping the listener closes the connection waiting in its queue, so the app's
                // call fails and its error can reach the screen. The finally block stops it even
                // when the tap timed out.
                network.Stop();
            }
            Shows(says);
        }

        [Fact]
        public void SearchAndSubmitOnASlowNetworkKeepTheScreenAnsweringAndSayWhenTheNetworkDrops()
        {
            Launch();
            Do("editVehicleNumber KA05ON0003");
            AnswersAtOnceAndSaysWhenTheNetworkDrops("btnSearch", "[ Oops!!: Error in connection. ]");
            // OK first dismisses the search's error dialog, and then the feedback form is filled.
            Do("OK", "btnFeedback", "editVehicleNumber KA05ON0003", "checkBoxGood");
            AnswersAtOnceAndSaysWhenTheNetworkDrops("buttonSubmit", "[ Oops!!: Some Error Occurred!! ]");
        }

        [Fact]
        public void FeedbackGivenOfflineIsSentAtTheNextLaunchOnline()
        {
            string vehicle = "KA05OFF" + Environment.TickCount;  // apart from any feedback stored by an earlier run
            Environment.SetEnvironmentVariable("ANDROID_OFFLINE", "1");
            Launch();
            Submit(vehicle, "checkBoxMidway");
            string db = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "localData.db");
            // Each call opens a new connection to the app's local database and counts only this
            // run's vehicle.
            Func<int> stored = () => { using (var c = new SQLiteConnection(db)) return c.Table<tempData>().Count(r => r.vehicleNumber == vehicle); };
            Assert.Equal(1, stored());
            Environment.SetEnvironmentVariable("ANDROID_OFFLINE", null);
            // Online, but nothing listens at the service's address: the app runs on and keeps the feedback.
            // The test host outlives a thread's unhandled exception, which would close the app on a phone.
            Exception crash = null;
            UnhandledExceptionEventHandler crashes = (sender, e) => crash = (Exception)e.ExceptionObject;
            AppDomain.CurrentDomain.UnhandledException += crashes;
            // A port just freed, where nothing listens, so the app's requests are refused.
            Environment.SetEnvironmentVariable("BRILARA_SERVICE_URL", "http://127.0.0.1:" + ServiceReplacement.FreePort() + "/Service.asmx");
            Launch();
            Do("editVehicleNumber " + vehicle, "btnSearch");
            Shows("[ Oops!!: Error in connection. ]");
            AppDomain.CurrentDomain.UnhandledException -= crashes;
            // Null means no thread of the app ended with an unhandled exception while the sends
            // failed.
            Assert.Null(crash);
            Assert.Equal(1, stored());
            Environment.SetEnvironmentVariable("BRILARA_SERVICE_URL", service.Url);
            Launch();
            Do("btnFeedback", "buttonGiveFeedback");  // the screen starts again while the first start sends
            // This allows up to about ten seconds for the launch to send the stored feedback and
            // remove it from the phone.
            for (int wait = 0; stored() > 0 && wait < 100; wait++)
                Thread.Sleep(100);
            Assert.Equal(0, stored());
            Do("editVehicleNumber " + vehicle, "btnSearch");
            // Row 6 is left midway. 1 of 1 means the feedback reached the service exactly once,
            // though Activity1 started twice; a second send would show 2 of 2.
            Shows("tvRow6Col2: 1 Out of 1 on LightPink");
            Assert.Equal("tvRow6Col2: 1 Out of 1 on LightPink", Row(6, 2));
        }
    }
}
