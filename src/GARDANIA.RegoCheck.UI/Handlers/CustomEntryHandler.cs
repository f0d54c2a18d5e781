/*
 * An Android entry handler that sets the native input type to upper-case visible-password text
 * each time an entry's Text is mapped.
 */
using Microsoft.Maui;
using Microsoft.Maui.Handlers;

namespace GARDANIA.RegoCheck.UI.Handlers;

public class CustomEntryHandler : Microsoft.Maui.Handlers.EntryHandler
{
    public CustomEntryHandler()
    {
        // The mapping is appended to the shared static EntryHandler.Mapper, so it affects every
        // entry using that mapper, and each new handler instance appends it again.
        EntryHandler.Mapper.AppendToMapping(nameof(IEntry.Text), MapTextInputType);
    }

    private void MapTextInputType(IEntryHandler handler, IEntry entry)
    {
        var platformEntry = handler.PlatformView;
        if (platformEntry != null)
        {
            // This runs on every Text mapping, so the input type is set again each time the text
            // changes.
            platformEntry.InputType = global::Android.Text.InputTypes.ClassText | global::Android.Text.InputTypes.TextVariationVisiblePassword | global::Android.Text.InputTypes.TextFlagCapCharacters;
        }
    }
}
