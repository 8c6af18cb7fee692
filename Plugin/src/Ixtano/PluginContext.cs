/*
 * Logs through Serilog's static Log that the context is initialized, naming the plugin by
 * Consts.PluginName.
 */
using Plugin.Extension;
using Serilog;

namespace Plugin.Ixtano
{
    public static class PluginContext
    {
        public static void Initialize()
        {
            Log.Information("{PluginName} context initialized", Consts.PluginName);
        }
    }
}
