namespace LandaRen
{
    /// <summary>
    /// The client's data of the running session.
    /// </summary>
    class RuntimeData
    {
        private static RuntimeData _instance = new RuntimeData();

        private RuntimeData() { }

        public static RuntimeData GetInstance()
        {
            return _instance;
        }
    }
}
