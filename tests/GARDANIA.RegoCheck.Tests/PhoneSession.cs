using System.Text.RegularExpressions;
using Device;
using GARDANIA.RegoCheck.Core.Models;
using GARDANIA.RegoCheck.UI;

namespace GARDANIA.RegoCheck.Tests;

/// <summary>
/// The app started on a new phone, with steps that find what to tap by its text.
/// </summary>
public sealed class PhoneSession : IDisposable
{
    readonly string _dataDirectory = Path.Combine(Path.GetTempPath(), "regocheck-" + Guid.NewGuid());

    public PhoneSession(int apiLevel = 35)
    {
        // A new process on a phone starts with the app's statics unset.
        App.ApplicationVersionStatus = VersionStatus.Unknown;
        App.DeclinedUpdated = false;
        App.ShowedUpdateMessage = false;
        Phone = new Phone(_dataDirectory, apiLevel, TextWriter.Null);
        Screen = Phone.Screen();
    }

    public Phone Phone { get; }

    public string Screen { get; private set; }

    public T Service<T>() where T : notnull => Phone.Run(() => IPlatformApplication.Current!.Services.GetRequiredService<T>());

    public string Send(string line) => Screen = Phone.Send(line);

    /// <summary>
    /// Taps the numbered item whose text holds the given text, typing the text given after it.
    /// </summary>
    public string Tap(string text, string? typed = null)
    {
        var match = Regex.Matches(Screen, @"^\s*(\d+)\. (.*)$", RegexOptions.Multiline).FirstOrDefault(m => m.Groups[2].Value.Contains(text))
            ?? throw new Xunit.Sdk.XunitException($"Nothing to tap holds \"{text}\" on:\n{Screen}");
        return Send(typed == null ? match.Groups[1].Value : $"{match.Groups[1].Value} {typed}");
    }

    /// <summary>
    /// Opens Search from the menu, answering the update prompt and app messages that come first.
    /// </summary>
    public string OpenSearch()
    {
        Send("menu");
        Tap("Search");
        while (Screen.StartsWith("== Alert"))
        {
            Tap(Screen.Contains("Ignore") ? "Ignore" : "OK");
        }
        return Screen;
    }

    /// <summary>
    /// Searches from the Search page, accepting the terms of use when they are asked for.
    /// </summary>
    public string Search(string field, string value)
    {
        Tap(field, value);
        Tap("[SEARCH]");
        if (Screen.StartsWith("== Terms of Use required"))
        {
            Tap("[Accept]");
            Tap(field, value);
            Tap("[SEARCH]");
        }
        return Screen;
    }

    public void Dispose()
    {
        Phone.Dispose();
        Directory.Delete(_dataDirectory, true);
    }
}
