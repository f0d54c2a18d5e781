/*
 * Android helpers that make the system bars transparent and draw coloured views in their place.
 * SetStatusBarColor first clears the status bar background, then finds or creates a view tagged as
 * the status bar at the top of the content view or decor view and colours it.
 * AddTransparentNavigationBar does the same for a bottom-gravity view sized to the navigation bar.
 * Because the views are found again by tag, repeated calls recolour the same view and do not add
 * duplicates. Bar heights come from the system dimension resources and fall back to 0 when those
 * are not found.
 */
using Android.OS;
using Android.Views;
using Activity = Android.App.Activity;
using View = Android.Views.View;
using Window = Android.Views.Window;
using ViewGroup = Android.Views.ViewGroup;
using Microsoft.Maui.Devices;
using Color = Android.Graphics.Color;

namespace GARDANIA.RegoCheck.UI.Platforms.Android.Handlers;

public static class BarUtils
{
    private const string TAG_STATUS_BAR = "TAG_STATUS_BAR";

    /// <summary>
    /// Uses the activity's content view, not the decor view, as the parent of the coloured bar.
    /// </summary>
    public static View? SetStatusBarColor(Activity activity, Color color) => SetStatusBarColor(activity, color, false);

    public static View? SetStatusBarColor(Activity activity, Color color, bool isDecor)
    {
        // Below KitKat nothing is changed, and null is returned instead of a view.
        if (Build.VERSION.SdkInt < BuildVersionCodes.Kitkat) return null;
        TransparentStatusBar(activity.Window!);
        return ApplyStatusBarColor(activity.Window!, color, isDecor);
    }

    // Set transparent status bar
    public static void TransparentStatusBar(Window window)
    {
        if (Build.VERSION.SdkInt < BuildVersionCodes.Kitkat) return;

        if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
        {
            window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

            // LayoutStable and LayoutFullscreen let the content draw under the status bar, and
            // they are OR-ed with the existing flags so earlier flags are kept.
            var option = (StatusBarVisibility)(SystemUiFlags.LayoutStable | SystemUiFlags.LayoutFullscreen);
            var vis = window.DecorView.SystemUiVisibility;
            window.DecorView.SystemUiVisibility = (StatusBarVisibility)(option | vis);

            // Both bars are made transparent, so only the coloured views added by this class show
            // their colour.
            window.SetStatusBarColor(Color.Transparent);
            window.SetNavigationBarColor(Color.Transparent);
        }
        else
        {
            // Between KitKat and Lollipop the window can only be made translucent, not given a
            // transparent colour.
            window.AddFlags(WindowManagerFlags.TranslucentStatus);
        }
    }

    // Apply the status bar color
    private static View ApplyStatusBarColor(Window window, Color color, bool isDecor)
    {
        // With isDecor false the parent is the content frame; with isDecor true it is the whole
        // decor view.
        var contentView = isDecor ? (ViewGroup)window.DecorView : (ViewGroup)window.FindViewById(global::Android.Resource.Id.Content);
        // The tag lets later calls find and recolour this view, so repeated calls do not add more
        // views.
        var statusBarView = contentView.FindViewWithTag(TAG_STATUS_BAR);

        if (statusBarView != null)
        {
            // A view hidden with Gone is shown again before it is recoloured.
            if (statusBarView.Visibility == ViewStates.Gone) statusBarView.Visibility = ViewStates.Visible;
            statusBarView.SetBackgroundColor(color);
        }
        else
        {
            statusBarView = CreateStatusBarView(window.Context, color);
            contentView.AddView(statusBarView);
        }

        return statusBarView;
    }

    // Create a view to represent the status bar
    private static View CreateStatusBarView(global::Android.Content.Context context, Color color)
    {
        // Full width, and exactly as tall as the system status bar; if that height is not found it
        // is 0 and the view is invisible.
        var statusBarView = new View(context)
        {
            LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, GetStatusBarHeight(context))
        };
        statusBarView.SetBackgroundColor(color);
        statusBarView.Tag = TAG_STATUS_BAR;
        return statusBarView;
    }

    // Get the status bar height
    public static int GetStatusBarHeight(global::Android.Content.Context context)
    {
        var resources = context.Resources;
        // The height is looked up from the platform's status_bar_height dimension; an id of 0
        // means it was not found.
        var resourceId = resources.GetIdentifier("status_bar_height", "dimen", "android");
        return resourceId > 0 ? resources.GetDimensionPixelSize(resourceId) : 0;
    }

    /// <summary>
    /// Works like the status bar path but uses its own tag and a frame-layout parameter with bottom
    /// gravity, so the view sits at the bottom of the parent. It does not change the window flags.
    /// </summary>
    public static View AddTransparentNavigationBar(Window window, Color color, bool isDecor = false)
    {
        var contentView = isDecor ? (ViewGroup)window.DecorView : (ViewGroup)window.FindViewById(global::Android.Resource.Id.Content);
        var tagNavigationBar = "TAG_NAV_BAR";
        var navigationBarView = contentView.FindViewWithTag(tagNavigationBar);

        if (navigationBarView != null)
        {
            if (navigationBarView.Visibility == ViewStates.Gone) navigationBarView.Visibility = ViewStates.Visible;
            navigationBarView.SetBackgroundColor(color);
        }
        else
        {
            navigationBarView = CreateNavigationBarView(window.Context, color);
            navigationBarView.Tag = tagNavigationBar;
            // FrameLayout parameters are needed for Gravity to take effect, which assumes the
            // parent is a frame layout.
            var layoutParams = new global::Android.Widget.FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, GetNavigationBarHeight(window.Context))
            {
                Gravity = GravityFlags.Bottom
            };
            navigationBarView.LayoutParameters = layoutParams;
            contentView.AddView(navigationBarView);
        }

        return navigationBarView;
    }

    /// <summary>
    /// Returns the pixel height from navigation_bar_height, or 0 when the resource is not present.
    /// </summary>
    public static int GetNavigationBarHeight(global::Android.Content.Context context)
    {
        var result = 0;
        var resources = context.Resources;
        var resourceId = resources.GetIdentifier("navigation_bar_height", "dimen", "android");
        if (resourceId > 0)
        {
            result = resources.GetDimensionPixelSize(resourceId);
        }
        return result;
    }

    private static View CreateNavigationBarView(global::Android.Content.Context context, Color color)
    {
        var navigationBarView = new View(context);
        navigationBarView.SetBackgroundColor(color);
        return navigationBarView;
    }
}
