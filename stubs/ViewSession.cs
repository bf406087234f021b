// Stand-in for Awesome.Iiko.ViewSession, the library that runs a plug-in's windows inside the POS,
// which no registry serves. It shows no window: it only logs that the session starts and ends.
using Serilog;

namespace Awesome.Iiko.ViewSession
{
    public static class ViewSession
    {
        public static void Initialize()
        {
            Log.Information("ViewSession initialized.");
        }

        public static void Shutdown()
        {
            Log.Information("ViewSession shut down.");
        }
    }
}
