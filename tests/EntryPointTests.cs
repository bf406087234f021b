/*
 * Each test loads the plug-in against the example host's operations and a log that records every
 * line, then checks what was written and in what order. The constructor resets the static
 * PluginContext before each test; xUnit builds a new class instance per test, so every test starts
 * with an empty log. The Serilog sink test builds its own logger, yet its output still lands in
 * the same recorded lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using Plugin;
using Plugin.Extensions;
using Resto.Front.Api;
using Sentry;
using Serilog;
using Xunit;

// PluginContext and Serilog's Log are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Loads and unloads the plug-in as the POS does, with the example host's operations.
    /// </summary>
    public class EntryPointTests
    {
        private readonly RecordingLog log = new RecordingLog();

        public EntryPointTests()
        {
            PluginContext.Log = log;
            PluginContext.Operations = new HostOperations();
        }

        [Fact]
        public void LoadStartsSailPlayThenWarnsStartProject()
        {
            using (new EntryPoint())
            {
                var started = log.Lines.FindIndex(line => line.StartsWith("Info SailPlay started"));
                var project = log.Lines.FindIndex(line => line.StartsWith("Warn Start project:"));
                // Passes only when both lines exist and the start comes first: with started 2 and
                // project 5 the range is 0..4. A missing project line gives -1, an empty range, so
                // the test fails.
                Assert.InRange(started, 0, project - 1);
            }
        }

        [Fact]
        public void UnloadStopsSailPlayBeforePluginStoppedComesLast()
        {
            new EntryPoint().Dispose();

            // The upper bound Count - 2 makes "SailPlay stopped." present and never the last line.
            Assert.InRange(log.Lines.IndexOf("Info SailPlay stopped."), 0, log.Lines.Count - 2);
            Assert.Equal("Info Plugin stopped.", log.Lines.Last());
        }

        [Fact]
        public void LoadWithoutOperationsLogsTheExceptionAndStillUnloads()
        {
            PluginContext.Operations = null;

            var plugin = new EntryPoint();
            // The " | NullReferenceException" suffix comes from RecordingLog's two-argument Error,
            // so the exception must reach the log as an exception, not as message text.
            Assert.Contains(log.Lines, line => line.StartsWith("Error ") && line.EndsWith(" | NullReferenceException"));

            plugin.Dispose();
            Assert.Equal("Info Plugin stopped.", log.Lines.Last());
        }

        [Fact]
        public void IikoSinkRoutesEachLevel()
        {
            var logger = new LoggerConfiguration().WriteTo.IikoSink().CreateLogger();

            logger.Error(new InvalidOperationException(), "with exception");
            logger.Error("without exception");
            logger.Information("information");
            logger.Warning("warning");
            logger.Fatal("fatal");
            logger.Fatal(new InvalidOperationException(), "fatal with exception");
            logger.Warning(new InvalidOperationException("cause"), "warning with exception");

            // Fatal is expected as Error. Errors keep the exception through the two-argument
            // overload, while a warning carries it as text after a newline.
            Assert.Equal(new[]
            {
                "Error with exception | InvalidOperationException", "Error without exception",
                "Info information", "Warn warning", "Error fatal",
                "Error fatal with exception | InvalidOperationException",
                "Warn warning with exception" + Environment.NewLine + "System.InvalidOperationException: cause"
            }, log.Lines);
        }

        [Fact]
        public void SentryCapturesWarningButNotInformation()
        {
            using (new EntryPoint())
            {
                // Information leaves the last Sentry event id unchanged and Warning changes it, so
                // while the plug-in is loaded the Sentry event threshold must sit above
                // Information and at or below Warning.
                var before = SentrySdk.LastEventId;
                Log.Information("information");
                Assert.Equal(before, SentrySdk.LastEventId);

                Log.Warning("warning");
                Assert.NotEqual(before, SentrySdk.LastEventId);
            }
        }
    }

    /// <summary>
    /// The POS log, kept as "Level message" lines.
    /// </summary>
    public sealed class RecordingLog : ILog
    {
        public List<string> Lines { get; } = new List<string>();

        public void Info(string message) => Lines.Add("Info " + message);

        public void Warn(string message) => Lines.Add("Warn " + message);

        public void Error(string message) => Lines.Add("Error " + message);

        /// <summary>
        /// Only the exception's type name is kept, and the tests match on it.
        /// </summary>
        public void Error(string message, Exception exception) =>
            Lines.Add("Error " + message + " | " + exception.GetType().Name);
    }
}
