/*
 * Adds a WriteTo.IikoSink() option to Serilog configuration that registers an IikoSink forwarding
 * rendered events to the host plugin log, using the optional format provider when rendering
 * messages.
 */
using Plugin.LogEventSinks;
using Serilog;
using Serilog.Configuration;
using System;

namespace Plugin.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="LoggerSinkConfiguration"/>.
    /// </summary>
    public static class LoggerSinkConfigurationExtensions
    {
        /// <summary>
        /// Create WriteTo.IikoSink. 
        /// </summary>
        public static LoggerConfiguration IikoSink(
          this LoggerSinkConfiguration loggerConfiguration,
          IFormatProvider formatProvider = null)
        {
            return loggerConfiguration.Sink(new IikoSink(formatProvider));
        }
    }
}
