/*
 * Event arguments carrying the action chosen from the search history menu.
 */
using System;
namespace GARDANIA.RegoCheck.Core.Models;

public class SearchHistoryMenuEventArgs : EventArgs
{
    public SearchHistoryMenuAction Action { get; set; }
}
