using System.Text.RegularExpressions;
using Android.Content;
using Color = Android.Graphics.Color;
using Android.Text;
using Android.Views;
using GARDANIA.RegoCheck.Core.Helpers;
using GARDANIA.RegoCheck.Core.Models;
using GARDANIA.RegoCheck.Core.Services;

namespace GARDANIA.RegoCheck.Tests;

/// <summary>
/// Each job of the app, driven from MainApplication on the device stand-in.
/// </summary>
[Collection("App")]
public class JobTests(ServiceFixture service)
{
    /// <summary>
    /// Picks out the numbered entries of a screen. For " 2. [SEARCH]" it gives "[SEARCH]", while an
    /// unnumbered line such as "   No past searches stored." is skipped; the optional leading
    /// whitespace also lets two-digit numbers match.
    /// </summary>
    static string[] Items(string screen) => Regex.Matches(screen, @"^\s*\d+\. (.*)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();

    [Fact]
    public void Job01_StartOpensHomeWithTheFlyout()
    {
        using var app = new PhoneSession();

        Assert.StartsWith("== Home ==", app.Screen);
        // Home offers exactly three things to tap, and the menu lists the four flyout items.
        Assert.Equal(3, Items(app.Screen).Length);
        Assert.Contains("1. SEARCH | Plate number and VIN availability, status and COI registration expiry", app.Screen);
        Assert.Contains("2. ONLINE SERVICES | Navigate to the GARDANIA website", app.Screen);
        Assert.Contains("3. ACCEPT THE TERMS OF USE", app.Screen);
        Assert.Equal(new[] { "Home", "Search", "Search History", "Favourites" }, Items(app.Send("menu")));
    }

    [Fact]
    public void Job02_TermsMustBeAcceptedBeforeSearching()
    {
        using var app = new PhoneSession();
        app.OpenSearch();
        app.Tap("PLATE NUMBER", "123HVY");

        // A search before the terms are accepted leads to the Terms of Use page instead of a
        // result.
        Assert.StartsWith("== Terms of Use required ==", app.Tap("[SEARCH]"));
        app.Tap("Accept the Terms of Use");
        Assert.Contains("Browser opened: https://www.gardania.example/regocheck/terms-of-use", app.Phone.Log);
        // Back from the terms page doesn't slip past them: it raises an alert, and that alert's OK
        // returns to the same page.
        Assert.Contains("== Alert: Setup hasn't been completed yet ==", app.Send("back"));
        Assert.StartsWith("== Terms of Use required ==", app.Tap("OK"));

        Assert.StartsWith("== Search ==", app.Tap("[Accept]"));
        // Accepting is kept in IAppSettingsService, after which a plate search reaches the result
        // page.
        Assert.True(app.Service<IAppSettingsService>().AcceptedTerms);
        Assert.StartsWith("== Search Result ==", app.Search("PLATE NUMBER", "123HVY"));
    }

    [Fact]
    public void Job03_HomeOpensSearchAndItsAddresses()
    {
        using var app = new PhoneSession();
        var navigation = app.Service<INavigationService>();
        // NavigateToWebUrl runs on the main thread. Sending an empty line changes nothing but
        // returns the new screen, now showing the web page.
        app.Phone.Run(() => navigation.NavigateToWebUrl("https://www.gardania.example/online-services"));
        Assert.Contains("(web page https://www.gardania.example/online-services)", app.Send(""));
        app.Send("back");

        app.Tap("ONLINE SERVICES");
        app.Tap("ACCEPT THE TERMS OF USE");
        // With the terms accepted, SEARCH on Home is met by the Update Required alert rather than
        // the Search page.
        Assert.StartsWith("== Alert: Update Required ==", app.Tap("SEARCH"));
        // Only the two taps open a browser. The earlier NavigateToWebUrl showed its page inside
        // the app, so it adds no Browser line.
        Assert.Equal(new[] { "Browser opened: https://www.gardania.example/online-services", "Browser opened: https://www.gardania.example/regocheck/terms-of-use" },
            app.Phone.Log.Where(l => l.StartsWith("Browser")));
    }

    [Fact]
    public void Job04_SearchByPlateAndByVinShowsTheRecordAndKeepsIt()
    {
        using var app = new PhoneSession();
        app.OpenSearch();

        var vehicle = app.Search("PLATE NUMBER", "123HVY");
        Assert.Contains("KENWORTH T610 PRIME MOVER", vehicle);
        Assert.Contains("6F9T610AAK0123456", vehicle);
        Assert.Contains("22500 kg", vehicle);
        app.Send("back");
        // SN88231 entered as a VIN brings back a vessel, shown with a HIN/SIN line instead of a
        // VIN.
        var vessel = app.Search("VEHICLE IDENTIFICATION NUMBER", "SN88231");
        Assert.Contains("HIN/SIN: ", vessel);
        Assert.Contains("AUQTX12345A616SN88231", vessel);
        Assert.Contains("QUINTREX 420 OPEN BOAT", vessel);

        app.Send("menu");
        var history = Items(app.Tap("Search History"));
        // History lists the newest search first. Each row adds two entries, the row and its menu
        // button, so the older 123HVY record is at index 2.
        Assert.StartsWith("QUINTREX 420 OPEN BOAT | AB123Q  HIN/SIN:AUQTX12345A616SN88231", history[0]);
        Assert.StartsWith("KENWORTH T610 PRIME MOVER | 123HVY  VIN:6F9T610AAK0123456", history[2]);
    }

    [Fact]
    public async Task Job05_SearchErrorsAreShown()
    {
        using var app = new PhoneSession();
        app.OpenSearch();

        Assert.Contains("Unable to complete search. Please try again later.", app.Tap("[SEARCH]"));
        // An unknown plate puts the service's message in a popup whose only entry is that message.
        Assert.Equal("== Popup ==\n 1. No registration was found for plate ZZZ999.\n", app.Search("PLATE NUMBER", "ZZZ999").ReplaceLineEndings("\n"));
        app.Tap("No registration");
        // With the service stopped, the app shows the update message. Starting the service again
        // in finally leaves it running for the other tests of the collection.
        await service.DisposeAsync();
        try
        {
            Assert.Contains("1. Unable to check your registration details. Please update the application.", app.Tap("[SEARCH]"));
        }
        finally
        {
            await service.Start();
        }
    }

    [Fact]
    public void Job06_SuggestionsComeFromPastSearches()
    {
        using var app = new PhoneSession();
        app.OpenSearch();
        app.Search("PLATE NUMBER", "123HVY");
        app.Send("back");

        // Typing 12 offers the earlier 123HVY search, plate then description, and tapping it opens
        // its result.
        var suggestions = app.Tap("PLATE NUMBER", "12");
        Assert.Contains("123HVY  KENWORTH T610 PRIME MOVER", suggestions);
        Assert.StartsWith("== Search Result ==", app.Tap("123HVY  KENWORTH"));
        app.Send("back");
        app.Tap("VEHICLE IDENTIFICATION NUMBER", "6F9");
        Assert.StartsWith("== Search History ==", app.Tap("View Search History"));
    }

    [Fact]
    public void Job07_TheResultPageActsOnTheRecord()
    {
        using var app = new PhoneSession();
        app.OpenSearch();
        app.Search("PLATE NUMBER", "123HVY");

        // Tapping the empty star adds a favourite, and the toolbar then shows the filled star.
        Assert.Contains("[ic_star.png] (toolbar)", app.Tap("ic_star_border.png"));
        app.Tap("Copy VIN");
        app.Tap("Reminder");
        // Two entries read exactly Reminder. This sends the number of the last of them, so both
        // calendar events checked below get added.
        app.Send((Array.LastIndexOf(Items(app.Screen), "Reminder") + 1).ToString());
        app.Tap("[Renew Now]");
        Assert.Contains("Toast: Favourite Added", app.Phone.Log);
        Assert.Contains("Clipboard: 6F9T610AAK0123456", app.Phone.Log);
        // The rego reminder falls on 30/06/2030, the expiry shown for 123HVY, and runs from 13:00
        // to 13:10. Its description names the plate and that date.
        Assert.Contains(app.Phone.Log, l => l.StartsWith("Calendar event: \"Rego Check\" 2030-06-30 13:00 to 2030-06-30 13:10: Your 123HVY expires on 30/06/2030"));
        Assert.Contains(app.Phone.Log, l => l.StartsWith("Calendar event: \"COI Expiry Reminder\" 2030-03-31 13:00 to 2030-03-31 13:10"));
        Assert.Contains("Browser opened: https://www.gardania.example/registration/renew", app.Phone.Log);
        Assert.StartsWith("== Search ==", app.Tap("[Search Again]"));

        // The 456CAR result carries a LAM status and a link that opens the lower ADR mass page in
        // a browser.
        Assert.Contains("LAM Status: ", app.Search("PLATE NUMBER", "456CAR"));
        app.Tap("Find out how your LAM");
        Assert.Contains("Browser opened: https://www.gardania.example/heavy-vehicles/lower-adr-mass", app.Phone.Log);
    }

    [Fact]
    public void Job08_SearchHistoryListsSearchesAgainDeletesAndClears()
    {
        using var app = new PhoneSession();
        app.OpenSearch();
        app.Search("PLATE NUMBER", "123HVY");
        app.Send("back");
        app.Search("PLATE NUMBER", "789TRL");
        app.Send("menu");
        app.Tap("Search History");

        // Tapping a history row searches again and opens that record's result.
        Assert.StartsWith("== Search Result ==", app.Tap("KENWORTH"));
        Assert.Contains("123HVY", app.Screen);
        app.Send("back");
        Assert.Contains("Delete Search History?", app.Tap("ic_dots_vertical.png"));
        // Deleting one entry through a row's menu leaves only the 123HVY row, dated today in
        // dd/MM/yyyy. That row's menu button and the CLEAR ALL toolbar item remain with it.
        var history = Items(app.Tap("Delete Search History?"));
        Assert.Equal(new[] { "KENWORTH T610 PRIME MOVER | 123HVY  VIN:6F9T610AAK0123456 | Last searched " + DateTime.Now.ToString("dd/MM/yyyy"), "[ic_dots_vertical.png]", "[CLEAR ALL] (toolbar)" }, history);
        Assert.Contains("== Alert: Delete Search History? ==", app.Tap("CLEAR ALL"));
        // Confirming CLEAR ALL with OK empties the list, leaving only its empty-state text.
        Assert.Equal("== Search History ==\n   No past searches stored.\n", app.Tap("OK").ReplaceLineEndings("\n"));
    }

    [Fact]
    public void Job09_FavouritesListSearchesAgainDeletesAndClears()
    {
        using var app = new PhoneSession();
        app.OpenSearch();
        app.Search("PLATE NUMBER", "123HVY");
        app.Tap("ic_star_border.png");
        app.Send("back");
        app.Search("VEHICLE IDENTIFICATION NUMBER", "JTDBR32E720123456");
        app.Tap("ic_star_border.png");
        app.Send("menu");
        app.Tap("Favourites");

        Assert.StartsWith("== Search Result ==", app.Tap("KENWORTH"));
        app.Send("back");
        // Taps the first row's menu button, whose View entry opens that favourite's result.
        app.Send((Array.IndexOf(Items(app.Screen), "[ic_dots_vertical.png]") + 1).ToString());
        Assert.StartsWith("== Search Result ==", app.Tap("View"));
        app.Send("back");
        app.Tap("ic_dots_vertical.png");
        // Removing a favourite through its menu drops the TOYOTA record from the list.
        Assert.DoesNotContain("TOYOTA", app.Tap("Remove Favourite?"));
        Assert.Contains("== Alert: Delete Favourites? ==", app.Tap("CLEAR ALL"));
        Assert.Contains("No favourites stored.", app.Tap("OK"));
    }

    [Fact]
    public void Job10_ANewerAndroidVersionPromptsAnUpdate()
    {
        using var app = new PhoneSession();
        app.Send("menu");

        // The version feed makes the app warn that this version expires in 2 months, and Update
        // Now opens the Play Store page.
        Assert.Contains("A new app update is available, this version will expire in 2 months.", app.Tap("Search"));
        app.Tap("Update Now");
        Assert.Contains("Browser opened: https://play.google.com/store/apps/details?id=example.gardania.regocheck", app.Phone.Log);
    }

    [Fact]
    public async Task Job11_AppMessagesShowOnceEach()
    {
        using var app = new PhoneSession();
        app.Send("menu");
        app.Tap("Search");

        // Ignoring the update prompt brings up the published app message. OK leads on to Search,
        // and a second visit goes straight to Search.
        Assert.StartsWith("== Alert: Scheduled maintenance ==\nSearches may be unavailable on Sunday from 2am to 4am.", app.Tap("Ignore").ReplaceLineEndings("\n"));
        Assert.StartsWith("== Search ==", app.Tap("OK"));
        app.Send("menu");
        app.Tap("Home");
        app.Send("menu");
        Assert.StartsWith("== Search ==", app.Tap("Search"));
        // Only one view, of message 1, is stored in the database.
        Assert.Equal(new[] { 1 }, (await app.Service<IDatabaseService>().GetAppMessageViews()).Select(v => v.MessageId));
    }

    [Fact]
    public void Job12_PageAndErrorEventsReachTelemetry()
    {
        using var app = new PhoneSession();

        // Loading HomePage has already been sent to Firebase as an event by the time the session
        // starts.
        Assert.Contains("Firebase event PageLoaded Page=HomePage", app.Phone.Log);
        // An error tracked on the main thread reaches Firebase as an exception plus one custom key
        // per property, here Page=Search.
        app.Phone.Run(() => ServiceHelper.GetService<ITelemetryService>()).TrackError(new InvalidOperationException("boom"), new Dictionary<string, string> { ["Page"] = "Search" });
        Assert.Contains(app.Phone.Log, l => l.StartsWith("Firebase exception System.InvalidOperationException: boom"));
        Assert.Contains("Firebase key Page=Search", app.Phone.Log);
        // The session and ServiceHelper resolve the same telemetry instance.
        Assert.Same(app.Service<ITelemetryService>(), app.Phone.Run(() => ServiceHelper.GetService<ITelemetryService>()));
    }

    [Fact]
    public void Job13_TheFlyoutLayoutNavigatesAndBrowsesInside()
    {
        using var app = new PhoneSession();
        var settings = app.Service<IAppSettingsService>();
        // The terms are accepted straight in settings, so searches in the flyout layout aren't
        // held at the terms page.
        app.Phone.Run(() => settings.AcceptedTerms = true);
        // The layout command makes the flyout page the window's page, and the menu then shows its
        // flyout with the same four items.
        app.Send("layout");
        app.Send("menu");

        Assert.Equal(new[] { "Home", "Search", "Search History", "Favourites" }, Items(app.Screen));
        app.Tap("Search History");
        Assert.StartsWith("== Search History ==", app.Screen);
        app.OpenSearch();
        Assert.Contains("22500 kg", app.Search("PLATE NUMBER", "123HVY"));
        app.Send("menu");
        app.Tap("Home");
        Assert.Contains("(web page https://www.gardania.example/online-services)", app.Tap("ONLINE SERVICES"));
        var navigation = app.Service<INavigationService>();
        // The action sheet is started on the main thread and the empty line shows it. After Option
        // 2 is tapped, its task has finished with that option as Data.
        var sheet = app.Phone.Run(() => navigation.ShowActionsAsync(Popups.FavouritesMenu));
        app.Send("");
        app.Tap("Option 2");
        Assert.Equal("Option 2", sheet.Result!.Data);
    }

    [Fact]
    public async Task Job14_AndroidBarsKeyboardAndCalendar()
    {
        using var app = new PhoneSession();
        // The activity's content view holds the views tagged TAG_STATUS_BAR and TAG_NAV_BAR, both
        // coloured #003c6a.
        var content = (ViewGroup)app.Phone.Activity.Window.FindViewById(Android.Resource.Id.Content)!;

        Assert.Equal(Color.ParseColor("#003c6a"), content.FindViewWithTag("TAG_STATUS_BAR")!.BackgroundColor);
        Assert.Equal(Color.ParseColor("#003c6a"), content.FindViewWithTag("TAG_NAV_BAR")!.BackgroundColor);
        // Builds an Entry handler by hand and gives it an EditText as its platform view. It then
        // attaches the handler to a new Entry, so the app's mappings set that EditText's input
        // type.
        var keyboard = app.Phone.Run(() =>
        {
            var context = ((IElement)app.Phone.Window).Handler!.MauiContext!;
            var handler = (Microsoft.Maui.Handlers.ElementHandler)context.Handlers.GetHandler(typeof(Entry));
            typeof(Microsoft.Maui.Handlers.ElementHandler).GetProperty("PlatformView")!.SetValue(handler, new Android.Widget.EditText(app.Phone.Activity));
            handler.SetMauiContext(context);
            new Entry { Handler = (IViewHandler)handler };
            return ((Android.Widget.EditText)handler.PlatformView!).InputType;
        });
        // The keyboard is for text, with the visible-password variation and capital letters.
        Assert.Equal(InputTypes.ClassText | InputTypes.TextVariationVisiblePassword | InputTypes.TextFlagCapCharacters, keyboard);
        Assert.True(await app.Service<IAppService>().CheckCalendarPermissionsAsync());
    }
}
