/*
 * Makes a label act as a link: a tap gesture runs Command, which is bound to the label's own
 * Command property so that a later change is followed.
 */
using System.Windows.Input;

namespace GARDANIA.RegoCheck.UI.Controls;

/// <summary>
/// Link text; a tap runs Command.
/// </summary>
public class HypherLinkButton : Label
{
    public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(HypherLinkButton));

    public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

    public HypherLinkButton()
    {
        var tap = new TapGestureRecognizer();
        // The label is the binding source, which leaves BindingContext to the page; a null Command
        // makes a tap do nothing.
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(Command), source: this));
        GestureRecognizers.Add(tap);
    }
}
