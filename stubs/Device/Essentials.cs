// Part of the device stand-in: what the phone gives MAUI's Essentials. Preferences are kept in a
// file so they last between runs; the clipboard holds text; the launcher opens an address in the
// phone's browser, shown on the screen; the app's files live in a folder; the device is an
// Android phone.
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace Device;

static class Essentials
{
    /// <summary>
    /// Puts the phone's implementations behind MAUI's static Essentials APIs, whose setters are
    /// internal to MAUI: the host's part.
    /// </summary>
    public static void Install(string dataDirectory, Action<string> show)
    {
        Set(typeof(Preferences), "SetDefault", new PhonePreferences(Path.Combine(dataDirectory, "preferences.json")));
        Set(typeof(Clipboard), "SetDefault", new PhoneClipboard(show));
        Set(typeof(Launcher), "SetDefault", new PhoneLauncher(show));
        Set(typeof(FileSystem), "SetCurrent", new PhoneFileSystem(dataDirectory));
        Set(typeof(DeviceInfo), "SetCurrent", new PhoneDeviceInfo());
        Set(typeof(AppInfo), "SetCurrent", new PhoneAppInfo());
    }

    static void Set(Type api, string method, object implementation)
    {
        api.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, new[] { implementation });
    }

    sealed class PhonePreferences : IPreferences
    {
        readonly string _file;
        readonly Dictionary<string, string> _values;

        public PhonePreferences(string file)
        {
            _file = file;
            _values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))! : new Dictionary<string, string>();
        }

        /// <summary>
        /// sharedName is ignored by every method here, so all containers share one set of keys,
        /// where MAUI keeps each shared name apart.
        /// </summary>
        public bool ContainsKey(string key, string? sharedName = null) => _values.ContainsKey(key);

        public void Remove(string key, string? sharedName = null)
        {
            _values.Remove(key);
            Save();
        }

        public void Clear(string? sharedName = null)
        {
            _values.Clear();
            Save();
        }

        public void Set<T>(string key, T value, string? sharedName = null)
        {
            // Any type is accepted, and null is stored as an empty string. MAUI throws
            // NotSupportedException for unsupported types and removes the key when the value is
            // null.
            _values[key] = Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
            Save();
        }

        public T Get<T>(string key, T defaultValue, string? sharedName = null) =>
            _values.TryGetValue(key, out var value) ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture) : defaultValue;

        void Save() => File.WriteAllText(_file, JsonSerializer.Serialize(_values));
    }

    sealed class PhoneClipboard(Action<string> show) : IClipboard
    {
        string? _text;

        public bool HasText => !string.IsNullOrEmpty(_text);

        public event EventHandler<EventArgs>? ClipboardContentChanged;

        public Task SetTextAsync(string? text)
        {
            _text = text;
            show($"Clipboard: {text}");
            ClipboardContentChanged?.Invoke(this, EventArgs.Empty);
            return Task.CompletedTask;
        }

        public Task<string?> GetTextAsync() => Task.FromResult(_text);
    }

    sealed class PhoneLauncher(Action<string> show) : ILauncher
    {
        /// <summary>
        /// Any absolute URI counts as openable, and OpenAsync always reports success, where MAUI
        /// asks the phone whether an installed app handles the address.
        /// </summary>
        public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(uri.IsAbsoluteUri);

        public Task<bool> OpenAsync(Uri uri)
        {
            show($"Browser opened: {uri}");
            return Task.FromResult(true);
        }

        public Task<bool> OpenAsync(OpenFileRequest request) => OpenAsync(new Uri(request.File!.FullPath));

        public Task<bool> TryOpenAsync(Uri uri) => OpenAsync(uri);
    }

    sealed class PhoneFileSystem(string dataDirectory) : IFileSystem
    {
        public string CacheDirectory => Directory.CreateDirectory(Path.Combine(dataDirectory, "cache")).FullName;

        public string AppDataDirectory => Directory.CreateDirectory(Path.Combine(dataDirectory, "files")).FullName;

        public Task<Stream> OpenAppPackageFileAsync(string filename) => Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)));

        public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(File.Exists(Path.Combine(AppContext.BaseDirectory, filename)));
    }

    sealed class PhoneDeviceInfo : IDeviceInfo
    {
        public string Model => "Device stand-in";
        public string Manufacturer => "GARDANIA";
        public string Name => "Phone";
        public string VersionString => Version.ToString();
        public Version Version => new Version(15, 0);
        public DevicePlatform Platform => DevicePlatform.Android;
        public DeviceIdiom Idiom => DeviceIdiom.Phone;
        public DeviceType DeviceType => DeviceType.Virtual;
    }

    sealed class PhoneAppInfo : IAppInfo
    {
        public string PackageName => "gardania.regocheck";
        public string Name => "RegoCheck";
        public string VersionString => "10.9.2";
        public Version Version => new Version(10, 9, 2);
        public string BuildString => "1";
        public void ShowSettingsUI() { }
        public AppTheme RequestedTheme => AppTheme.Light;
        public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
        public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
    }
}
