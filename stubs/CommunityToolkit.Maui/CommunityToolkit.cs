// Stand-in for CommunityToolkit.Maui, which no registry here serves: popups shown over a page and
// closed with a result, toasts, the status bar behaviour and the soft keyboard check. Open popups
// and shown toasts are kept where the device stand-in's screen finds them.
using System.Diagnostics;
using CommunityToolkit.Maui.Core;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Views")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Behaviors")]

namespace CommunityToolkit.Maui
{
    public static class AppBuilderExtensions
    {
        public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
    }
}

namespace CommunityToolkit.Maui.Core
{
    public enum ToastDuration
    {
        Short,
        Long
    }

    public class PopupClosedEventArgs(object? result, bool wasDismissedByTappingOutsideOfPopup) : EventArgs
    {
        public object? Result { get; } = result;
        public bool WasDismissedByTappingOutsideOfPopup { get; } = wasDismissedByTappingOutsideOfPopup;
    }
}

namespace CommunityToolkit.Maui.Core.Platform
{
    public static class KeyboardExtensions
    {
        public static bool IsSoftKeyboardShowing(this ITextInput textInput) => textInput.IsSoftInputShowing();
    }
}

namespace CommunityToolkit.Maui.Views
{
    public class Popup : ContentView
    {
        /// <summary>
        /// The popups on screen, the newest last.
        /// </summary>
        public static List<Popup> Open { get; } = new List<Popup>();

        TaskCompletionSource<object?>? _result;

        public event EventHandler<PopupClosedEventArgs>? Closed;

        internal Task<object?> Show()
        {
            _result = new TaskCompletionSource<object?>();
            Open.Add(this);
            return _result.Task;
        }

        public void Close(object? result = null) => _ = CloseAsync(result);

        public Task CloseAsync(object? result = null, CancellationToken token = default) => Finish(result, false);

        /// <summary>
        /// Tapping outside the popup, or back, closes it with no result.
        /// </summary>
        public Task Dismiss() => Finish(null, true);

        Task Finish(object? result, bool dismissed)
        {
            if (Open.Remove(this))
            {
                Closed?.Invoke(this, new PopupClosedEventArgs(result, dismissed));
                _result!.TrySetResult(result);
            }
            return Task.CompletedTask;
        }
    }

    public static class PopupExtensions
    {
        /// <summary>
        /// Shows the popup over the page; completes with the result it is closed with.
        /// </summary>
        public static Task<object?> ShowPopupAsync(this Page page, Popup popup) => popup.Show();
    }
}

namespace CommunityToolkit.Maui.Behaviors
{
    public class StatusBarBehavior : Behavior<Page>
    {
        public static readonly BindableProperty StatusBarColorProperty =
            BindableProperty.Create(nameof(StatusBarColor), typeof(Color), typeof(StatusBarBehavior), Colors.Transparent);

        public Color StatusBarColor
        {
            get => (Color)GetValue(StatusBarColorProperty);
            set => SetValue(StatusBarColorProperty, value);
        }
    }
}

namespace CommunityToolkit.Maui.Alerts
{
    public interface IToast
    {
        Task Show(CancellationToken token = default);
    }

    public class Toast(string text) : IToast
    {
        public static IToast Make(string message, ToastDuration duration = ToastDuration.Short) => new Toast(message);

        public Task Show(CancellationToken token = default)
        {
            Trace.WriteLine($"Toast: {text}");
            return Task.CompletedTask;
        }
    }
}
