/*
 * Builds the MAUI application. The community toolkit, root App, fonts and version tracking are set
 * up first. Then configuration, services, view models, pages and the Entry handler are registered,
 * and the app-wide culture is set to en-AU. After Build, the finished provider is handed to
 * ServiceHelper, so any code that resolves services through ServiceHelper only works once
 * CreateMauiApp has returned its app.
 */
using CommunityToolkit.Maui;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Reflection;
using GARDANIA.RegoCheck.Core;
using GARDANIA.RegoCheck.Core.Client;
using GARDANIA.RegoCheck.Core.Services;
using GARDANIA.RegoCheck.Core.ViewModels;
using GARDANIA.RegoCheck.UI.Services;
using GARDANIA.RegoCheck.UI.Views;
using IDatabaseService = GARDANIA.RegoCheck.Core.Services.IDatabaseService;
using ITelemetryService = GARDANIA.RegoCheck.Core.Services.ITelemetryService;
using CommunityToolkit.Maui.Core.Platform;
using GARDANIA.RegoCheck.Core.Helpers;
using GARDANIA.RegoCheck.Core.Models;

namespace GARDANIA.RegoCheck.UI
{
    public static class MauiProgram
    {
        public static MauiApp CreateMauiApp()
        {
            var builder = MauiApp
                .CreateBuilder()
                .UseMauiCommunityToolkit()
                .UseMauiApp<App>()
                .ConfigureFonts(fonts =>
                {
                    fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
                    fonts.AddFont("OpenSans-Semibold.ttf", "OpenSansSemibold");
                })
                .ConfigureEssentials(essentials =>
                {
                    essentials.UseVersionTracking();
                });

            // Both registrations must run before Build, because the service collection and the
            // handler list are fixed once the app is built.
            ConfgureServices(builder);
            ConfigureHandlers(builder);

            // ServiceHelper resolves from the app's own provider, so singletons are shared with
            // what the app injects.
            var app = builder.Build();
            ServiceHelper.Initialize(app.Services);
            return app;
        }

        private static void SetLocale()
        {
            // Setting the default thread cultures makes number and date formatting use en-AU on
            // threads that do not set their own culture, whatever the device's locale is.
            var ci = new System.Globalization.CultureInfo("en-AU");
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = ci;
            System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = ci;
        }

        private static void ConfigureHandlers(MauiAppBuilder builder)
        {
            builder.ConfigureMauiHandlers(handlers =>
            {
                // Every Entry in the app is rendered through CustomEntryHandler instead of the
                // default handler.
                handlers.AddHandler<Entry, Handlers.CustomEntryHandler>();
            });
        }

        private static void ConfgureServices(MauiAppBuilder builder)
        {
            var services = builder.Services;

            var assembly = typeof(MauiProgram).Assembly;
            // The loaded object is changed in place and then registered as the singleton instance,
            // so consumers get it only after these two calls have run.
            var config = ConfigurationHelper.LoadAppSettings(assembly, "");
            config.InitializeDefaults();
            config.Settings.InitializeDefaults();

            // Register AppConfig for DI
            services.AddSingleton(config);

            // Register IConfiguration for DI (optional, for advanced scenarios)
            services.AddSingleton<IConfiguration>(builder.Configuration);

            // Register services
            services.AddSingleton<INavigationService, NavigationService>();
            services.AddSingleton<ISettingsService, SettingsService>();
            services.AddSingleton<IAppSettingsService, AppSettingsService>();
            services.AddSingleton<IResourceService, ResourceService>();
            services.AddSingleton<ITelemetryService, AppCenterTelemetryService>();
            services.AddSingleton<IDatabaseService, SqliteDatabaseService>();
            services.AddSingleton<IAppService, Platforms.Android.Services.AndroidAppService>();

            // This is a second ITelemetryService registration. Resolving a single
            // ITelemetryService returns the last one registered, which is the Firebase service;
            // the AppCenter service is reached only when all registrations are requested as a
            // collection.
            services.AddSingleton<ITelemetryService, Platforms.Android.Services.FirebaseAndroidTelemetryService>();

            services.AddSingleton<DataClient>();

            // View models
            services.AddSingleton<MenuViewModel>();
            // Transient view models are created anew on each resolve, so their state does not
            // carry over between pages. The menu and accept-terms view models are singletons
            // shared for the life of the app.
            services.AddTransient<HomeViewModel>();
            services.AddTransient<SearchViewModel>();
            services.AddTransient<SearchResultViewModel>();
            services.AddTransient<SearchHistoryViewModel>();
            services.AddTransient<FavouritesViewModel>();
            services.AddSingleton<AcceptTermsViewModel>();

            services.AddTransient<MainViewModel>();

            // Views
            services.AddTransient<AppLayoutPage>();
            services.AddTransient<HomePage>();
            services.AddTransient<SearchPage>();
            services.AddTransient<SearchResultPage>();
            services.AddTransient<SearchHistoryPage>();
            services.AddTransient<FavoritesPage>();
            services.AddTransient<AcceptTermsPage>();

            // Initialize culture
            SetLocale();
        }
    }
}
