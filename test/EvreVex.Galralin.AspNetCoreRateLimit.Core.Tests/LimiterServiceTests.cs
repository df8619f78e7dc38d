/*
 * Checks that the module registers one shared RateLimitConfiguration. AddLimiterService must
 * register the counter store given as its type argument, plus a processing strategy and a client
 * policy store. It must pass the callback the caller's own service collection and configuration,
 * and it needs IConfiguration registered as an instance. ModuleServices copies what a host does:
 * run the module, then add the options and caches that the store types resolve.
 */
using AspNetCoreRateLimit;
using EvreVex.Galralin.AspNetCoreRateLimit;
using EvreVex.Galralin.AspNetCoreRateLimit.DependencyInjection;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Modularity;
using Xunit;

namespace EvreVex.Galralin.AspNetCoreRateLimit.Core.Tests;

public class LimiterServiceTests
{
    private static IServiceCollection ModuleServices()
    {
        var services = new ServiceCollection();
        new GalralinLimiterCoreModule().ConfigureServices(new ServiceConfigurationContext(services));
        return services.AddOptions().AddMemoryCache().AddDistributedMemoryCache();
    }

    [Fact]
    public void ModuleRegistersOneSharedRateLimitConfiguration()
    {
        var provider = ModuleServices().BuildServiceProvider();

        var configuration = provider.GetRequiredService<IRateLimitConfiguration>();
        Assert.IsType<RateLimitConfiguration>(configuration);
        // A second resolution from the root provider must give back the very same object, so every
        // consumer shares one configuration.
        Assert.Same(configuration, provider.GetRequiredService<IRateLimitConfiguration>());
    }

    [Fact]
    public void AddLimiterServiceRegistersTheStoresAndHandsOnServicesAndConfiguration()
    {
        var configuration = new ConfigurationBuilder().Build();
        // Registering the configuration as an instance lets AddLimiterService read it without
        // building a provider.
        var services = ModuleServices().AddSingleton<IConfiguration>(configuration);
        GalralinLimiterBuilder received = null;

        services.AddLimiterService<MemoryCacheRateLimitCounterStore>(limiter =>
        {
            received = limiter;
            // This store is resolved below, which proves that registrations made through
            // limiter.Services land in the same collection.
            limiter.Services.AddSingleton<IIpPolicyStore, MemoryCacheIpPolicyStore>();
        });
        var provider = services.BuildServiceProvider();

        // received is already set here, so the callback ran synchronously inside
        // AddLimiterService.
        Assert.Same(services, received.Services);
        Assert.Same(configuration, received.Configuration);
        Assert.IsType<MemoryCacheRateLimitCounterStore>(provider.GetRequiredService<IRateLimitCounterStore>());
        // The test itself registers neither of these, so they come from the module or from
        // AddLimiterService.
        Assert.IsType<AsyncKeyLockProcessingStrategy>(provider.GetRequiredService<IProcessingStrategy>());
        Assert.IsType<DistributedCacheClientPolicyStore>(provider.GetRequiredService<IClientPolicyStore>());
        Assert.IsType<MemoryCacheIpPolicyStore>(provider.GetRequiredService<IIpPolicyStore>());
    }

    [Fact]
    public void AddLimiterServiceNeedsAnIConfigurationInstance()
    {
        // With no IConfiguration registered at all, the call throws.
        Assert.Throws<InvalidOperationException>(() =>
            new ServiceCollection().AddLimiterService<DistributedCacheRateLimitCounterStore>(_ => { }));

        GalralinLimiterBuilder received = null;
        // A factory registration does not throw, but no instance can be read from it, so the
        // callback gets null as Configuration.
        new ServiceCollection().AddSingleton<IConfiguration>(_ => new ConfigurationBuilder().Build())
            .AddLimiterService<DistributedCacheRateLimitCounterStore>(limiter => received = limiter);
        Assert.Null(received.Configuration);
    }
}
