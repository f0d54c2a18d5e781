// Stand-in for the Android phone that runs the app. It starts the app as Android does (the
// [Application] class, then the activity marked MainLauncher), gives MAUI what a phone gives it
// (main thread, Essentials, dialogs), and shows the screen as text: the page, an alert or a popup
// over it, or the flyout menu, with everything that can be tapped or typed into numbered. Toasts,
// opened addresses, calendar events, the clipboard and telemetry are shown as they happen.
using System.Diagnostics;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls.Internals;
using AndroidApplication = Android.App.Application;
using MauiWindow = Microsoft.Maui.Controls.Window;

namespace Device;

public sealed class Phone : IDisposable
{
    static readonly MethodInfo SendTapped = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.NonPublic | BindingFlags.Instance)!;

    readonly Looper _looper;
    readonly TextWriter _output;
    readonly TraceListener _traceListener;
    readonly Queue<Dialog> _dialogs = new Queue<Dialog>();
    readonly List<Action<string>> _actions = new List<Action<string>>();
    readonly HashSet<Element> _shown = new HashSet<Element>();
    MauiAppCompatActivity _activity = null!;
    bool _menuOpen;

    /// <summary>
    /// Everything shown as it happened: toasts, addresses opened, calendar events, the clipboard,
    /// telemetry and crashes.
    /// </summary>
    public List<string> Log { get; } = new List<string>();

    public MauiWindow Window { get; private set; } = null!;

    /// <summary>
    /// Starts the app on a phone whose storage is the data folder and whose API level is given.
    /// </summary>
    public Phone(string dataDirectory, int apiLevel, TextWriter output)
    {
        _output = output;
        _looper = new Looper(exception => Show($"App crashed: {exception}"));
        DispatcherProvider.SetCurrent(new CurrentPhone(_looper));
        _traceListener = new ShowListener(this);
        Trace.Listeners.Add(_traceListener);
        Context.ActivityStarted += ShowIntent;
        Directory.CreateDirectory(dataDirectory);
        _looper.Invoke(() =>
        {
            // Build.VERSION.SdkInt is set here from the constructor's API level. A real phone
            // fixes it to its own Android release, whereas this lets one run act as any API level.
            Build.VERSION.SdkInt = (BuildVersionCodes)apiLevel;
            // The phone's user has allowed the app its calendar.
            Context.GrantedPermissions.UnionWith(new[] { Android.Manifest.Permission.ReadCalendar, Android.Manifest.Permission.WriteCalendar });
            Popup.Open.Clear();
            Essentials.Install(dataDirectory, Show);
            // Instead of native dialogs, alerts and action sheets are queued as Dialogs and shown
            // as numbered text. An alert's task gives true only when its Accept button, if it has
            // one, is the choice.
            MauiApplication.PhoneServices = (IKeyedServiceProvider)new ServiceCollection()
                .AddKeyedSingleton<Func<Page, AlertArguments, Task<bool>>>("Microsoft.Maui.Controls.DisplayAlert", (_, _) => (page, alert) =>
                    Ask(alert.Title, alert.Message, new[] { alert.Accept, alert.Cancel }).ContinueWith(choice => alert.Accept != null && choice.Result == alert.Accept))
                .AddKeyedSingleton<Func<Page, ActionSheetArguments, Task<string>>>("Microsoft.Maui.Controls.DisplayActionSheet", (_, _) => (page, sheet) =>
                    Ask(sheet.Title, null, sheet.Buttons.Append(sheet.Destruction).Append(sheet.Cancel).ToArray()))
                .BuildServiceProvider();

            var assembly = typeof(GARDANIA.RegoCheck.UI.MauiProgram).Assembly;
            var applicationType = assembly.GetTypes().Single(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
            ((AndroidApplication)Activator.CreateInstance(applicationType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer)!).OnCreate();
            var activityType = assembly.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            _activity = (MauiAppCompatActivity)Activator.CreateInstance(activityType)!;
            // Only the activity's creation is driven, with no saved state. No start or resume step
            // follows as it would on Android.
            _activity.PerformCreate(null);
            Window = (MauiWindow)Microsoft.Maui.Controls.Application.Current!.Windows[0];
            // As on a phone, a page navigated to comes on screen at once.
            ((Shell)Window.Page!).Navigated += (_, _) => CurrentPage();
            return CurrentPage();
        });
    }

    public Android.App.Activity Activity => _activity;

    /// <summary>
    /// Runs the function on the phone's main thread, where the app's objects live.
    /// </summary>
    public T Run<T>(Func<T> function) => _looper.Invoke(function);

    /// <summary>
    /// Carries out one line of input and returns the screen once the app has settled.
    /// </summary>
    public string Send(string line)
    {
        _looper.Enqueue(() =>
        {
            Do(line.Trim());
            CurrentPage();
        });
        return Screen();
    }

    /// <summary>
    /// The screen once the app has settled.
    /// </summary>
    public string Screen()
    {
        _looper.WaitForIdle(() => _dialogs.Count > 0 || Popup.Open.Count > 0);
        return _looper.Invoke(Render);
    }

    void Do(string line)
    {
        var space = line.IndexOf(' ');
        var word = space < 0 ? line : line[..space];
        var text = space < 0 ? null : line[(space + 1)..];
        if (int.TryParse(word, out var number) && number >= 1 && number <= _actions.Count)
        {
            _actions[number - 1](text ?? "");
        }
        else if (word == "back")
        {
            Back();
        }
        else if (word == "menu")
        {
            _menuOpen = true;
        }
        else if (word == "layout")
        {
            // The app's other layout, the flyout page with its own menu, as the window's page.
            Window.Page = IPlatformApplication.Current!.Services.GetRequiredService<GARDANIA.RegoCheck.UI.AppLayoutPage>();
        }
        else if (line != "")
        {
            Show($"Not understood: {line}. Type a number, a number and text, back, menu, layout or quit.");
        }
    }

    void Back()
    {
        if (_dialogs.TryPeek(out var dialog))
        {
            // Back cancels a dialog that has a cancel button.
            if (dialog.Buttons[^1] != null) Answer(dialog, dialog.Buttons[^1]!);
        }
        else if (Popup.Open.LastOrDefault() is Popup popup)
        {
            popup.Dismiss();
        }
        else if (_menuOpen)
        {
            _menuOpen = false;
        }
        else if (!((IWindow)Window).BackButtonClicked())
        {
            // A phone would leave the app when back has nothing left to close. Here the app stays
            // and only a log line is written.
            Show("Back: the app has nothing to go back to.");
        }
    }

    Task<string> Ask(string? title, string? message, string?[] buttons)
    {
        var dialog = new Dialog(title, message, buttons, new TaskCompletionSource<string>());
        _dialogs.Enqueue(dialog);
        return dialog.Choice.Task;
    }

    void Answer(Dialog dialog, string button)
    {
        _dialogs.Dequeue();
        dialog.Choice.SetResult(button);
    }

    /// <summary>
    /// The page on screen, made and given its handlers as a phone's renderer does.
    /// </summary>
    Page CurrentPage()
    {
        var page = Window.Page!;
        if (page is Shell shell)
        {
            if (shell.CurrentItem?.CurrentItem?.CurrentItem is IShellContentController content)
            {
                content.GetOrCreateContent();
            }
            page = shell.CurrentPage;
        }
        else if (page is FlyoutPage flyout)
        {
            _activity.ShowPage(flyout);
            page = flyout.Detail;
        }
        page = page.Navigation.ModalStack.LastOrDefault() ?? page;
        if (page is NavigationPage navigation)
        {
            _activity.ShowPage(navigation);
            page = navigation.CurrentPage;
        }
        _activity.ShowPage(page);
        return page;
    }

    string Render()
    {
        _actions.Clear();
        _shown.Clear();
        var screen = new StringBuilder();
        if (_dialogs.TryPeek(out var dialog))
        {
            screen.AppendLine($"== Alert: {dialog.Title} ==");
            if (!string.IsNullOrEmpty(dialog.Message)) screen.AppendLine(dialog.Message);
            foreach (var button in dialog.Buttons.Where(b => b != null))
            {
                Act(screen, button!, _ => Answer(dialog, button!));
            }
        }
        else if (Popup.Open.LastOrDefault() is Popup popup)
        {
            screen.AppendLine("== Popup ==");
            Walk(screen, popup);
        }
        else if (_menuOpen && Window.Page is Shell shell)
        {
            screen.AppendLine("== Menu ==");
            foreach (var item in ((IShellController)shell).GenerateFlyoutGrouping().SelectMany(group => group))
            {
                Act(screen, ((BaseShellItem)item).Title, _ => { _menuOpen = false; ((IShellController)shell).OnFlyoutItemSelected(item); });
            }
        }
        else if (_menuOpen && Window.Page is FlyoutPage flyout)
        {
            screen.AppendLine("== Menu ==");
            Walk(screen, flyout.Flyout);
        }
        else
        {
            var page = CurrentPage();
            screen.AppendLine($"== {page.Title} ==");
            Walk(screen, page);
            foreach (var item in page.ToolbarItems)
            {
                Act(screen, $"[{item.Text ?? ImageName(item.IconImageSource)}] (toolbar)", _ => ((IMenuItemController)item).Activate());
            }
        }
        return screen.ToString();
    }

    void Walk(StringBuilder screen, Element element)
    {
        if (element is VisualElement { IsVisible: false } || !_shown.Add(element))
        {
            return;
        }
        switch (element)
        {
            case Button button:
                Act(screen, $"[{button.Text}]", _ => ((IButtonController)button).SendClicked());
                return;
            case ImageButton imageButton:
                Act(screen, $"[{ImageName(imageButton.Source)}]", _ => ((IButtonController)imageButton).SendClicked());
                return;
            case Entry entry:
                Field(screen, entry);
                return;
            case ItemsView items:
                Items(screen, items);
                return;
            case WebView { Source: UrlWebViewSource source }:
                screen.AppendLine($"   (web page {source.Url})");
                return;
            case ActivityIndicator { IsRunning: true }:
                screen.AppendLine("   (working...)");
                return;
            case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is TapGestureRecognizer tap:
                var texts = string.Join(" | ", view.GetVisualTreeDescendants().OfType<Label>().Where(l => l.IsVisible && !string.IsNullOrWhiteSpace(l.Text)).Select(l => (l == view || _shown.Add(l)) ? Text(l) : null).Where(t => t != null));
                Act(screen, texts == "" ? "(tap)" : texts, _ => SendTapped.Invoke(tap, new object?[] { view, null }));
                break;
            case Label label when !string.IsNullOrWhiteSpace(label.Text):
                screen.AppendLine($"   {Text(label)}");
                return;
        }
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
        {
            Walk(screen, child);
        }
    }

    void Field(StringBuilder screen, Entry entry)
    {
        // A floating label laid over the entry stands for its placeholder.
        var overlay = (entry.Parent as Layout)?.Children.OfType<Label>().FirstOrDefault(l => l.InputTransparent);
        if (overlay != null) _shown.Add(overlay);
        var placeholder = string.IsNullOrEmpty(entry.Placeholder) ? overlay?.Text : entry.Placeholder;
        if (entry.IsReadOnly)
        {
            if (!string.IsNullOrEmpty(entry.Text)) screen.AppendLine($"   {entry.Text}");
            return;
        }
        Act(screen, $"[{placeholder}: {entry.Text}] (type: number and text)", text =>
        {
            foreach (var other in ((IVisualTreeElement)Window).GetVisualTreeDescendants().OfType<Entry>().Where(e => e != entry && e.IsFocused))
            {
                ((IView)other).IsFocused = false;
            }
            ((IView)entry).IsFocused = true;
            // The whole text is set at once, so the entry changes in one step rather than key by
            // key as it would with a phone's keyboard.
            entry.Text = text;
        });
    }

    void Items(StringBuilder screen, ItemsView items)
    {
        foreach (var item in items.ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>())
        {
            var template = items.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, items) : items.ItemTemplate;
            if (template?.CreateContent() is not View row)
            {
                Act(screen, item.ToString() ?? "", _ => Select(items, item));
                continue;
            }
            row.BindingContext = item;
            if (items is SelectableItemsView { SelectionMode: not SelectionMode.None })
            {
                Act(screen, string.Join(" | ", row.GetVisualTreeDescendants().OfType<Label>().Select(l => l.Text).Where(t => !string.IsNullOrWhiteSpace(t))), _ => Select(items, item));
            }
            else
            {
                Walk(screen, row);
            }
        }
    }

    void Select(ItemsView items, object item)
    {
        if (items is SelectableItemsView selectable)
        {
            selectable.SelectedItem = item;
            _menuOpen = false;
        }
    }

    void Act(StringBuilder screen, string text, Action<string> action)
    {
        _actions.Add(action);
        screen.AppendLine($"{_actions.Count,2}. {text}");
    }

    static string Text(Label label) => label.TextTransform == TextTransform.Uppercase ? label.Text.ToUpperInvariant() : label.Text;

    static string ImageName(ImageSource? source) => (source as FileImageSource)?.File ?? "image";

    void ShowIntent(Intent intent)
    {
        // On a phone this intent opens the calendar app to add the event. Here its title, local
        // start and end times and description are only logged.
        if (intent.Action == Intent.ActionInsert && intent.Data == Android.Provider.CalendarContract.Events.ContentUri)
        {
            string Time(string extra) => DateTimeOffset.FromUnixTimeMilliseconds((long)intent.Extras[extra]!).ToLocalTime().ToString("yyyy-MM-dd HH:mm");
            Show($"Calendar event: \"{intent.Extras["title"]}\" {Time("beginTime")} to {Time("endTime")}: {intent.Extras["description"]}");
        }
        else
        {
            Show($"Activity started: {intent}");
        }
    }

    void Show(string line)
    {
        lock (Log)
        {
            Log.Add(line);
            _output.WriteLine($"  >> {line}");
        }
    }

    public void Dispose()
    {
        _looper.Invoke(() =>
        {
            ((IWindow)Window).Destroying();
            return true;
        });
        Trace.Listeners.Remove(_traceListener);
        Context.ActivityStarted -= ShowIntent;
        _looper.Dispose();
    }

    sealed record Dialog(string? Title, string? Message, string?[] Buttons, TaskCompletionSource<string> Choice);

    sealed class ShowListener(Phone phone) : TraceListener
    {
        public override void Write(string? message) => WriteLine(message);

        public override void WriteLine(string? message) => phone.Show(message ?? "");
    }

    sealed class CurrentPhone(Looper looper) : IDispatcherProvider
    {
        public IDispatcher? GetForCurrentThread() => looper;
    }
}
