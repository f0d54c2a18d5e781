// Stand-in for MAUI's Android layer (MauiApplication, MauiAppCompatActivity, the Android members
// of Platform and of the entry's platform view), which ships only in the Android workload. As on
// a phone, the application builds the app and gives it a handler, and the activity creates its
// window and gives the pages it shows handlers, all with a MauiContext.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Handlers;
using AndroidView = Android.Views.View;
using MauiWindow = Microsoft.Maui.Controls.Window;

namespace Microsoft.Maui
{
    public abstract class MauiApplication : Android.App.Application, IPlatformApplication
    {
        protected MauiApplication(IntPtr handle, JniHandleOwnership ownership)
        {
        }

        /// <summary>
        /// What the phone itself answers for the app, such as its dialogs, looked up before the
        /// app's own services.
        /// </summary>
        public static IKeyedServiceProvider? PhoneServices { get; set; }

        static MauiApplication()
        {
            // Android's navigation view reports each requested stack as reached.
            NavigationViewHandler.CommandMapper.ModifyMapping(nameof(IStackNavigation.RequestNavigation),
                (handler, view, request, _) => view.NavigationFinished(((NavigationRequest)request!).NavigationStack));
        }

        public IServiceProvider Services { get; private set; } = null!;

        public IApplication Application { get; private set; } = null!;

        protected abstract MauiApp CreateMauiApp();

        public override void OnCreate()
        {
            var mauiApp = CreateMauiApp();
            Services = new PhoneServiceProvider(mauiApp.Services);
            IPlatformApplication.Current = this;
            Application = Services.GetRequiredService<IApplication>();
            PlatformHandlers.Connect(Application, new ApplicationHandler(), this, new MauiContext(Services));
            base.OnCreate();
        }

        sealed class PhoneServiceProvider(IServiceProvider app) : IKeyedServiceProvider
        {
            public object? GetService(Type serviceType) => app.GetService(serviceType);

            public object? GetKeyedService(Type serviceType, object? serviceKey) =>
                PhoneServices?.GetKeyedService(serviceType, serviceKey) ?? ((IKeyedServiceProvider)app).GetKeyedService(serviceType, serviceKey);

            public object GetRequiredKeyedService(Type serviceType, object? serviceKey) =>
                GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"No service for {serviceType} keyed {serviceKey}.");
        }
    }

    public class MauiAppCompatActivity : Activity
    {
        internal static MauiAppCompatActivity? Current { get; private set; }

        IMauiContext _context = null!;

        protected override void OnCreate(Bundle? savedInstanceState)
        {
            Current = this;
            var application = (MauiApplication)IPlatformApplication.Current!;
            _context = new MauiContext(application.Services);
            var window = application.Application.CreateWindow(new ActivationState(_context));
            PlatformHandlers.Connect(window, new WindowHandler(), this, _context);
            window.Created();
            window.Activated();
            ShowPage(((MauiWindow)window).Page!);
        }

        /// <summary>
        /// Gives a page that comes on screen its platform view.
        /// </summary>
        public void ShowPage(Controls.Page page)
        {
            if (page.Handler == null)
            {
                var handler = page is IStackNavigationView ? new NavigationViewHandler() : (ElementHandler)_context.Handlers.GetHandler(page.GetType())!;
                PlatformHandlers.Connect(page, handler, new AndroidView(this), _context);
            }
        }
    }

    static class PlatformHandlers
    {
        /// <summary>
        /// Joins an element to its handler over the given platform view, as MAUI's Android layer does.
        /// </summary>
        public static void Connect(IElement element, ElementHandler handler, object platformView, IMauiContext context)
        {
            typeof(ElementHandler).GetProperty(nameof(ElementHandler.PlatformView))!.SetValue(handler, platformView);
            handler.SetMauiContext(context);
            element.Handler = handler;
        }
    }
}

namespace Microsoft.Maui.ApplicationModel
{
    public static class PlatformExtensions
    {
        extension(Platform)
        {
            public static Activity? CurrentActivity => MauiAppCompatActivity.Current;

            public static Context? AppContext => Android.App.Application.Context;
        }
    }
}

namespace Microsoft.Maui.Handlers
{
    public static class EditTextExtensions
    {
        extension(object platformView)
        {
            /// <summary>
            /// The keyboard an entry's Android EditText asks for.
            /// </summary>
            public InputTypes InputType
            {
                get => ((Android.Widget.EditText)platformView).InputType;
                set => ((Android.Widget.EditText)platformView).InputType = value;
            }
        }
    }
}
