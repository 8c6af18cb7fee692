// Stand-in for the till's plugin API (Resto.Front.Api), which belongs to the till that loads the
// plugin: only the members the plugin calls. The host sets PluginContext.Log and Operations.
using System;

namespace Resto.Front.Api
{
    public interface IFrontPlugin : IDisposable
    {
    }

    public interface ILog
    {
        void Info(string message);
        void Warn(string message);
        void Error(string message);
        void Error(string message, Exception exception);
    }

    public sealed record Terminal(Guid Id, string Name);

    public sealed record Restaurant(string Name, string DepartmentCode);

    public sealed class Operations(Guid hostAgentId, Terminal terminal, Restaurant restaurant)
    {
        public Guid GetHostAgentId() => hostAgentId;
        public Terminal GetHostTerminal() => terminal;
        public Restaurant GetHostRestaurant() => restaurant;
    }

    public static class PluginContext
    {
        public static ILog Log { get; set; }
        public static Operations Operations { get; set; }
    }
}

namespace Resto.Front.Api.Attributes
{
    /// <summary>
    /// Only carries the module id; licensing is the till's own work.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
            ModuleId = moduleId;
        }

        public int ModuleId { get; }
    }
}
