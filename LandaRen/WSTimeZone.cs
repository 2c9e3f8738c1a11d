namespace LandaRen
{
    /// <summary>
    /// A Windows time zone id with its display name and the zone string a work schedule names it by.
    /// </summary>
    class WSTimeZone
    {
        private string _id;
        private string _displayName;
        private string _timeZoneStr;

        public WSTimeZone(string id, string displayName, string timeZoneStr)
        {
            _id = id;
            _displayName = displayName;
            _timeZoneStr = timeZoneStr;
        }

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string TimeZoneStr
        {
            get { return _timeZoneStr; }
            set { _timeZoneStr = value; }
        }
    }
}
