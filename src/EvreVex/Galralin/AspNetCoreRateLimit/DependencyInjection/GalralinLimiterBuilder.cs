using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace EvreVex.Galralin.AspNetCoreRateLimit.DependencyInjection;

/// <summary>
/// Represents a provider for a limiter builder.
/// </summary>
public interface IGalralinLimiterBuilder
{

    /// <summary>
    /// Gets the service collection.
    /// </summary>
    IServiceCollection Services { get; }

    /// <summary>
    /// Gets the configuration.
    /// </summary>
    IConfiguration Configuration { get; }

}

/// <summary>
/// Represents a builder for Limiter.
/// </summary>
public class GalralinLimiterBuilder : IGalralinLimiterBuilder
{
    /// <summary>
    /// Gets the service collection.
    /// </summary>
    public IServiceCollection Services { get; private set; }

    /// <summary>
    /// Gets the configuration.
    /// </summary>
    public IConfiguration Configuration { get; private set; }

    /// <summary>
    /// Holds the same collection and configuration passed to the service extension, so anything the
    /// setup callback adds goes straight into the application's services.
    /// </summary>
    public GalralinLimiterBuilder(IServiceCollection services, IConfiguration configurationRoot)
    {
        Configuration = configurationRoot;
        Services = services;
    }
}
