namespace Plugin
{
    /// <summary>
    /// Constants for iiko plugins
    /// </summary>
    public static class Consts
    {
        /// <summary>
        /// Plugin license module ID.
        /// </summary>
        public const int PluginLicenseModuleId = 21016318;

        /// <summary>
        /// Sentry DSN.
        /// </summary>
        public const string SentryDsn = "https://SENTRY_PUBLIC_KEY@sentry.example/0";

        /// <summary>
        /// ELK server for tracing plugins.
        /// </summary>
        public const string ElkUrl = "https://logs.example";

        /// <summary>
        /// Release version
        /// </summary>
        public const string ReleaseVersion = "0.32.1.10";

        /// <summary>
        /// Release env variant: dev or prod
        /// </summary>
        public const string ReleaseType = "dev";

        /// <summary>
        /// Project name
        /// </summary>
        public const string ProjectName = "iiko-sailplay";

        /// <summary>
        /// Source name
        /// </summary>
        public const string SourceName = "plugin";

        /// <summary>
        /// Plugin name
        /// </summary>
        public const string PluginName = "Plugin.SailPlayPlugin";
    }
}
