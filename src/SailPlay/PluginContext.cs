namespace Plugin.SailPlay
{
    /// <summary>
    /// State of the SailPlay module for the current plugin run.
    /// </summary>
    public static class PluginContext
    {
        /// <summary>
        /// Release env variant the module runs under: dev or prod.
        /// </summary>
        public static string ReleaseType { get; private set; }

        public static void Initialize(string releaseType)
        {
            ReleaseType = releaseType;
        }
    }
}
