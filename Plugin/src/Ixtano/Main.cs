using System;
using System.Collections.Generic;
using Serilog;

namespace Plugin.Ixtano
{
    /// <summary>
    /// The plugin's module. It subscribes to no till event yet, so it adds nothing to the
    /// subscriptions that EntryPoint releases on Dispose.
    /// </summary>
    public static class Main
    {
        public static void Run(Stack<IDisposable> subscriptions)
        {
            Log.Information("Module started");
        }

        public static void Stop()
        {
            Log.Information("Module stopped");
        }
    }
}
