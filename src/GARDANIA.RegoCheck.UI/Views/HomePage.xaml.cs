using GARDANIA.RegoCheck.Core.Helpers;
using GARDANIA.RegoCheck.Core.Services;
using GARDANIA.RegoCheck.Core.ViewModels;
using System.Collections.Generic;

namespace GARDANIA.RegoCheck.UI.Views;

public partial class HomePage : ContentPage
{
    /// <summary>
    /// ViewModel associated with this page.
    /// </summary>
    private HomeViewModel _viewModel;

    public double ScrollViewRowHeight { get; set; }    

    /// <summary>
    /// Constructor method for instances of HomePage class.
    /// </summary>
    public HomePage()
    {
        // This must run first, because the named buttons are only assigned here and
        // SetPlatformSpecificTextTransform dereferences them.
        InitializeComponent();
        _viewModel = ServiceHelper.GetService<HomeViewModel>();
        // The XAML title, button texts and commands all bind to this view model, so it must be set
        // before the page is shown.
        BindingContext = _viewModel;

        // Track page load event
        ServiceHelper.GetService<ITelemetryService>().TrackEvent(
            "PageLoaded",
            new Dictionary<string, string>
            {
                { "Page", "HomePage" }
            });

        // Set the text transform based on platform: Android shows uppercase text, other platforms no transform.
        SetPlatformSpecificTextTransform();
    }

    /// <summary>
    /// Sets the text transform for child elements based on the platform.
    /// </summary>
    private void SetPlatformSpecificTextTransform()
    {
        var transform = DeviceInfo.Platform == DevicePlatform.Android
            ? TextTransform.Uppercase
            : TextTransform.None;

        // Setting it in code overrides any TextTransform from the HomePageButton or UseTerms
        // styles.
        RegoButton.TextTransform = transform;
        OnlineButton.TextTransform = transform;
        LinkButton.TextTransform = transform;
    }
}
