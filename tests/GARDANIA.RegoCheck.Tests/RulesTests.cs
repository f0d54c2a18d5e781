/*
 * Drives the app through PhoneSession on a simulated phone, finding screens and taps by their
 * text, and also calls the database service, DateTimeSpan and Version directly. Every test starts
 * its own session and disposes it at the end. The "App" collection shares one ServiceFixture, so
 * the registration service runs for the whole collection and these tests don't run alongside each
 * other.
 */
using Android.Views;
using GARDANIA.RegoCheck.Core.Models;
using GARDANIA.RegoCheck.Core.Services;
using Version = GARDANIA.RegoCheck.Core.Models.Version;

namespace GARDANIA.RegoCheck.Tests;

/// <summary>
/// The rules and branches the jobs rest on, in the app as MainApplication builds it.
/// </summary>
[Collection("App")]
public class RulesTests
{
    [Fact]
    public void DecliningTheTermsTellsWhyAndGoesHome()
    {
        using var app = new PhoneSession();
        app.OpenSearch();
        // Searching before the terms are accepted brings up the Terms of Use prompt in place of a
        // result.
        app.Tap("PLATE NUMBER", "123HVY");
        app.Tap("[SEARCH]");

        Assert.Contains("Terms of Use must be accepted to unlock all features", app.Tap("[Decline]"));
        Assert.StartsWith("== Home ==", app.Tap("OK"));
        Assert.False(app.Service<IAppSettingsService>().AcceptedTerms);
    }

    [Fact]
    public void SearchFieldsClearEachOtherAndBackGoesHome()
    {
        using var app = new PhoneSession();
        app.OpenSearch();
        app.Tap("PLATE NUMBER", "123HVY");

        // Typing a VIN empties the plate field, which then shows as "[PLATE NUMBER: ]".
        Assert.Contains("[PLATE NUMBER: ] (type", app.Tap("VEHICLE IDENTIFICATION NUMBER", "JTDBR32E720123456"));
        Assert.Contains("TOYOTA COROLLA SEDAN", app.Search("VEHICLE IDENTIFICATION NUMBER", "JTDBR32E720123456"));
        // The first back leaves the result, and the second reaches Home.
        app.Send("back");
        Assert.StartsWith("== Home ==", app.Send("back"));
    }

    [Fact]
    public void AVinKeptInHistoryIsSearchedByItsPlate()
    {
        using var app = new PhoneSession();
        app.OpenSearch();
        // This plate search puts the vessel into the search history, and the VIN search below
        // looks for it there.
        app.Search("PLATE NUMBER", "AB123Q");
        app.Send("back");

        // The kept vessel number joins its HIN and serial number, which the service can't find.
        Assert.Contains("QUINTREX 420 OPEN BOAT", app.Search("VEHICLE IDENTIFICATION NUMBER", "AUQTX12345A616SN88231"));
    }

    [Fact]
    public void TheFailedPopupClosesByItself()
    {
        using var app = new PhoneSession();
        app.OpenSearch();

        Assert.StartsWith("== Popup ==", app.Search("PLATE NUMBER", "ZZZ999"));
        // The wait is longer than the popup stays open; Phone.Screen() is read again because the
        // Screen property changes only on Send.
        Thread.Sleep(5500);
        Assert.StartsWith("== Search ==", app.Phone.Screen());
    }

    [Fact]
    public void ClearAllAnsweredNoAndAPopupCancelledKeepTheItems()
    {
        using var app = new PhoneSession();
        app.OpenSearch();
        app.Search("PLATE NUMBER", "123HVY");
        app.Tap("ic_star_border.png");
        app.Send("menu");
        app.Tap("Favourites");

        // Clear All answered with Cancel, the item menu cancelled, and the menu closed with back
        // should each leave the favourite in place.
        app.Tap("CLEAR ALL");
        Assert.Contains("KENWORTH", app.Tap("Cancel"));
        app.Tap("ic_dots_vertical.png");
        Assert.Contains("KENWORTH", app.Tap("[Cancel]"));
        app.Tap("ic_dots_vertical.png");
        Assert.Contains("KENWORTH", app.Send("back"));
    }

    [Fact]
    public async Task TheDatabaseKeepsItsRules()
    {
        using var app = new PhoneSession();
        var database = app.Service<IDatabaseService>();
        var start = new DateTime(2026, 1, 1);
        // This adds 23 terms searched on days 0 to 22, then searches P0 again on day 30, which
        // updates it without adding a copy. Cleanup keeps 20, so P1, P2 and P3, the oldest, are
        // dropped.
        for (var i = 0; i < 23; i++)
        {
            await database.AddOrUpdateSearchTerm(new SearchTerm { Plate = $"P{i}", VIN = $"V{i}", SearchedDate = start.AddDays(i), UpdateDate = start });
        }
        await database.AddOrUpdateSearchTerm(new SearchTerm { Plate = "P0", VIN = "V0", SearchedDate = start.AddDays(30), UpdateDate = start.AddDays(30) });
        await database.CleanupSearchTerms();
        var result = new SearchResult { PlateNumber = "P1", VIN = "V1" };
        // AddOrRemoveFavourite toggles, so the second call removes the favourite the first one
        // added.
        await database.AddOrRemoveFavourite(result);
        var added = await database.IsFavourite("P1", "V1");
        await database.AddOrRemoveFavourite(result);
        // A message Id viewed twice should still leave a single view row.
        await database.AddOrUpdateAppMessageView(new AppMessage { Id = 7 });
        await database.AddOrUpdateAppMessageView(new AppMessage { Id = 7 });

        var terms = await database.GetSearchTerms();
        Assert.Equal(20, terms.Count);
        Assert.Equal(new[] { "P0" }.Concat(Enumerable.Range(4, 19).Select(i => $"P{i}")).Order(), terms.Select(t => t.Plate).Order());
        Assert.Equal(start.AddDays(30), terms.Single(t => t.Plate == "P0").SearchedDate);
        Assert.True(added);
        Assert.False(await database.IsFavourite("P1", "V1"));
        Assert.Single(await database.GetAppMessageViews());
    }

    [Fact]
    public void DateSpansAndVersionsCountEachPartInItsOwnPlace()
    {
        // From 29 Feb 2024 to noon on 28 Mar 2025 the expected span is 1 year, 0 months, 28 days
        // and 12 hours.
        var span = DateTimeSpan.CompareDates(new DateTime(2024, 2, 29), new DateTime(2025, 3, 28, 12, 0, 0));

        Assert.Equal((1, 0, 28, 12), (span.Years, span.Months, span.Days, span.Hours));
        // Minor 10 beats 9 as a number, not as text, and Build only counts when Major and Minor
        // are equal.
        Assert.True(new Version { Major = 1, Minor = 10 } > new Version { Major = 1, Minor = 9, Build = 15 });
    }

    [Fact]
    public void BelowApi35TheBarsKeepTheirThemeColours()
    {
        // At API 34 the app adds no views to the content view, leaving the system bars in their
        // theme colours.
        using var app = new PhoneSession(34);
        var content = (ViewGroup)app.Phone.Activity.Window.FindViewById(Android.Resource.Id.Content)!;

        Assert.Empty(content.Children);
    }
}
