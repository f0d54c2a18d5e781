/*
 * Launcher activity that hosts the MAUI app. It stays in portrait and handles the listed
 * configuration changes itself instead of being recreated. On Android 15 and later it sets the
 * status and navigation bar colors after base creation. Any exception thrown during base
 * post-creation is caught and sent as a telemetry event when a telemetry service can be resolved.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.Activity;
using AndroidX.Collection;
using AndroidX.Core.Content;
using AndroidX.Core.View;
using Java.Util.Jar;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;
using GARDANIA.RegoCheck.Core.Helpers;
using GARDANIA.RegoCheck.Core.Services;
using GARDANIA.RegoCheck.UI.Platforms.Android.Handlers;

namespace GARDANIA.RegoCheck.UI
{
    [Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : MauiAppCompatActivity
    {
        public static MainActivity Instance { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Android 15 draws apps edge-to-edge when they target it, so the bars are colored here
            // only from that level on; older versions keep the theme's colors.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.VanillaIceCream) // Android 15 (API Level 35)
            {
                BarUtils.SetStatusBarColor(this, Android.Graphics.Color.ParseColor("#003c6a"));
                BarUtils.AddTransparentNavigationBar(Window, Android.Graphics.Color.ParseColor("#003c6a"), false);
            }
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            try
            {
                // The caught error is not rethrown, so the activity keeps running and startup goes
                // on.
                base.OnPostCreate(savedInstanceState);
            }
            catch (Exception ex)
            {
                var tel = ServiceHelper.GetService<ITelemetryService>();
                if (tel is not null)
                {
                    tel.TrackEvent("AndroidPostCreateError", new Dictionary<string, string>
                    {
                        {"Error", ex.ToString()}
                    });
                }
            }
        }
    }
}
