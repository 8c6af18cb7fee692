// Stand-in for the till that loads the plugin: it sets the plugin API's log and operations,
// starts Plugin.EntryPoint, and disposes it at Enter or end of input. Without its three arguments
// (terminal name, restaurant name, department code) its operations are unavailable.
using System;
using Resto.Front.Api;

PluginContext.Log = new ConsoleLog();
if (args.Length >= 3)
    PluginContext.Operations = new Operations(Guid.NewGuid(), new Terminal(Guid.NewGuid(), args[0]), new Restaurant(args[1], args[2]));

var plugin = new Plugin.EntryPoint();
Console.ReadLine();
plugin.Dispose();

sealed class ConsoleLog : ILog
{
    public void Info(string message) => Console.WriteLine("INFO " + message);
    public void Warn(string message) => Console.WriteLine("WARN " + message);
    public void Error(string message) => Console.WriteLine("ERROR " + message);
    public void Error(string message, Exception exception) => Console.WriteLine("ERROR " + message + " " + exception);
}
