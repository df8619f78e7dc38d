using AspNetCoreRateLimit;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace EvreVex.Galralin.AspNetCoreRateLimit.DependencyInjection;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Add Rate Limit service
    /// </summary>
    /// <param name="services"></param>
    /// <param name="builder"></param>
    /// <typeparam name="TRateLimitCounterStore"></typeparam>
    /// <returns></returns>
    public static IServiceCollection AddLimiterService<TRateLimitCounterStore>(this IServiceCollection services,
        Action<GalralinLimiterBuilder> builder)
        where TRateLimitCounterStore : IRateLimitCounterStore
    {
        // Requires IConfiguration to be registered as an instance before this call; otherwise
        // First throws, and a factory or type registration yields null.
        var configurationRoot =
            (IConfiguration)services.First(x => x.ServiceType == typeof(IConfiguration)).ImplementationInstance;

        var limiterBuilder = new GalralinLimiterBuilder(services, configurationRoot);
        services.AddDistributedRateLimiting<AsyncKeyLockProcessingStrategy>();
        // The counter store is a singleton, so counts are shared across all requests for the life
        // of the process or backing store. It is added after the distributed defaults, so it is the
        // store resolved.
        services.AddSingleton(typeof(IRateLimitCounterStore), typeof(TRateLimitCounterStore));
        // The callback runs after the defaults are registered, so its registrations are added
        // after them and take precedence for single-service resolution.
        builder(limiterBuilder);

        return services;
    }
}
