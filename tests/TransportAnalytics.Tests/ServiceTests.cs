using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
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
            listener = BrilaraService.Program.Listen("http://127.0.0.1:" + FreePort() + "/");
        }

        public string Url { get { return listener.Prefixes.Single() + "Service.asmx"; } }

        internal static int FreePort()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        public void Dispose() { listener.Close(); }
    }

    // The jobs that talk to the web service, online, with its replacement started on a free loopback port.
    public class ServiceTests : IClassFixture<ServiceReplacement>
    {
        public ServiceTests(ServiceReplacement service)
        {
            Environment.SetEnvironmentVariable("ANDROID_OFFLINE", null);
            Environment.SetEnvironmentVariable("BRILARA_SERVICE_URL", service.Url);
        }

        static string Row(int row, int col)
        {
            return Host.Render().Split('\n').Single(l => l.StartsWith("tvRow" + row + "Col" + col + ":")).TrimEnd();
        }

        static void Submit(string vehicleNumber, params string[] boxes)
        {
            Do("btnFeedback", "editVehicleNumber " + vehicleNumber);
            Do(boxes);
            Do("buttonSubmit");
            Assert.Contains("[ Success: Thanks For Your Feedback ]", Host.Render());
            Do("OK", "buttonGiveFeedback");
        }

        [Fact]
        public void SubmitOnlineIsCountedByTheRatingAndEachCategory()
        {
            Launch();
            Submit("KA 05 ON 0001", "checkBoxCharge", "checkBoxMeter");
            Submit("KA 05 ON 0001", "checkBoxGood");
            Do("editVehicleNumber KA 05 ON 0001", "btnSearch");
            Assert.Equal("tvRow2Col2: -1 (Red)", Row(2, 2));
            Assert.Equal("tvRow3Col2: 1 Out of 2 on LightPink", Row(3, 2));
            Assert.Equal("tvRow5Col2: 0 Out of 2 on LightPink", Row(5, 2));
            Assert.Equal("tvRow12Col2: 1 Out of 2 on LightGreen", Row(12, 2));
            Submit("KA05ON0001", "checkBoxAverage");
            Do("editVehicleNumber KA05ON0001", "btnSearch");
            Assert.Equal("tvRow2Col2: 0 (Green)", Row(2, 2));
            Assert.Equal("tvRow11Col2: 1 Out of 3 on LightGreen", Row(11, 2));
        }

        [Fact]
        public void SearchOfAVehicleWithoutFeedbackSaysSoAndHidesTheRows()
        {
            Launch();
            Submit("KA05ON0002", "checkBoxGood");
            Do("editVehicleNumber KA05ON0002", "btnSearch", "editVehicleNumber KA05NONE01", "btnSearch");
            Assert.StartsWith("tvRow1Col1: Sorry! Feedback for this vehicle is not available.", Row(1, 1));
            Assert.Equal("tvRow2Col2: 1 (Green) (hidden)", Row(2, 2));
            Assert.Equal("tvRow15Col2: 0 Out of 1 on LightGreen (hidden)", Row(15, 2));
        }

        [Fact]
        public void SearchWhenTheServiceCannotBeReachedSaysErrorInConnection()
        {
            // Launched offline, so that no stored feedback is sent at start to the address where nothing listens.
            Environment.SetEnvironmentVariable("ANDROID_OFFLINE", "1");
            Launch();
            Environment.SetEnvironmentVariable("ANDROID_OFFLINE", null);
            Environment.SetEnvironmentVariable("BRILARA_SERVICE_URL", "http://127.0.0.1:" + ServiceReplacement.FreePort() + "/Service.asmx");
            Do("editVehicleNumber KA05ON0003", "btnSearch");
            Assert.Contains("[ Oops!!: Error in connection. ]", Host.Render());
        }

        [Fact]
        public void FeedbackGivenOfflineIsSentAtTheNextLaunchOnline()
        {
            string vehicle = "KA05OFF" + Environment.TickCount;  // apart from any feedback stored by an earlier run
            Environment.SetEnvironmentVariable("ANDROID_OFFLINE", "1");
            Launch();
            Submit(vehicle, "checkBoxMidway");
            string db = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "localData.db");
            Func<int> stored = () => { using (var c = new SQLiteConnection(db)) return c.Table<tempData>().Count(r => r.vehicleNumber == vehicle); };
            Assert.Equal(1, stored());
            Environment.SetEnvironmentVariable("ANDROID_OFFLINE", null);
            Launch();
            for (int wait = 0; stored() > 0 && wait < 100; wait++)
                Thread.Sleep(100);
            Assert.Equal(0, stored());
            Do("editVehicleNumber " + vehicle, "btnSearch");
            Assert.Equal("tvRow6Col2: 1 Out of 1 on LightPink", Row(6, 2));
        }
    }
}
