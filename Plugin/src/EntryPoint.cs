/*
 * Starts the plugin when the host constructs it and tears it down in Dispose. The constructor sets
 * up Serilog with a Sentry sink and a host-log sink, initializes the plugin context and view
 * session, then lets Main.Run push its subscriptions onto a shared stack. Startup errors are
 * written to the host log instead of being thrown. Dispose reverses the work: it stops Main,
 * disposes the subscriptions newest first, shuts down the view session and flushes Serilog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Awesome.Iiko.ViewSession;
using Plugin.Ixtano;
using Plugin.Extension;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Sentry.Serilog;
using Serilog;
using Serilog.Events;
using PluginContext = Resto.Front.Api.PluginContext;

namespace Plugin
{
    [PluginLicenseModuleId(21016318)]
    public sealed class EntryPoint : IFrontPlugin
    {
        /// <summary>
        /// Filled by Main.Run and emptied by Dispose in reverse order of registration.
        /// </summary>
        readonly Stack<IDisposable> subscriptions;

        public EntryPoint()
        {
            subscriptions = new Stack<IDisposable>();

            // The first failing step skips all the steps after it, and the error goes to the host
            // log.
            try
            {
                InitializeComponents();
                ViewSession.Initialize();
                Main.Run(subscriptions);
                ShowStartInfo();
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
        }

        private void ShowStartInfo()
        {
            try
            {
                // Logged at Warning so it meets the Sentry event threshold set in InitializeLogger
                // and is sent as an event, not only as a breadcrumb.
                Log.Warning("Start project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}", "iiko-ixtano", "0.5.45", "dev");
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
        }

        private void InitializeComponents()
        {
            // Runs first so that the context initialization and later steps can already log
            // through Serilog.
            InitializeLogger();
            Ixtano.PluginContext.Initialize();
        }

        private static void InitializeLogger()
        {
            Log.Logger = new LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", "iiko-ixtano")
                .Enrich.WithProperty("SourceName", "plugin")
                .Enrich.WithProperty("ReleaseVersion", "0.5.45")
                .Enrich.WithProperty("ReleaseType", "dev")
                .WriteTo
                .Sentry(options =>
                {
                    options.Dsn = "https://00000000000000000000000000000000@sentry.example/1";
                    options.SendDefaultPii = true;
                    options.StackTraceMode = Sentry.StackTraceMode.Enhanced;
                    options.MaxBreadcrumbs = 300;
                    options.Environment = "dev";
                    options.Release = "0.5.45";
                    // Information and above are kept as breadcrumbs, up to 300 of them, while
                    // Warning and above are sent as events.
                    options.MinimumBreadcrumbLevel = LogEventLevel.Information;
                    options.MinimumEventLevel = LogEventLevel.Warning;

                    options.DefaultTags.Add("ProjectName", "iiko-ixtano");
                    options.DefaultTags.Add("SourceName", "plugin");
                    options.DefaultTags.Add("ReleaseVersion", "0.5.45");
                    options.DefaultTags.Add("ReleaseType", "dev");

                    // DefaultTags is a dictionary, so adding a tag name twice would throw.
                    AddIikoTags(options);
                })
                .WriteTo.IikoSink()
                .CreateLogger();
        }

        /// <summary>
        /// Adds tags for the host agent, terminal and restaurant so each Sentry event shows which
        /// installation it came from.
        /// </summary>
        private static void AddIikoTags(SentrySerilogOptions options)
        {
            var hostAgentId = PluginContext.Operations.GetHostAgentId();
            options.DefaultTags.Add("HostAgentId", hostAgentId.ToString());

            var terminal = PluginContext.Operations.GetHostTerminal();
            options.DefaultTags.Add("TerminalId", terminal.Id.ToString());
            options.DefaultTags.Add("TerminalName", terminal.Name);

            var restaurant = PluginContext.Operations.GetHostRestaurant();

            options.DefaultTags.Add("RestaurantName", restaurant.Name);
            options.DefaultTags.Add("DepartmentCode", restaurant.DepartmentCode);
        }

        public void Dispose()
        {
            try
            {
                // InvalidComObjectException is ignored here and below, while any other exception
                // is logged so teardown can go on.
                Main.Stop();
            }
            catch (System.Runtime.InteropServices.InvalidComObjectException)
            {
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            // Pop removes the entry before Dispose runs, so a subscription that throws is not
            // retried and the loop still ends.
            while (subscriptions.Any())
                try
                {
                    subscriptions.Pop().Dispose();
                }
                catch (System.Runtime.InteropServices.InvalidComObjectException)
                {
                }
                catch (Exception e)
                {
                    PluginContext.Log.Error(e.Message, e);
                }

            try
            {
                ViewSession.Shutdown();
            }
            catch (Exception e)
            {

                PluginContext.Log.Error(e.Message, e);

            }

            // Flushes buffered Serilog events once all teardown is done.
            Log.CloseAndFlush();



            // Uses the host log because Serilog has just been closed.
            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
