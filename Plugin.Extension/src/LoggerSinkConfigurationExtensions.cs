/*
 * Lets a Serilog configuration chain call WriteTo.IikoSink(), registering a new IikoSink and
 * returning the LoggerConfiguration for further chaining; the format provider may be left null.
 */
using Serilog;
using Serilog.Configuration;
using System;
using Plugin.Extension.LogEventSinks;

namespace Plugin.Extension
{
    public static class LoggerSinkConfigurationExtensions
    {
        public static LoggerConfiguration IikoSink(
            this LoggerSinkConfiguration loggerConfiguration,
            IFormatProvider formatProvider = null)
        {
            return loggerConfiguration.Sink(
                new IikoSink(
                    formatProvider));
        }
    }
}
