using EvreVex.Galralin.AspNetCoreRateLimit;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Xunit;

namespace EvreVex.Galralin.AspNetCoreRateLimit.Core.Tests;

/// <summary>
/// Tests AddRateLimitFile on a configuration builder and on a host builder. Each test runs against
/// a fresh temporary directory that holds a base ratelimit.json with Limit "2". xUnit builds the
/// class anew for each test, so the constructor and Dispose run once per test. As a result, files
/// written by one test never reach another.
/// </summary>
public class RateLimitFileTests : IDisposable
{
    private readonly string _dir = Directory.CreateTempSubdirectory().FullName;

    public RateLimitFileTests()
    {
        File.WriteAllText(Path.Combine(_dir, "ratelimit.json"), """{ "Base": "base", "Limit": "2" }""");
    }

    public void Dispose() => Directory.Delete(_dir, true);

    /// <summary>
    /// SetBasePath makes the relative file names resolve inside the test directory.
    /// </summary>
    private IConfigurationBuilder Builder() => new ConfigurationBuilder().SetBasePath(_dir);

    /// <summary>
    /// This file shares only Limit with the base file, so a Limit of "3" shows that the environment
    /// file won.
    /// </summary>
    private void WriteEnvironmentFile(string environment) =>
        File.WriteAllText(Path.Combine(_dir, $"ratelimit.{environment}.json"), """{ "Env": "env", "Limit": "3" }""");

    [Fact]
    public void LoadsTheBaseFileAtTheGivenPath()
    {
        // Renaming the default file means the value can only come from the path that was given.
        File.Move(Path.Combine(_dir, "ratelimit.json"), Path.Combine(_dir, "limits.json"));

        var configuration = Builder().AddRateLimitFile("limits.json", true).Build();

        Assert.Equal("base", configuration["Base"]);
    }

    [Fact]
    public void EnvironmentFileIsLoadedAfterTheBaseFile()
    {
        WriteEnvironmentFile("Development");

        var configuration = Builder().AddRateLimitFile(environment: "Development").Build();

        Assert.Equal("base", configuration["Base"]);
        Assert.Equal("env", configuration["Env"]);
        Assert.Equal("3", configuration["Limit"]);
    }

    [Fact]
    public void NoEnvironmentFileWithoutAnEnvironmentName()
    {
        // Both a whitespace-only name and a null host environment count as no environment, so only
        // the base file source is added.
        var blank = Builder().AddRateLimitFile(environment: " ");
        var none = Builder().AddRateLimitFile((IHostEnvironment)null);

        Assert.Single(blank.Sources);
        Assert.Single(none.Sources);
    }

    [Fact]
    public void RequiredFileMustExist()
    {
        var builder = Builder().AddRateLimitFile("missing.json", false);

        // AddRateLimitFile itself does not throw; the missing file only fails when Build loads the
        // providers.
        Assert.Throws<FileNotFoundException>(() => builder.Build());
    }

    [Fact]
    public void HostBuilderLoadsTheHostEnvironmentsFile()
    {
        WriteEnvironmentFile("Staging");

        // This overload takes the directory from the content root and the file suffix from the
        // host's environment name.
        using var host = new HostBuilder().UseContentRoot(_dir).UseEnvironment("Staging").AddRateLimitFile().Build();
        var configuration = host.Services.GetRequiredService<IConfiguration>();

        Assert.Equal("base", configuration["Base"]);
        Assert.Equal("3", configuration["Limit"]);
    }
}
