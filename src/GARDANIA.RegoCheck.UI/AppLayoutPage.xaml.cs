/*
 * Builds the flyout shell, starting its detail pane on the home page inside a navigation stack.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using GARDANIA.RegoCheck.UI.Views;

namespace GARDANIA.RegoCheck.UI;

public partial class AppLayoutPage : FlyoutPage
{
	public AppLayoutPage()
	{
		InitializeComponent();

		Detail = new NavigationPage(new HomePage());
    }
}
