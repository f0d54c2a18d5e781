using GARDANIA.RegoCheck.Core.Helpers;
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

    public Task InitializeAsync() => Start();

    public async Task Start()
    {
        _service = RegistrationService.RegistrationServiceHost.Create(Array.Empty<string>());
        await _service.StartAsync();
    }

    public async Task DisposeAsync() => await _service.DisposeAsync();

    /// <summary>
    /// The app's settings, read as MauiProgram reads them, with the defaults applied.
    /// </summary>
    public static AppConfig LoadConfig()
    {
        var config = ConfigurationHelper.LoadAppSettings(typeof(GARDANIA.RegoCheck.UI.MauiProgram).Assembly);
        config.InitializeDefaults();
        config.Settings.InitializeDefaults();
        return config;
    }
}

[CollectionDefinition("App")]
public class AppCollection : ICollectionFixture<ServiceFixture>
{
}
