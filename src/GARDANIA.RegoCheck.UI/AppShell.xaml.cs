/*
 * Sets up the app's navigation shell: forces the light theme, binds the shell to the main view
 * model resolved from the service container, and obtains the search-term repository from the
 * database service.
 */
using GARDANIA.RegoCheck.Core.Database;
using GARDANIA.RegoCheck.Core.Helpers;
using GARDANIA.RegoCheck.Core.Models;
using GARDANIA.RegoCheck.Core.Services;
using GARDANIA.RegoCheck.Core.ViewModels;

namespace GARDANIA.RegoCheck.UI;

public partial class AppShell : Shell
{
    private MainViewModel _viewModel;

    public AppShell()
    {
        InitializeComponent();
        Application.Current.UserAppTheme = AppTheme.Light;
        _viewModel = ServiceHelper.GetService<MainViewModel>();
        // Shell bindings resolve against this view model.
        BindingContext = _viewModel;

        var dbService = ServiceHelper.GetService<IDatabaseService>();
        var searchTermRepository = dbService.GetRepository<SearchTerm>();

    }

    private void Shell_Navigating(object sender, ShellNavigatingEventArgs e)
    {
    }
}
