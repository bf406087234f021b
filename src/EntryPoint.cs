/*
 * Serves as the front-office plugin entry point: the constructor sets up logging and the plugin
 * context, initializes the view session, then starts SailPlay, which pushes its disposables onto a
 * shared stack. Dispose undoes this in reverse: it stops SailPlay, disposes the stacked
 * subscriptions, shuts down the view session and flushes Serilog. Failures at any step are logged
 * to the host log, not rethrown, so neither startup nor shutdown throws from these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Awesome.Iiko.ViewSession;
using JetBrains.Annotations;
using Plugin.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Serilog;

namespace Plugin
{
    [UsedImplicitly]
    [PluginLicenseModuleId(Consts.PluginLicenseModuleId)]
    public sealed class EntryPoint : IFrontPlugin
    {
        /// <summary>
        /// Filled by SailPlay.Main.Run; being a stack, Dispose releases items last-in-first-out.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;

        public EntryPoint()
        {
            subscriptions = new Stack<IDisposable>();

            // Any exception here skips the remaining startup steps and is only written to the host
            // log.
            try
            {
                // Must come first: the Serilog logger is needed by the Log.Warning below, and
                // PluginContext is initialized before Run.
                InitializeComponents();

                ViewSession.Initialize();

                SailPlay.Main.Run(subscriptions, Consts.ProjectName, Consts.ReleaseType, Consts.ReleaseVersion);

                // Logged as Warning so it reaches Sentry, whose MinimumEventLevel is Warning, and
                // goes to the host log's Warn through IikoSink.
                Log.Warning("Start project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}",
                    Consts.ProjectName, Consts.ReleaseVersion, Consts.ReleaseType);
            }
            catch (Exception exception)
            {
                PluginContext.Log.Error(exception.Message, exception);
            }
        }

        private void InitializeComponents()
        {
            InitializeLogger();
            SailPlay.PluginContext.Initialize(Consts.ReleaseType);
        }

        private static void InitializeLogger()
        {
            Log.Logger = new LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", Consts.ProjectName)
                .Enrich.WithProperty("SourceName", Consts.SourceName)
                .Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion)
                .Enrich.WithProperty("ReleaseType", Consts.ReleaseType)
                .WriteTo.Sentry(item =>
                {
                    item.Dsn = Consts.SentryDsn;
                    item.SendDefaultPii = true;
                    item.StackTraceMode = Sentry.StackTraceMode.Enhanced;
                    // Information and above become breadcrumbs, keeping up to 200, attached to
                    // later Warning-or-higher events sent to Sentry.
                    item.MaxBreadcrumbs = 200;
                    item.Environment = Consts.ReleaseType;
                    item.Release = Consts.ReleaseVersion;
                    item.MinimumBreadcrumbLevel = Serilog.Events.LogEventLevel.Information;
                    item.MinimumEventLevel = Serilog.Events.LogEventLevel.Warning;

                    // Reads host terminal data now, so the tags are fixed for the life of this
                    // logger.
                    AddIikoTags(item);
                })
                .WriteTo.IikoSink()
                .CreateLogger();
        }

        /// <summary>
        /// Each tag value is null when the host call returns null, because of the null-conditional
        /// access.
        /// </summary>
        private static void AddIikoTags(Sentry.Serilog.SentrySerilogOptions item)
        {
            var hostTerminal = PluginContext.Operations.GetHostTerminal();
            item.DefaultTags.Add("TerminalId", hostTerminal?.Id.ToString());
            item.DefaultTags.Add("TerminalName", hostTerminal?.Name);

            var hostTerminalsGroup = PluginContext.Operations.GetHostTerminalsGroup();
            item.DefaultTags.Add("TerminalsGroupId", hostTerminalsGroup?.Id.ToString());
            item.DefaultTags.Add("TerminalsGroupName", hostTerminalsGroup?.Name);

            var hostRestaurant = PluginContext.Operations.GetHostRestaurant();
            item.DefaultTags.Add("RestaurantName", hostRestaurant?.Name);
            item.DefaultTags.Add("DepartmentCode", hostRestaurant?.DepartmentCode);
            item.DefaultTags.Add("CompanyName", hostRestaurant?.CompanyName);
            item.DefaultTags.Add("DepartmentId", hostRestaurant?.DepartmentId.ToString());
        }

        public void Dispose()
        {
            try
            {
                // An InvalidComObjectException is ignored; any other error is logged and shutdown
                // continues.
                SailPlay.Main.Stop();
            }
            catch (System.Runtime.InteropServices.InvalidComObjectException)
            {
            }
            catch (Exception error)
            {
                PluginContext.Log.Error(error.Message, error);
            }

            // Each Dispose is caught separately, so one failure does not leave later subscriptions
            // undisposed.
            while (subscriptions.Any())
            {
                try
                {
                    subscriptions.Pop().Dispose();
                }
                catch (System.Runtime.InteropServices.InvalidComObjectException)
                {
                }
                catch (Exception error)
                {
                    PluginContext.Log.Error(error.Message, error);
                }
            }

            try
            {
                ViewSession.Shutdown();
            }
            catch (Exception error)
            {
                PluginContext.Log.Error(error.Message, error);
            }

            // Placed after the other steps so errors logged during them are still flushed.
            Log.CloseAndFlush();

            // Uses the host log directly because the Serilog logger is closed by now.
            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
