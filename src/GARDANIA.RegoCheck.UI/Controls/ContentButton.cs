/*
 * Builds a tappable two-line control in code: a title label over a description label in a vertical
 * stack, with a tap gesture on the whole view. Every label property is bound back to one of this
 * control's bindable properties, with the control itself as the binding source. Setting Text, the
 * fonts or TextTransform from XAML or a view model therefore updates the labels without touching
 * them directly, and a tap executes Command.
 */
using System.Windows.Input;

namespace GARDANIA.RegoCheck.UI.Controls;

/// <summary>
/// A tappable panel with a title over a description; a tap runs Command.
/// </summary>
public class ContentButton : ContentView
{
    public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(ContentButton));
    public static readonly BindableProperty DescriptionProperty = BindableProperty.Create(nameof(Description), typeof(string), typeof(ContentButton));
    /// <summary>
    /// Defaults are 16 for the title and 12 for the description, with no font attributes and the
    /// default transform; Text, Description and Command start null.
    /// </summary>
    public static readonly BindableProperty TitleFontSizeProperty = BindableProperty.Create(nameof(TitleFontSize), typeof(double), typeof(ContentButton), 16d);
    public static readonly BindableProperty TitleFontAttributesProperty = BindableProperty.Create(nameof(TitleFontAttributes), typeof(FontAttributes), typeof(ContentButton), FontAttributes.None);
    public static readonly BindableProperty SubTitleFontSizeProperty = BindableProperty.Create(nameof(SubTitleFontSize), typeof(double), typeof(ContentButton), 12d);
    public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ContentButton));
    public static readonly BindableProperty TextTransformProperty = BindableProperty.Create(nameof(TextTransform), typeof(TextTransform), typeof(ContentButton), TextTransform.Default);

    public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
    public string Description { get => (string)GetValue(DescriptionProperty); set => SetValue(DescriptionProperty, value); }
    public double TitleFontSize { get => (double)GetValue(TitleFontSizeProperty); set => SetValue(TitleFontSizeProperty, value); }
    public FontAttributes TitleFontAttributes { get => (FontAttributes)GetValue(TitleFontAttributesProperty); set => SetValue(TitleFontAttributesProperty, value); }
    public double SubTitleFontSize { get => (double)GetValue(SubTitleFontSizeProperty); set => SetValue(SubTitleFontSizeProperty, value); }
    public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
    public TextTransform TextTransform { get => (TextTransform)GetValue(TextTransformProperty); set => SetValue(TextTransformProperty, value); }

    public ContentButton()
    {
        var title = new Label();
        // source: this binds to the control, not its BindingContext, so the page's view model
        // stays free for the caller's own bindings on Text and Command.
        title.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
        title.SetBinding(Label.FontSizeProperty, new Binding(nameof(TitleFontSize), source: this));
        title.SetBinding(Label.FontAttributesProperty, new Binding(nameof(TitleFontAttributes), source: this));
        // TextTransform reaches only the title; the description is shown as given.
        title.SetBinding(Label.TextTransformProperty, new Binding(nameof(TextTransform), source: this));
        var description = new Label();
        description.SetBinding(Label.TextProperty, new Binding(nameof(Description), source: this));
        description.SetBinding(Label.FontSizeProperty, new Binding(nameof(SubTitleFontSize), source: this));
        var tap = new TapGestureRecognizer();
        // Binding the gesture's command instead of copying it means a later change to Command is
        // followed; with Command null a tap does nothing.
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(Command), source: this));
        // The gesture sits on the ContentView, so a tap anywhere on the panel counts.
        GestureRecognizers.Add(tap);
        // No spacing or padding is set here, so the stack's layout comes from styles or defaults.
        Content = new VerticalStackLayout { Children = { title, description } };
    }
}
