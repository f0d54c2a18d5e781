/*
 * Shows an error message in a popup that closes when tapped or by itself after five seconds, and
 * the Closed handler clears a flag so the timed close skips a popup already closed.
 */
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Views;

namespace GARDANIA.RegoCheck.UI.Views.Popups;

public partial class SearchFailedPopup : Popup
{

    private bool _ClosePopup ;

    public SearchFailedPopup(string errormessage)
    {
        InitializeComponent();
        error_message.Text = errormessage;
        
        _ClosePopup = true;       
        Closed += SearchFailedPopup_Closed;
        closePopup();
    }

    private void SearchFailedPopup_Closed(object? sender, PopupClosedEventArgs e)
    {
        _ClosePopup = false;
    }

    private async void closePopup()
    {
        // Because this method is async void, the constructor returns at once without waiting for
        // the delay.
        await Task.Delay(5000); 
        if (_ClosePopup)
            Close();
    }
    
    void Popup_Tapped(System.Object sender, Microsoft.Maui.Controls.TappedEventArgs e)
    {
        Close();
    }

}
