/*
 * Exposes localized titles for the shell's flyout header and menu. Each property looks up its text
 * on every read, and a key with no text gives an empty string.
 */
namespace GARDANIA.RegoCheck.Core.ViewModels;

/// <summary>
/// The shell's flyout header and menu titles.
/// </summary>
public class MainViewModel : BaseViewModel
{
    public MainViewModel() : base("")
    {
        Title = GetLocalizedString("MainPageTitle");
    }

    public string MainViewMenuHome => GetLocalizedString("MainViewMenuHome");

    public string MainViewMenuSearch => GetLocalizedString("MainViewMenuSearch");

    public string MainViewMenuSearchHistory => GetLocalizedString("MainViewMenuSearchHistory");

    public string MainViewMenuFavourites => GetLocalizedString("MainViewMenuFavourites");

    public string MainViewMenuSearchResult => GetLocalizedString("MainViewMenuSearchResult");
}
