/*
 * Holds app-wide static state (two flags, a version status and a fixed current version 10.9.2) and
 * sets the shell as the main page.
 */
using GARDANIA.RegoCheck.Core.Models;

namespace GARDANIA.RegoCheck.UI;

public partial class App : Application
{
    public static bool DeclinedUpdated;
    public static bool ShowedUpdateMessage;
    public static VersionStatus ApplicationVersionStatus;
    
    public static GARDANIA.RegoCheck.Core.Models.Version CurrentVersion = new()
    {
        Major = 10,
        Minor = 9,
        Build = 2
    };

    public App()
    {
        // Loads the XAML resources before the shell page is created.
        InitializeComponent();

        MainPage = new AppShell();
    }

}
