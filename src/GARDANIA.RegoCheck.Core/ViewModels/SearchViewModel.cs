/*
 * Drives the search page, where the user enters a registration number or a VIN, picks from
 * suggestions built from stored search terms, and starts a lookup. InitializeData copies any Plate
 * and VIN values passed in, then RefreshSearchHistory loads the terms into SearchTerms. The filter
 * methods and the VIN branch of Search depend on SearchTerms, so before that load they find no
 * history. Every search path ends in Search(), which builds a SearchRequest and hands it to the
 * Search overload taking that request. Choosing the trailing "View Search History" suggestion
 * navigates instead of searching.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using GARDANIA.RegoCheck.Core.Client;
using GARDANIA.RegoCheck.Core.Models;
using Microsoft.Maui.Controls;
using System.Text.Json;
using GARDANIA.RegoCheck.Core.Services;

namespace GARDANIA.RegoCheck.Core.ViewModels;

public class SearchViewModel : BaseViewModel
{
    private readonly DataClient _dataClient;
    public ObservableCollection<SuggestionItem> RegSuggestions { get; set; } = new ObservableCollection<SuggestionItem>();
    public ObservableCollection<SuggestionItem> VinSuggestions{ get; set; } = new ObservableCollection<SuggestionItem>();
    /// <summary>
    /// Passes an empty title to the base, then sets a localized one with "Search" as the fallback.
    /// The suggestion lists are later replaced with new collections rather than edited in place.
    /// </summary>
    public SearchViewModel(DataClient dataClient, IDatabaseService databaseService) : base("")
	{
        Title = GetLocalizedString("SearchPageTitle", "Search");
		_dataClient = dataClient;
		_databaseService = databaseService;

        RegSuggestions = new ObservableCollection<SuggestionItem>();
        VinSuggestions = new ObservableCollection<SuggestionItem>();
    }

    /// <summary>
    /// Value of the extra last suggestion. The navigate commands compare against it to open
    /// history, so a real plate or VIN equal to this text would also open history.
    /// </summary>
    const string SearchHistoryLabel = "SearchHistory";
    List<SearchTerm>? SearchTerms { get; set; }

    bool _isRegAutoCompleteEnabled;
    public bool IsRegAutoCompleteEnabled
	{
		get => _isRegAutoCompleteEnabled;
		set { _isRegAutoCompleteEnabled = value; OnPropertyChanged(nameof(IsRegAutoCompleteEnabled)); }
	}

    bool _isVinAutoCompleteEnabled;
    public bool IsVinAutoCompleteEnabled
    {
        get => _isVinAutoCompleteEnabled;
        set { _isVinAutoCompleteEnabled = value; OnPropertyChanged(nameof(IsVinAutoCompleteEnabled)); }
    }

    /// <summary>
    /// The navigate commands set these flags when a suggestion is picked, and nothing here clears
    /// them.
    /// </summary>
    public bool IsRegSelected { get; set; }

    public bool IsVinSelected { get; set; }

    public string SearchEntryLabel => GetLocalizedString("SearchPageInfoLabel");

    public string SearchEntryValidation => GetLocalizedString("SearchPageErrorLabel");

    public string RegistrationHelpLabel => GetLocalizedString("SearchViewLblPlate");

    public string VinHelpLabel => GetLocalizedString("SearchViewLblVin");

    /// <summary>
    /// Upper-cased on Android only. Other platforms show the localized text unchanged.
    /// </summary>
    public string SearchButtonLabel => Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.Android ? GetLocalizedString("SearchViewBtnSearch").ToUpper() : GetLocalizedString("SearchViewBtnSearch");

    bool _showValidationError;
    public bool ShowValidationError
    {
        get => _showValidationError;
        set
        {
            _showValidationError = value;
            OnPropertyChanged(nameof(ShowValidationError));
        }
    }

    string _registrationNumber;
    public string RegistrationNumber
    {
        get => _registrationNumber;
        set
        {
            _registrationNumber = value;
            OnPropertyChanged(nameof(RegistrationNumber));
        }
    }

    string _vinNumber;
    public string VinNumber
    {
        get => _vinNumber;
        set
        {
            _vinNumber = value;
            OnPropertyChanged(nameof(VinNumber));
        }
    }

    /// <summary>
    /// Hides the base member. With both fields empty it only shows the validation error; otherwise
    /// it clears the error and searches.
    /// </summary>
    public new ICommand SearchCommand => new Command(async () =>
    {
        if (string.IsNullOrEmpty(RegistrationNumber) && string.IsNullOrEmpty(VinNumber))
        {
            ShowValidationError = true;
        }
        else
        {
            ShowValidationError = false;
            await Search();
        }
    });

    /// <summary>
    /// The plate wins when both fields are filled, so VinNumber is ignored in that case.
    /// </summary>
    async Task Search()
    {
        Refresh();

        var searchRequest = new SearchRequest();
        var doSearch = true;
        if (!string.IsNullOrEmpty(RegistrationNumber))
        {
            searchRequest.Plate = RegistrationNumber;
            searchRequest.SearchBy = SearchByOption.ByPlate;
        }
        else if (!string.IsNullOrEmpty(VinNumber))
        {
            // A VIN found in history is searched by that entry's stored plate instead. For
            // example, a history entry with VIN "X9" and plate "ABC1" turns a VIN search for "X9"
            // into a plate search for "ABC1".
            var isNotVin = false;
            var searchTerm = VinNumber;
            // Exact, case-sensitive match, and only the first matching term is used. IsHinSinVin
            // is true here unless the text is "vin" in any case.
            var historyVin = SearchTerms?.FirstOrDefault(x => x.VIN == VinNumber);
            if (historyVin != null)
            {
                var isHinVin = IsHinSinVin(VinNumber);
                if (isHinVin)
                {
                    isNotVin = true;
                    searchTerm = historyVin.Plate;
                }
            }
            if (isNotVin)
            {
                searchRequest.Plate = searchTerm;
                searchRequest.SearchBy = SearchByOption.ByPlate;
            }
            else
            {
                searchRequest.VIN = VinNumber;
                searchRequest.SearchBy = SearchByOption.ByVIN;
            }
        }
        else
        {
            // Both fields are empty, so no request is sent.
            doSearch = false;
        }

        if (!doSearch)
        {
            return;
        }

        // Every search started from this page asks for the search-again button.
        searchRequest.ShowSearchAgainButton = true;

        await Search(searchRequest);
    }

    /// <summary>
    /// Rebuilds RegSuggestions from SearchTerms whose plate starts with text, matching
    /// case-sensitively, in stored order and keeping duplicates. Each item shows "plate
    /// description" and falls back to SearchedItemDescription when Description is empty. For
    /// example, plates "AB12" and "AC34" with text "A" give both items plus "View Search History".
    /// Empty text or no match gives an empty list with no history entry.
    /// </summary>
    public void FilterRegSuggestions(string text)
    {
        var items = new ObservableCollection<SuggestionItem>();

        if (!string.IsNullOrEmpty(text))
        {
            var regSuggestions = new List<SuggestionItem>();

            if (this.SearchTerms != null && SearchTerms.Any())
            {
                foreach (var term in SearchTerms)
                {
                    var plate = term.Plate ?? "";
                    if (!string.IsNullOrWhiteSpace(plate) && plate.StartsWith(text))
                    {
                        var veh_desc = term.Description ?? "";
                        var searched_veh_desc = term.SearchedItemDescription ?? "";
                        if (string.IsNullOrEmpty(veh_desc) && !string.IsNullOrWhiteSpace(searched_veh_desc))
                        {
                            veh_desc = searched_veh_desc;
                        }
                        var displayString = $"{plate}  {veh_desc}";
                        regSuggestions.Add(new SuggestionItem { DisplayString = displayString, Value = plate });
                    }
                }
            }

            items = new ObservableCollection<SuggestionItem>(regSuggestions);
        }

        if (items.Any())
        {
            items.Add(new SuggestionItem() { DisplayString = "View Search History", Value = SearchHistoryLabel });
        }

        // The explicit notification is needed because RegSuggestions is an auto-property and
        // assigning it raises nothing.
        RegSuggestions = items;
        OnPropertyChanged(nameof(RegSuggestions));
    }

    /// <summary>
    /// Follows the same rules as FilterRegSuggestions, matched against each term's VIN.
    /// </summary>
    public void FilterVinSuggestions(string text)
    {
        var items = new ObservableCollection<SuggestionItem>();

        if (!string.IsNullOrEmpty(text))
        {
            var vinSuggestions = new List<SuggestionItem>();

            if (this.SearchTerms != null && SearchTerms.Any())
            {
                foreach (var term in SearchTerms)
                {
                    var vin = term.VIN ?? "";
                    if (!string.IsNullOrWhiteSpace(vin) && vin.StartsWith(text))
                    {
                        var veh_desc = term.Description ?? "";
                        var searched_veh_desc = term.SearchedItemDescription ?? "";
                        if (string.IsNullOrEmpty(veh_desc) && !string.IsNullOrWhiteSpace(searched_veh_desc))
                        {
                            veh_desc = searched_veh_desc;
                        }
                        var displayString = $"{vin}  {veh_desc}";
                        vinSuggestions.Add(new SuggestionItem { DisplayString = displayString, Value = vin });
                    }
                }
            }

            items = new ObservableCollection<SuggestionItem>(vinSuggestions);
        }

        if (items.Any())
        {
            items.Add(new SuggestionItem() { DisplayString = "View Search History", Value = SearchHistoryLabel });
        }

        VinSuggestions = items;
        OnPropertyChanged(nameof(VinSuggestions));
    }

    /// <summary>
    /// Clears the inputs and the error. Suggestions, SearchTerms and the selection flags are left
    /// as they are.
    /// </summary>
    public override void ResetState()
    {
        ShowValidationError = false;
        RegistrationNumber = string.Empty;
        VinNumber = string.Empty;
    }

    /// <summary>
    /// Declared async void, so the caller cannot await the history load.
    /// </summary>
    public override async void InitializeData(IDictionary<string, object> data)
    {
        // With null data nothing happens, including no history load. Keys other than "Plate" and
        // "VIN" are ignored, and a null value becomes an empty string.
        if (data != null)
        {
            foreach (var item in data)
            {
                if (item.Key == "Plate")
                {
                    RegistrationNumber = item.Value?.ToString() ?? "";
                }

                if (item.Key == "VIN")
                {
                    VinNumber = item.Value?.ToString() ?? "";
                }
            }

            Refresh();

            await RefreshSearchHistory();
        }
    }

    /// <summary>
    /// Replaces SearchTerms with the stored terms, using an empty list when the service returns
    /// null. It rebuilds both suggestion lists newest first by UpdateDate, showing only
    /// Description, and a term with both a plate and a VIN appears in both lists. These assignments
    /// raise no change notification, unlike the filter methods.
    /// </summary>
    public async Task RefreshSearchHistory()
    {
        var regSuggestions = new ObservableCollection<SuggestionItem>();
        var vinSuggestions = new ObservableCollection<SuggestionItem>();

        var searchTerms = await _databaseService.GetSearchTerms();
        SearchTerms = searchTerms ?? new List<SearchTerm>();

        var sortedSearchTerms = SearchTerms.OrderByDescending(x => x.UpdateDate);
        foreach (var term in sortedSearchTerms)
        {
            if (!string.IsNullOrEmpty(term.Plate))
            {
                regSuggestions.Add(new SuggestionItem() { DisplayString = term.Description, Value = term.Plate });
            }

            if (!string.IsNullOrEmpty(term.VIN))
            {
                vinSuggestions.Add(new SuggestionItem() { DisplayString = term.Description, Value = term.VIN });
            }
        }

        RegSuggestions = regSuggestions;
        VinSuggestions = vinSuggestions;
    }

    /// <summary>
    /// Picking a suggestion turns off plate autocomplete. The history entry opens history with
    /// IsBusy set around the navigation; any other entry clears the list, fills the plate and
    /// searches.
    /// </summary>
    public ICommand NavigateToSearchRegCommand => new Command<SuggestionItem>(async (item) =>
    {
        IsRegSelected = true;
        IsRegAutoCompleteEnabled = false;

        string rego = item.Value;
        if (rego == SearchHistoryLabel)
        {
            IsBusy = true;
            await _navigationService.NavigateToSearchHistory();
            IsBusy = false;
        }
        else
        {
            RegSuggestions = new ObservableCollection<SuggestionItem>();
            RegistrationNumber = rego;
            await Search();
        }
    });

    /// <summary>
    /// Works like the plate command but for VINs. Because Search prefers a plate, picking a VIN
    /// while RegistrationNumber holds text searches that plate instead.
    /// </summary>
    public ICommand NavigateToSearchVinCommand => new Command<SuggestionItem>(async (item) =>
    {
        IsVinSelected = true;
        IsVinAutoCompleteEnabled = false;

        string vin = item.Value;
        if (vin == SearchHistoryLabel)
        {
            IsBusy = true;
            await _navigationService.NavigateToSearchHistory();
            IsBusy = false;
        }
        else
        {
            VinSuggestions = new ObservableCollection<SuggestionItem>();
            VinNumber = vin;
            await Search();
        }
    });

    /// <summary>
    /// Returns true for any text that is neither empty nor "vin" ignoring case. Null is treated as
    /// empty.
    /// </summary>
    private bool IsHinSinVin(string vin)
    {
        var text = vin?.ToLower() ?? "";
        return !string.IsNullOrEmpty(text) && text != "vin";
    }
}
