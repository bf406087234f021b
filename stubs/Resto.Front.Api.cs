// Stand-in for Resto.Front.Api, the POS's plug-in API, which no registry serves. It holds only the
// members that the plug-in calls; the POS, or a host that stands in for it, implements the interfaces
// and sets PluginContext. The POS checks the licence module id before it loads a plug-in: nothing
// here checks it.
using System;

namespace Resto.Front.Api
{
    /// <summary>
    /// A plug-in: the POS creates it on load and disposes it on unload.
    /// </summary>
    public interface IFrontPlugin : IDisposable
    {
    }

    /// <summary>
    /// What the host hands a loaded plug-in.
    /// </summary>
    public static class PluginContext
    {
        public static ILog Log { get; set; }

        public static IOperationService Operations { get; set; }
    }

    /// <summary>
    /// The POS log.
    /// </summary>
    public interface ILog
    {
        void Info(string message);

        void Warn(string message);

        void Error(string message);

        void Error(string message, Exception exception);
    }

    public interface IOperationService
    {
        ITerminal GetHostTerminal();

        ITerminalsGroup GetHostTerminalsGroup();

        IRestaurant GetHostRestaurant();
    }

    public interface ITerminal
    {
        Guid Id { get; }

        string Name { get; }
    }

    public interface ITerminalsGroup
    {
        Guid Id { get; }

        string Name { get; }
    }

    public interface IRestaurant
    {
        string Name { get; }

        string DepartmentCode { get; }

        string CompanyName { get; }

        Guid DepartmentId { get; }
    }
}

namespace Resto.Front.Api.Attributes
{
    /// <summary>
    /// The licence module that the POS requires before it loads the plug-in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
        }
    }
}
