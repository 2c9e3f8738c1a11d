using System.IO;

namespace LandaRen
{
    /// <summary>
    /// The client's state; its first GetInstance call configures logging and loads the configuration.
    /// </summary>
    class ClientMgr
    {
        public const string Comm_Landaren = "Landaren";

        private static ClientMgr _instance;

        private string _defServer = "localhost";
        private string _lang = "";

        private ClientMgr() { }

        public static ClientMgr GetInstance()
        {
            if (_instance == null)
            {
                // The instance is stored before the load, which calls GetInstance again.
                _instance = new ClientMgr();
                _instance.Initialize();
            }
            return _instance;
        }

        private void Initialize()
        {
            log4net.Config.XmlConfigurator.Configure(new FileInfo(typeof(ClientMgr).Assembly.Location + ".config"));
            Configuration.GetInstance().LoadConfiguration();
        }

        public string DefServer
        {
            get { return _defServer; }
            set { _defServer = value; }
        }

        public string Lang
        {
            get { return _lang; }
            set { _lang = value; }
        }
    }
}
