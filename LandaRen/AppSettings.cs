using System;
using System.IO;

namespace LandaRen
{
    /// <summary>
    /// Where the running program lives and where its files are kept.
    /// </summary>
    class AppSettings
    {
        private const string CONFIG_FILE_NAME = "config.xml";

        private static AppSettings _instance;

        private string _currentAppFolder;

        private AppSettings()
        {
            _currentAppFolder = AppDomain.CurrentDomain.BaseDirectory;
            if (!_currentAppFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                _currentAppFolder += Path.DirectorySeparatorChar;
            }
        }

        public static AppSettings GetInstance()
        {
            if (_instance == null)
            {
                _instance = new AppSettings();
            }
            return _instance;
        }

        /// <summary>
        /// The running program's folder, ending in its separator.
        /// </summary>
        public string CurrentAppFolder
        {
            get { return _currentAppFolder; }
            set { _currentAppFolder = value; }
        }

        public static string ConfigFile
        {
            get { return GetInstance().CurrentAppFolder + CONFIG_FILE_NAME; }
        }
    }
}
