namespace GARDANIA.RegoCheck.UI.Views;

using System.Threading.Tasks;
using GARDANIA.RegoCheck.Core.Helpers;
using GARDANIA.RegoCheck.Core.Services;
using GARDANIA.RegoCheck.Core.ViewModels;
using GARDANIA.RegoCheck.UI.Controls;

/// <summary>
/// Represents a page for searching by registration number or VIN.
/// </summary>
public partial class SearchPage
{
    private readonly SearchViewModel _viewModel;

    private IAppService _appService;

    private bool _isVinFocused;

    private bool _isRegFocused;

    /// <summary>
    /// Initializes a new instance of the <see cref="SearchPage"/> class.
    /// </summary>
    /// <param name="viewModel">The view model for the search page.</param>
    public SearchPage(SearchViewModel viewModel)
    {
        InitializeComponent();

        _appService = ServiceHelper.GetService<IAppService>();

        _viewModel = viewModel;

        // The view model raises this to dismiss the keyboards and restore empty placeholders.
        _viewModel.RefreshView += async (s, e) => await RefreshView();

        BindingContext = _viewModel;
    }

    /// <summary>
    /// Refreshes the view by hiding the soft input and animating the placeholders.
    /// </summary>
    /// <returns>A task representing the asynchronous operation.</returns>
    private async Task RefreshView()
    {
        await TxtReg.HideSoftInputAsync();

        await TxtVin.HideSoftInputAsync();

        // Only empty fields get the placeholder animated back; fields with text keep their current
        // state.
        if (string.IsNullOrWhiteSpace(_viewModel.RegistrationNumber))
        {
            TxtReg.AnimatePlaceholder(false);
        }

        if (string.IsNullOrWhiteSpace(_viewModel.VinNumber))
        {
            TxtVin.AnimatePlaceholder(false);
        }
    }

    /// <inheritdoc/>
    protected override bool OnBackButtonPressed()
    {
        var navigationService = ServiceHelper.GetService<INavigationService>();

        navigationService.NavigateToHome();

        // Returning true consumes the back press so only the home navigation happens.
        return true;
    }

    /// <summary>
    /// Handles the TextChanged event of the TxtVin control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event arguments.</param>
    private void TxtVin_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Only the field the user is typing in clears the other one. Clearing the other field
        // raises its own TextChanged, but that field's focus flag is false, so the clearing does
        // not bounce back.
        if (_isVinFocused)
        {
            TxtReg.Text = string.Empty;
        }
        
        // The selected flag is one-shot. The first text change after it is set is skipped and the
        // flag is reset, so filling the field from a picked suggestion does not reopen the list.
        if (_viewModel.IsVinSelected)
        {
            _viewModel.IsVinSelected = false;

            return;
        }
        
        // The warning is hidden only when text is entered. Clearing the field leaves it visible.
        if (_viewModel.ShowValidationError && !string.IsNullOrEmpty(e.NewTextValue))
        {
            _viewModel.ShowValidationError = false;
        }

