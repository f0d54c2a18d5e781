/*
 * Wraps an entry in a content view whose placeholder label floats above the text like a caption.
 * The constructor binds the inner entry's text and return command to this control's Text and
 * CompletedCommand, and property-changed callbacks copy Placeholder and EntryStyle onto the child
 * views. When the inner entry gains or loses focus while empty, the label is animated up and
 * shrunk, or back down and restored, and then the event is passed on to subscribers. Text changes
 * are passed on the same way, with this control as the sender.
 */
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using System.Threading;
using System.Windows.Input;
using System;
using Microsoft.Maui;
using CommunityToolkit.Maui.Core.Platform;

namespace GARDANIA.RegoCheck.UI.Controls;

public partial class AnimatedEntry : ContentView
{
    private bool firstTime = true;

    public static readonly BindableProperty PlaceholderProperty =
        BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(AnimatedEntry), null, BindingMode.OneWay, propertyChanged: OnPlaceholderChanged);

    /// <summary>
    /// Two-way by default, and the constructor binds the inner entry's text to it two-way, so
    /// typing updates Text and setting Text updates the entry.
    /// </summary>
    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(nameof(Text), typeof(string), typeof(AnimatedEntry), null, BindingMode.TwoWay);

    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(AnimatedEntry), null, BindingMode.OneWay);

    /// <summary>
    /// The change callback applies the style to the inner entry only, not to the whole control.
    /// </summary>
    public static readonly BindableProperty EntryStyleProperty =
        BindableProperty.Create(nameof(EntryStyle), typeof(Style), typeof(AnimatedEntry), null, BindingMode.OneWay, propertyChanged: OnEntryStyleChanged);

    /// <summary>
    /// The constructor binds this to the inner entry's return command, so it runs when the user
    /// presses the keyboard's return key.
    /// </summary>
    public static readonly BindableProperty CompletedCommandProperty =
    BindableProperty.Create(nameof(CompletedCommand), typeof(ICommand), typeof(AnimatedEntry), null, BindingMode.OneWay);

    public string Placeholder
    {
        get => (string)GetValue(PlaceholderProperty);
        set => SetValue(PlaceholderProperty, value);
    }

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    /// <summary>
    /// These events are raised with this control as the sender, not the inner entry.
    /// </summary>
    public event EventHandler<TextChangedEventArgs> TextChanged;
    public event EventHandler<FocusEventArgs> TextFocused;
    public event EventHandler<FocusEventArgs> TextUnfocused;

    public Style EntryStyle
    {
        get => (Style)GetValue(EntryStyleProperty);
        set => SetValue(EntryStyleProperty, value);
    }

    public ICommand CompletedCommand
    {
        get => (ICommand)GetValue(CompletedCommandProperty);
        set => SetValue(CompletedCommandProperty, value);
    }

    private static void OnEntryStyleChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var control = (AnimatedEntry)bindable;
        // A null new style is ignored, so the inner entry keeps the last style it was given.
        if (control is not null && newValue is Style entryStyle)
        {
            control.MainEntry.Style = entryStyle;
        }
    }

    public AnimatedEntry()
    {
        InitializeComponent();
        // The bindings must come after InitializeComponent, because MainEntry exists only once the
        // XAML has loaded.
        MainEntry.SetBinding(Entry.TextProperty, new Binding(nameof(Text), BindingMode.TwoWay, source: this));
        MainEntry.SetBinding(Entry.ReturnCommandProperty, new Binding(nameof(CompletedCommand), source: this));
    }


    private static void OnPlaceholderChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var control = (AnimatedEntry)bindable;
        // A null placeholder leaves the label's previous text and visibility unchanged, and any
        // non-null value makes the label visible, even an empty one.
        if (control is not null && newValue is not null)
        {
            control.PlaceholderLabel.Text = (string)newValue;
            control.PlaceholderLabel.IsVisible = true;
        }
    }

    private void MainEntry_Focused(object sender, FocusEventArgs e)
    {
        // The label is raised only when the entry is empty; if it already has text, the label is
        // assumed to be in its raised position.
        if (string.IsNullOrEmpty(MainEntry.Text))
        {
            AnimatePlaceholder(true);
        }

        TextFocused?.Invoke(this, e);
    }

    /// <summary>
    /// Sets the text to a blank and then back to the original value, then opens the soft keyboard
    /// if it is not already showing. Any exception is swallowed, so the caller gets no sign that it
    /// failed.
    /// </summary>
    private async void ResetKeyBoard()
    {
        try
        {
            var str = MainEntry.Text;
            MainEntry.Text = " ";
            MainEntry.Text = str;
            if (!MainEntry.IsSoftKeyboardShowing())
            {
                await MainEntry.ShowSoftInputAsync(CancellationToken.None);
            }
        }
        catch (Exception)
        {
        }
    }

    private void MainEntry_Unfocused(object sender, FocusEventArgs e)
    {
        // The label drops back only when the entry is empty, so a filled field keeps its raised
        // caption after losing focus.
        if (string.IsNullOrEmpty(MainEntry.Text))
        {
            AnimatePlaceholder(false);
        }

        TextUnfocused?.Invoke(this, e);
    }

    /// <summary>
    /// The colour and the margin or padding change at once, while translation and scale animate
    /// together over 200 ms. Focusing moves the label from its current position to (-10, -22) and
    /// scales it from 1 to 0.8; unfocusing returns it to (0, 0) and scale 1. Translation starts
    /// from the current value, but scale always starts from the fixed 1 or 0.8.
    /// </summary>
    public void AnimatePlaceholder(bool isFocused)
    {
        var animation = new Animation();

        if (isFocused)
        {
            PlaceholderLabel.TextColor = Color.FromArgb("#003C69");
            // On iOS the raised label is nudged 3 units left; on other platforms it gets no
            // margin.
            var offset = DeviceInfo.Platform == DevicePlatform.iOS ? -3 : 0;
            PlaceholderLabel.Margin = new Thickness(offset, 0, 0, 0);
            PlaceholderLabel.Padding = new Thickness(0, 0, 0, 0);
            animation.WithConcurrent(f => PlaceholderLabel.TranslationY = f, PlaceholderLabel.TranslationY, -22, finishAt: 1);
            animation.WithConcurrent(f => PlaceholderLabel.TranslationX = f, PlaceholderLabel.TranslationX, -10, finishAt: 1);
            animation.WithConcurrent(f => PlaceholderLabel.Scale = f, 1, .8, finishAt: 1);
        }
        else
        {
            PlaceholderLabel.TextColor = Colors.Gray;
            // Only the padding is set here, so the margin given by the focused branch stays in
            // place.
            var offset = DeviceInfo.Platform == DevicePlatform.iOS ? 0 : 2;
            PlaceholderLabel.Padding = new Thickness(offset, 0, 0, 0);
            animation.WithConcurrent(f => PlaceholderLabel.TranslationY = f, PlaceholderLabel.TranslationY, 0, finishAt: 1);
            animation.WithConcurrent(f => PlaceholderLabel.TranslationX = f, PlaceholderLabel.TranslationX, 0, finishAt: 1);
            animation.WithConcurrent(f => PlaceholderLabel.Scale = f, .8, 1, finishAt: 1);
        }

        // The animation is named and owned by this control and ticks every 16 ms for 200 ms.
        // Committing again under the same name replaces the running animation, so quick focus
        // changes do not stack.
        animation.Commit(this, "PlaceholderAnimation", 16, 200, Easing.Linear);
    }

    public async Task HideSoftInputAsync()
    {
        // The keyboard is hidden only when it is showing, so calling this with no keyboard up does
        // nothing.
        if (MainEntry.IsSoftInputShowing())
        {
            await MainEntry.HideSoftInputAsync(CancellationToken.None);
        }
    }

    private void MainEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        TextChanged?.Invoke(this, e);
    }
}
