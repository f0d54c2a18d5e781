/*
 * Shows a page whose Url property, set from the constructor argument, is available to its XAML
 * bindings.
 */
namespace GARDANIA.RegoCheck.UI.Views;

public partial class BrowerPage : ContentPage {
    public static readonly BindableProperty UrlProperty = BindableProperty.Create(nameof(Url), typeof(string), typeof(BrowerPage), string.Empty, BindingMode.OneWay);

    public string Url {
        get => (string) GetValue(UrlProperty);
        set => SetValue(UrlProperty, value);
    }

    public BrowerPage(string url) {
        InitializeComponent();
        Url = url;
        // Makes the page its own binding source, so the XAML can bind to Url directly.
        BindingContext = this;
    }
}
