using System;
using Plugin;
using Resto.Front.Api;

namespace Example
{
    /// <summary>
    /// Does the POS's part: hands the plug-in a log and the host objects, loads it, and unloads it
    /// when Enter is pressed or input ends.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            PluginContext.Log = new ConsoleLog();
            PluginContext.Operations = new HostOperations();

            var plugin = new EntryPoint();
            Console.WriteLine("Press Enter to unload the plug-in.");
            Console.ReadLine();
            plugin.Dispose();
        }
    }

    /// <summary>
    /// The POS log, written to the console with each line's level.
    /// </summary>
    public sealed class ConsoleLog : ILog
    {
        public void Info(string message) => Console.WriteLine("INFO  " + message);

        public void Warn(string message) => Console.WriteLine("WARN  " + message);

        public void Error(string message) => Console.WriteLine("ERROR " + message);

        public void Error(string message, Exception exception) => Console.WriteLine("ERROR " + message + "\n" + exception);
    }

    /// <summary>
    /// The terminal, terminals group and restaurant that the host runs as.
    /// </summary>
    public sealed class HostOperations : IOperationService
    {
        public ITerminal GetHostTerminal() => new Terminal();

        public ITerminalsGroup GetHostTerminalsGroup() => new TerminalsGroup();

        public IRestaurant GetHostRestaurant() => new Restaurant();

        private sealed class Terminal : ITerminal
        {
            public Guid Id { get; } = Guid.NewGuid();

            public string Name => "Terminal 1";
        }

        private sealed class TerminalsGroup : ITerminalsGroup
        {
            public Guid Id { get; } = Guid.NewGuid();

            public string Name => "Hall";
        }

        private sealed class Restaurant : IRestaurant
        {
            public string Name => "Restaurant";

            public string DepartmentCode => "1";

            public string CompanyName => "Company";

            public Guid DepartmentId { get; } = Guid.NewGuid();
        }
    }
}
