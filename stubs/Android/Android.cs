// Stand-in for the Android platform bindings (Mono.Android) that the app's Android files use. No
// Android runtime exists here: these types hold the state a phone would (window flags, views
// added with their tags and colours, the activities started, the permissions granted) so that
// what the app does to them can be seen.
namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string ReadCalendar = "android.permission.READ_CALENDAR";
            public const string WriteCalendar = "android.permission.WRITE_CALENDAR";
        }
    }

    public static class Resource
    {
        public static class Id
        {
            public const int Content = 16908290;
        }
    }
}

namespace Android.App
{
    using Android.Content;
    using Android.Content.PM;
    using Android.OS;
    using Android.Views;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string? Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    public class Application : Context
    {
        /// <summary>
        /// The running application, set when the system creates it.
        /// </summary>
        public static Context Context { get; private set; } = null!;

        public Application()
        {
            Context = this;
        }

        public virtual void OnCreate()
        {
        }
    }

    public class Activity : Context
    {
        public Activity()
        {
            Window = new Window(this);
        }

        public Window Window { get; }

        protected virtual void OnCreate(Bundle? savedInstanceState)
        {
        }

        protected virtual void OnPostCreate(Bundle? savedInstanceState)
        {
        }

        /// <summary>
        /// The system's part: runs the creation steps in order.
        /// </summary>
        public void PerformCreate(Bundle? savedInstanceState)
        {
            OnCreate(savedInstanceState);
            OnPostCreate(savedInstanceState);
        }
    }
}

namespace Android.Content
{
    using Android.Content.PM;
    using Android.Content.Res;

    public class Context
    {
        public Resources Resources { get; } = new Resources();

        /// <summary>
        /// What the phone's user has granted this app.
        /// </summary>
        public static HashSet<string> GrantedPermissions { get; } = new HashSet<string>();

        /// <summary>
        /// Every intent the app has started, oldest first.
        /// </summary>
        public static List<Intent> StartedActivities { get; } = new List<Intent>();

        public static event Action<Intent>? ActivityStarted;

        public Permission CheckSelfPermission(string permission)
        {
            return GrantedPermissions.Contains(permission) ? Permission.Granted : Permission.Denied;
        }

        /// <summary>
        /// Only adds the intent to StartedActivities and raises ActivityStarted, so nothing is
        /// launched. Android throws ActivityNotFoundException when no activity handles the intent;
        /// that can never happen here.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            StartedActivities.Add(intent);
            ActivityStarted?.Invoke(intent);
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000
    }

    public class Intent
    {
        public const string ActionInsert = "android.intent.action.INSERT";

        public Intent(string action)
        {
            Action = action;
        }

        public string Action { get; }
        public Android.Net.Uri? Data { get; private set; }
        public ActivityFlags Flags { get; private set; }
        public Dictionary<string, object?> Extras { get; } = new Dictionary<string, object?>();

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, long value) => Put(name, value);
        public Intent PutExtra(string name, string? value) => Put(name, value);

        Intent Put(string name, object? value)
        {
            Extras[name] = value;
            return this;
        }

        public override string ToString()
        {
            return $"{Action} {Data} " + string.Join(", ", Extras.Select(e => $"{e.Key}={e.Value}"));
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenLayout = 0x100,
        UiMode = 0x200,
        ScreenSize = 0x400,
        SmallestScreenSize = 0x800,
        Density = 0x1000
    }

    public enum ScreenOrientation
    {
        Portrait = 1
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    public abstract class PackageManager
    {
    }
}

namespace Android.Content.Res
{
    /// <summary>
    /// The system dimensions of a phone with a density of 2.625.
    /// </summary>
    public class Resources
    {
        static readonly string[] Names = { "status_bar_height", "navigation_bar_height" };
        static readonly int[] Pixels = { 63, 126 };

        public int GetIdentifier(string name, string defType, string defPackage)
        {
            var index = defType == "dimen" && defPackage == "android" ? Array.IndexOf(Names, name) : -1;
            return index < 0 ? 0 : 0x01050000 + index;
        }

        public int GetDimensionPixelSize(int id)
        {
            // There is no lookup table here. The id is used straight as an index into Pixels, so
            // an id that GetIdentifier did not return throws IndexOutOfRangeException, where
            // Android throws Resources.NotFoundException. For example, 0, which GetIdentifier
            // gives for an unknown name, falls far below the array.
            return Pixels[id - 0x01050000];
        }
    }
}

namespace Android.Graphics
{
    public readonly record struct Color(int Argb)
    {
        public static Color Transparent => new Color(0);

        /// <summary>
        /// Parses #RRGGBB or #AARRGGBB.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            // Only hex strings parse here. A colour name such as "red", which Android's parseColor
            // accepts, makes Convert.ToUInt32 throw FormatException.
            var value = Convert.ToUInt32(colorString.TrimStart('#'), 16);
            return new Color(unchecked((int)(colorString.Length == 7 ? 0xFF000000 | value : value)));
        }

        public override string ToString() => $"#{Argb:X8}";
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string _value;

        Uri(string value)
        {
            _value = value;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => _value;
    }
}

namespace Android.OS
{
    public class Bundle
    {
        readonly Dictionary<string, string?> _values = new Dictionary<string, string?>();

        public void PutString(string key, string? value)
        {
            _values[key] = value;
        }

        public override string ToString() => string.Join(", ", _values.Select(v => $"{v.Key}={v.Value}"));
    }

    public enum BuildVersionCodes
    {
        Kitkat = 19,
        Lollipop = 21,
        VanillaIceCream = 35
    }

    public static class Build
    {
        /// <summary>
        /// SdkInt has a setter in this stub. Android's is read-only and reports the device's own
        /// API level.
        /// </summary>
        public static class VERSION
        {
            /// <summary>
            /// The phone's API level, set by the device.
            /// </summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.VanillaIceCream;
        }
    }
}

namespace Android.Provider
{
    public static class CalendarContract
    {
        public static class Events
        {
            public static Android.Net.Uri ContentUri { get; } = Android.Net.Uri.Parse("content://com.android.calendar/events");
        }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        ClassText = 0x1,
        TextVariationVisiblePassword = 0x90,
        TextFlagCapCharacters = 0x1000
    }
}
