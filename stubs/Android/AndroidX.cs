// Stand-in for the AndroidX bindings the app uses: the permission checks of AndroidX.Core answered
// from what the phone's user has granted, and the namespaces the app imports.
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        /// <summary>
        /// The phone's user has not refused before, so no rationale is due.
        /// </summary>
        public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) => false;
    }
}

namespace AndroidX.AppCompat.App
{
    public class AlertDialog
    {
    }
}

// Namespaces MainActivity imports without using any of their types.
namespace Android.Util { internal static class Namespace { } }
namespace AndroidX.Activity { internal static class Namespace { } }
namespace AndroidX.Collection { internal static class Namespace { } }
namespace AndroidX.Core.View { internal static class Namespace { } }
namespace Java.Util.Jar { internal static class Namespace { } }
