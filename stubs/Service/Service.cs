// Replacement of the app's SOAP web service (web reference in.org.brilara, class Service), which can't be
// reached from here: it answers the SOAP 1.1 requests that the proxy sends for OverAllRate,
// VehicleRecieveFeedback and VehicleSaveFeedback, and a SOAP fault for any request it can't answer.
// It keeps the feedback it is sent in memory and computes each answer from it.
// Usage: mono Service.exe http://127.0.0.1:PORT/
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace BrilaraService
{
    public static class Program
    {
        static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace service = "http://tempuri.org/";

        // Each category: its flag in VehicleSaveFeedback, its count in feedbackData. 8 complaints, then 5 praises.
        static readonly string[][] categories =
        {
            new[] { "Acess_Fare", "fareCharges" }, new[] { "Not_Going_Meter", "notByMeter" },
            new[] { "Refusal_To_Go", "refusalToGo" }, new[] { "Left_Midway", "leftMidway" },
            new[] { "Overloading", "overloading" }, new[] { "Rash_Driving", "rashDriving" },
            new[] { "Misbehaving", "misbehaving" }, new[] { "Molesation", "molestation" },
            new[] { "Average", "average" }, new[] { "Good", "good" }, new[] { "VeryGood", "veryGood" },
            new[] { "Excellent", "excellent" }, new[] { "Outstanding", "outstanding" },
        };
        const int complaints = 8;

        // The categories that each feedback ticked, by vehicle number.
        static readonly List<KeyValuePair<string, bool[]>> feedback = new List<KeyValuePair<string, bool[]>>();

        static void Main(string[] args)
        {
            Listen(args[0]);
            Console.WriteLine("Listening on " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Listen(string prefix)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try { Answer(listener.GetContext()); }
                    catch (HttpListenerException) { }
                    catch (ObjectDisposedException) { }
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        static void Answer(HttpListenerContext context)
        {
            XElement answer;
            try
            {
                // The operation is read from the body's first element and the SOAPAction header is
                // ignored, whereas an ASP.NET .asmx service routes on that header by default.
                XElement request = XDocument.Load(context.Request.InputStream).Root.Element(soap + "Body").Elements().First();
                string operation = request.Name.LocalName;
                answer = new XElement(service + (operation + "Response"), new XElement(service + (operation + "Result"), Operate(operation, request)));
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                answer = new XElement(soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", e.Message));
            }
            var envelope = new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body", answer));
            byte[] body = Encoding.UTF8.GetBytes(new XDeclaration("1.0", "utf-8", null) + envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        static object Operate(string operation, XElement request)
        {
            string vehicleNumber = (string)request.Element(service + "vehicleNumber");
            if (vehicleNumber == null)
                throw new ArgumentException(operation + " needs a vehicleNumber");
            bool[][] ofVehicle;
            lock (feedback)
                ofVehicle = feedback.Where(f => f.Key == vehicleNumber).Select(f => f.Value).ToArray();
            switch (operation)
            {
                case "VehicleSaveFeedback":
                    bool[] ticked = categories.Select(c => (bool?)request.Element(service + c[0]) ?? throw new ArgumentException(operation + " needs " + c[0])).ToArray();
                    lock (feedback)
                        feedback.Add(new KeyValuePair<string, bool[]>(vehicleNumber, ticked));
                    return "Data Saved";
                case "OverAllRate":
                    if (ofVehicle.Length == 0)
                        return "Data Not Found";
                    return ofVehicle.Sum(f => f.Skip(complaints).Count(t => t) - f.Take(complaints).Count(t => t)).ToString();
                case "VehicleRecieveFeedback":
                    return new[] { new XElement(service + "totalCount", ofVehicle.Length) }
                        .Concat(categories.Select((c, i) => new XElement(service + c[1], ofVehicle.Count(f => f[i]))));
                default:
                    throw new NotSupportedException("The service has no operation " + operation);
            }
        }
    }
}
