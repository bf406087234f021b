using System;
using System.Collections.Generic;
using Serilog;

namespace Plugin.SailPlay
{
    /// <summary>
    /// Starts and stops the SailPlay module.
    /// </summary>
    public static class Main
    {
        /// <summary>
        /// Subscriptions the module opens go on <paramref name="subscriptions"/>; the plugin disposes
        /// them on unload.
        /// </summary>
        public static void Run(Stack<IDisposable> subscriptions, string projectName, string releaseType,
            string releaseVersion)
        {
            Log.Information("SailPlay started: project {ProjectName}, version {ReleaseVersion}, env {ReleaseType}",
                projectName, releaseVersion, releaseType);
        }

        public static void Stop()
        {
            Log.Information("SailPlay stopped.");
        }
    }
}
