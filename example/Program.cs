/*
 * Serves one endpoint behind IP rate limiting. The host first loads the rate-limit file into its
 * configuration, then registers the limiter and a counter store. It binds the IP options and
 * policies from that configuration, and the middleware runs ahead of the endpoint.
 */
using AspNetCoreRateLimit;
using EvreVex.Galralin.AspNetCoreRateLimit;
using EvreVex.Galralin.AspNetCoreRateLimit.DependencyInjection;
using Volo.Abp.Modularity;

var builder = WebApplication.CreateBuilder(args);
builder.Host.AddRateLimitFile();

// The host's part: the configuration as an instance, then the module.
builder.Services.ReplaceConfiguration(builder.Configuration);
new GalralinLimiterCoreModule().ConfigureServices(new ServiceConfigurationContext(builder.Services));

builder.Services.AddDistributedMemoryCache();
// The counter store lives in the distributed memory cache registered just above. The callback
// binds both sections from the configuration instance that was put into services earlier.
builder.Services.AddLimiterService<DistributedCacheRateLimitCounterStore>(limiter =>
{
    limiter.Services.Configure<IpRateLimitOptions>(limiter.Configuration.GetSection("IpRateLimiting"));
    limiter.Services.Configure<IpRateLimitPolicies>(limiter.Configuration.GetSection("IpRateLimitPolicies"));
});

var app = builder.Build();
app.UseIpRateLimiting();
app.MapGet("/", () => "Hello");
app.Run();
