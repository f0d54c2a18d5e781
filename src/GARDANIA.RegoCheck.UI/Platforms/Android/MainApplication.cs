using Android.App;
using Android.Runtime;

namespace GARDANIA.RegoCheck.UI
{
    /// <summary>
    /// The app's Android application: Android creates it first, and it builds the MAUI app.
    /// </summary>
    [Application]
    public class MainApplication : MauiApplication
    {
        public MainApplication(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
    }
}
