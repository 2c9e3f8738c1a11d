namespace LandaRen
{
    /// <summary>
    /// The fields every request to the server carries.
    /// </summary>
    public abstract class AbstractRequestRecord
    {
        /// <summary>
        /// Every field is a plain string with no checks or conversion, and fields left unset stay
        /// null. Times and the checksum are held as text in whatever form the caller supplies.
        /// </summary>
        private string _action;
        private string _userID;
        private string _projectID;
        private string _logTime;
        private string _myTime;
        private string _filecrc32;
        private string _cachedigest;
        private string _notice;

        public string Action
        {
            get { return _action; }
            set { _action = value; }
        }

        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        public string ProjectID
        {
            get { return _projectID; }
            set { _projectID = value; }
        }

        public string LogTime
        {
            get { return _logTime; }
            set { _logTime = value; }
        }

        public string MyTime
        {
            get { return _myTime; }
            set { _myTime = value; }
        }

        public string Filecrc32
        {
            get { return _filecrc32; }
            set { _filecrc32 = value; }
        }

        public string Cachedigest
        {
            get { return _cachedigest; }
            set { _cachedigest = value; }
        }

        public string Notice
        {
            get { return _notice; }
            set { _notice = value; }
        }
    }
}
