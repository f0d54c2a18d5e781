/*
 * Event arguments carrying a favourites menu action, plus a popup key name.
 */
using System;
namespace GARDANIA.RegoCheck.Core.Models;

public class FavouriteMenuEventArgs : EventArgs
{
    public FavouriteMenuAction Action { get; set; }
}
public static class Popups
{
    public static string FavouritesMenu = "FavouritesMenu";
}
