using SQLite;

namespace TransportAnalytics
{
    // A feedback kept on the phone while offline, sent to the service at the next launch online.
    public class tempData
    {
        // The key: two feedbacks can be given within the same second, which is all that timeStamp tells apart.
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }
        public string vehicleNumber { get; set; }
        /// <summary>
        /// Eight complaints, then five praises from Average to Outstanding: the same flags, in the
        /// same order, that the service replacement reads from VehicleSaveFeedback.
        /// </summary>
        public bool Acess_Fare { get; set; }
        public bool Not_Going_Meter { get; set; }
        public bool Refusal_To_Go { get; set; }
        public bool Left_Midway { get; set; }
        public bool Overloading { get; set; }
        public bool Rash_Driving { get; set; }
        public bool Misbehaving { get; set; }
        public bool Molesation { get; set; }
        public bool Average { get; set; }
        public bool Good { get; set; }
        public bool VeryGood { get; set; }
        public bool Excellent { get; set; }
        public bool Outstanding { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string imei { get; set; }
        public string timeStamp { get; set; }
    }
}
