using Microsoft.Extensions.Hosting;

namespace Microsoft.Extensions.Configuration;

/// <summary> Add ratelimit file </summary>
public static class RateLimitConfigurationExtensions
{
    /// <summary>
    /// Adds the ratelimit configuration.
    /// </summary>
    /// <param name="builder">The builder.</param>
    /// <param name="path">The path.</param>
    /// <param name="optional">if set to <c>true</c> [optional].</param>
    /// <param name="reloadOnChange">if set to <c>true</c> [reload on change].</param>
    /// <returns>IConfigurationBuilder.</returns>
    public static IConfigurationBuilder AddRateLimitFile(this IConfigurationBuilder builder,
        string path = "ratelimit.json", bool optional = true, bool reloadOnChange = true)
    {
        // Casting null to string picks the string-environment overload below, so only the base
        // file is added and there is no ambiguity with the IHostEnvironment overload.
        return AddRateLimitFile(builder, (string)null, path,
            optional, reloadOnChange);
    }

    /// <summary>
    /// Adds the ratelimit configuration.
    /// </summary>
    /// <param name="builder">The builder.</param>
    /// <param name="environment">The environment.</param>
    /// <param name="path">The path.</param>
    /// <param name="optional">if set to <c>true</c> [optional].</param>
    /// <param name="reloadOnChange">if set to <c>true</c> [reload on change].</param>
    /// <returns>IConfigurationBuilder.</returns>
    public static IConfigurationBuilder AddRateLimitFile(this IConfigurationBuilder builder,
        IHostEnvironment environment, string path = "ratelimit.json", bool optional = true,
        bool reloadOnChange = true)
    {
        // A null environment gives a null name, which skips the per-environment file and loads
        // only the base file.
        return AddRateLimitFile(builder, environment?.EnvironmentName, path,
            optional, reloadOnChange);
    }

    /// <summary>
    /// Adds the ratelimit configuration.
    /// </summary>
    /// <param name="builder">The builder.</param>
    /// <param name="environment">The environment.</param>
    /// <param name="path">The path.</param>
    /// <param name="optional">if set to <c>true</c> [optional].</param>
    /// <param name="reloadOnChange">if set to <c>true</c> [reload on change].</param>
    /// <returns>IConfigurationBuilder.</returns>
    public static IConfigurationBuilder AddRateLimitFile(this IConfigurationBuilder builder,
        string environment = null, string path = "ratelimit.json",
        bool optional = true, bool reloadOnChange = true)
    {
        builder.AddJsonFile(path, optional, reloadOnChange);
        // Empty or whitespace names add no environment file, so "ratelimit..json" is never
        // requested.
        if (!string.IsNullOrWhiteSpace(environment))
        {
            // The environment file is added after the base file, so keys in the environment file
            // win over matching keys in the base file. The environment file name
            // ignores path and always sits beside the content root, e.g. "Production" gives
            // "ratelimit.Production.json".
            builder.AddJsonFile($"ratelimit.{environment}.json", optional, reloadOnChange);
        }
        return builder;
    }
}
