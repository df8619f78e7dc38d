// Stand-in for the Galralin module framework (Ixtetor.Galralin.Modularity), the host that loads
// this library's module; no registry serves it. Only the members the library calls are here.
using Microsoft.Extensions.DependencyInjection;

namespace Ixtetor.Galralin.Modularity;

/// <summary> A module the host calls while it configures the application's services. </summary>
public abstract class GalralinModule
{
    public virtual void ConfigureServices(ServiceConfigurationContext context)
    {
    }
}

/// <summary> What the host hands a module: the application's services. </summary>
public class ServiceConfigurationContext
{
    public IServiceCollection Services { get; }

    public ServiceConfigurationContext(IServiceCollection services)
    {
        Services = services;
    }
}
