/*
 * Registers RateLimitConfiguration as the singleton IRateLimitConfiguration during ABP module
 * service configuration.
 */
using AspNetCoreRateLimit;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Modularity;

namespace EvreVex.Galralin.AspNetCoreRateLimit;

/// <summary> Module </summary>
public class GalralinLimiterCoreModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        // As a singleton, one configuration instance is shared by every request.
        context.Services.AddSingleton<IRateLimitConfiguration, RateLimitConfiguration>();
    }
}
