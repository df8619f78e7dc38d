using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;

namespace EvreVex.Galralin.AspNetCoreRateLimit;

public static class GalralinLimiterHostBuilderExtensions
{
    /// <summary>
    /// Not used in this library; the environment file name is built separately in the
    /// configuration extension.
    /// </summary>
    public const string AppOcelotJsonFormat = "ratelimit.{0}.json";
    public const string AppRateLimitJsonPath = "ratelimit.json";

    public static IHostBuilder AddRateLimitFile(this IHostBuilder hostBuilder,
        bool optional = true, bool reloadOnChange = true,
        string path = AppRateLimitJsonPath)
    {
        // Runs while the host builds its configuration, so the environment name comes from the
        // hosting context rather than being passed in.
        return hostBuilder.ConfigureAppConfiguration((ctx, builder) =>
        {
            builder.AddRateLimitFile(ctx.HostingEnvironment, path, optional, reloadOnChange);
        });
    }
}
