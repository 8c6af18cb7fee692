/*
 * Checks the plugin's start and stop against a till log that records every call: EntryPoint's
 * construction and Dispose, both with and without host operations. It also checks how IikoSink
 * maps Serilog levels onto till log calls. The constructor gives each test its own empty
 * RecordingLog and clears Operations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin;
using Plugin.Extension;
using Resto.Front.Api;
using Serilog;
using Xunit;

namespace Tests
{
    /// <summary>
    /// PluginContext and Serilog's Log are static, so these tests share one class and run one at a time.
    /// </summary>
    public class EntryPointTests
    {
        private sealed class RecordingLog : ILog
        {
            /// <summary>
            /// Keeps the calls in order with a level name, so a test can compare the whole sequence
            /// rather than only check membership.
            /// </summary>
            public readonly List<(string Level, string Message, Exception Exception)> Entries = new();

            public void Info(string message) => Entries.Add(("INFO", message, null));
            public void Warn(string message) => Entries.Add(("WARN", message, null));
            public void Error(string message) => Entries.Add(("ERROR", message, null));
            /// <summary>
            /// Only this overload records a non-null exception, and the test without host
            /// operations relies on that.
            /// </summary>
            public void Error(string message, Exception exception) => Entries.Add(("ERROR", message, exception));
        }

        /// <summary>
        /// Exact text the plugin logs at start; the first test expects it at warning level, and the
        /// second expects it to be absent.
        /// </summary>
        private const string StartInfo = "Start project:\"iiko-ixtano\", version:\"0.5.45\", env:\"dev\"";

        private readonly RecordingLog log = new();

        public EntryPointTests()
        {
            PluginContext.Log = log;
            // With Operations cleared the host looks absent unless a test sets it.
            PluginContext.Operations = null;
        }

        [Fact]
        public void StartWritesStartInfoAndDisposeEndsWithPluginStopped()
        {
            PluginContext.Operations = new Operations(Guid.NewGuid(), new Terminal(Guid.NewGuid(), "Bar 2"), new Restaurant("Cafe Nord", "D-014"));

            var plugin = new EntryPoint();
            // Once the constructor returns, the start text is the last entry.
            Assert.Equal(("WARN", StartInfo, (Exception)null), log.Entries.Last());

            plugin.Dispose();
            // The context and module log before the start text; on stop, the module stops before
            // the plugin.
            Assert.Equal(new (string, string, Exception)[]
            {
                ("INFO", "\"IxtanoPlugin\" context initialized", null),
                ("INFO", "Module started", null),
                ("WARN", StartInfo, null),
                ("INFO", "Module stopped", null),
                ("INFO", "Plugin stopped.", null),
            }, log.Entries);
        }

        [Fact]
        public void StartWithoutHostOperationsLogsErrorAndStillStops()
        {
            var plugin = new EntryPoint();
            plugin.Dispose();

            // Without operations, start logs an error carrying an exception, yet Dispose still
            // ends with the stop message.
            Assert.Contains(log.Entries, entry => entry.Level == "ERROR" && entry.Exception != null);
            Assert.DoesNotContain(log.Entries, entry => entry.Message == StartInfo);
            Assert.Equal(("INFO", "Plugin stopped.", (Exception)null), log.Entries.Last());
        }

        [Fact]
        public void IikoSinkMapsLevelsOntoTheTillLog()
        {
            var failure = new InvalidOperationException("failure");
            using (var logger = new LoggerConfiguration().MinimumLevel.Debug().WriteTo.IikoSink().CreateLogger())
            {
                logger.Error(failure, "error {Code}", 1);
                logger.Error("error {Code}", 2);
                logger.Information("info {Code}", 3);
                logger.Warning("warning {Code}", 4);
                logger.Debug("debug {Code}", 5);
                logger.Fatal(failure, "fatal {Code}", 6);
            }

            // Debug and Fatal both come out as WARN, and Fatal loses its exception.
            Assert.Equal(new (string, string, Exception)[]
            {
                ("ERROR", "error 1", failure),
                ("ERROR", "error 2", null),
                ("INFO", "info 3", null),
                ("WARN", "warning 4", null),
                ("WARN", "debug 5", null),
                ("WARN", "fatal 6", null),
            }, log.Entries);
        }
    }
}
