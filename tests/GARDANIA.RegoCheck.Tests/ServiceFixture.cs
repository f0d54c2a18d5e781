using System.Text.Json;
using GARDANIA.RegoCheck.Core.Models;
using Microsoft.AspNetCore.Builder;

namespace GARDANIA.RegoCheck.Tests;

/// <summary>
/// Runs the registration service stand-in for the whole test run, at the addresses the app's
/// appsettings.json names.
/// </summary>
public sealed class ServiceFixture : IAsyncLifetime
{
    WebApplication _service;

    public async Task InitializeAsync()
    {
        _service = RegistrationService.RegistrationServiceHost.Create(Array.Empty<string>());
        await _service.StartAsync();
    }

    public async Task DisposeAsync() => await _service.DisposeAsync();

    /// <summary>
    /// The app's settings, read from the UI project's appsettings.json with the defaults applied.
    /// </summary>
    public static AppConfig LoadConfig()
    {
        var path = Path.Combine(AppContext.BaseDirectory, "appsettings.json");
        var config = JsonSerializer.Deserialize<AppConfig>(File.ReadAllText(path));
        config.InitializeDefaults();
        config.Settings.InitializeDefaults();
        return config;
    }
}

[CollectionDefinition("App")]
public class AppCollection : ICollectionFixture<ServiceFixture>
{
}