        if (!string.IsNullOrEmpty(TxtVin.Text))
        {
            _viewModel.FilterVinSuggestions(e.NewTextValue);

            // More than two suggestions gets a 50 top margin, otherwise 40.
            int topMargin = _viewModel.VinSuggestions.Count > 2 ? 50 : 40;

            CalculateAndAdjustSuggestionsList(SuggestionsListVin, TxtVin, topMargin);
            
            _viewModel.IsVinAutoCompleteEnabled = _viewModel.VinSuggestions.Any();
        }
        else
        {
            _viewModel.IsVinAutoCompleteEnabled = false;
        }
    }

    /// <summary>
    /// Handles the TextChanged event of the TxtReg control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event arguments.</param>
    private void TxtReg_TextChanged(object? sender, TextChangedEventArgs e)
    {
        // Same as the VIN handler. Only the focused field clears the other, so the programmatic
        // clear does not cascade back.
        if (_isRegFocused)
        {
            TxtVin.Text = string.Empty;
        }
        
        // A one-shot flag swallows the text change caused by picking a suggestion.
        if (_viewModel.IsRegSelected)
        {
            _viewModel.IsRegSelected = false;

            return;
        }

        if (_viewModel.ShowValidationError && !string.IsNullOrEmpty(e.NewTextValue))
        {
            _viewModel.ShowValidationError = false;
        }
        
        if (!string.IsNullOrEmpty(TxtReg.Text))
        {
            _viewModel.FilterRegSuggestions(e.NewTextValue);

            int topMarging = 15;

            CalculateAndAdjustSuggestionsList(SuggestionsListReg, TxtReg, topMarging);
            
            _viewModel.IsRegAutoCompleteEnabled = _viewModel.RegSuggestions.Any();
        }
        else
        {

            _viewModel.IsRegAutoCompleteEnabled = false;
        }
    }

    /// <summary>
    /// Handles the Focused event of the TxtReg control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event arguments.</param>
    private void TxtReg_Focused(object? sender, FocusEventArgs e)
    {
        // Focusing one field hides the other field's suggestion list so the two overlays never
        // show together.
        _viewModel.IsVinAutoCompleteEnabled = false;
        
        _isRegFocused = true;

        _isVinFocused = false;
    }

    /// <summary>
    /// Handles the Focused event of the TxtVin control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event arguments.</param>
    private void TxtVin_Focused(object sender, FocusEventArgs e)
    {
        _viewModel.IsRegAutoCompleteEnabled = false;
        
        _isVinFocused = true;

        _isRegFocused = false;
    }

    /// <summary>
    /// Calculates and adjusts the position and size of the suggestions list.
    /// </summary>
    /// <param name="collectionView">The collection view to adjust.</param>
    /// <param name="entry">The entry control associated with the suggestions list.</param>
    /// <param name="margin">The top margin applied to the suggestions list.</param>
    private void CalculateAndAdjustSuggestionsList(CollectionView collectionView, AnimatedEntry entry, int margin)
    {
        double entryYPosition = 0;

        var aboveEntries = true;

        // Heights of the children up to and including the entry are summed; layout spacing is not
        // added. For example, children of 20, 20 and 50 with the entry third give 90.
        foreach (var child in SearchLayout.Children)
        {
            if (!aboveEntries)
            {
                break;
            }

            entryYPosition += child.Measure(double.PositiveInfinity, double.PositiveInfinity).Height;
            
            if (child == entry)
            {
                aboveEntries = false;
            }
        }
        
        // Converted to a fraction of the absolute layout's height. For example, 90 / 900 = 0.1,
        // placing the list just below the entry.
        entryYPosition /= AbsLayoutGrid.Height;

        var height = collectionView.Measure(AbsLayoutGrid.Width, double.PositiveInfinity, MeasureFlags.None).Request.Height;

        AbsoluteLayout.SetLayoutBounds(collectionView, new Rect(0, entryYPosition, 1, AbsoluteLayout.AutoSize));

        // The margin pushes the list below the entry's measured bottom.
        collectionView.Margin = new Thickness(0, margin, 0, 0);
    }

    /// <inheritdoc/>
    protected override async void OnAppearing()
    {
        base.OnAppearing();

        // The one-shot selection flags are reset before the fields are reinitialised, so a flag
        // left from an earlier visit cannot swallow the next edit.
        _viewModel.ShowValidationError = false;

        _viewModel.IsRegSelected = false;
     
        _viewModel.IsVinSelected = false;

        var values = new Dictionary<string, object>
        {
            { "Plate", string.Empty },
            { "VIN", string.Empty }
        };

        _viewModel.InitializeData(values);

        // Update and message checks run after the form is reset so the page is usable while they
        // await.
        await _appService.CheckForAppUpdates();

        await _appService.CheckForAppMessages();
    }
}
