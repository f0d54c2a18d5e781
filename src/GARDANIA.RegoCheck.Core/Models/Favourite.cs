/*
 * A SQLite-persisted favourite vehicle with plate, VIN, description and dates, plus read-only
 * display texts.
 */
using System;
using SQLite;
using GARDANIA.RegoCheck.Core.Models;

namespace GARDANIA.RegoCheck.Core.Models;

public class Favourite : IPersistable
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }
    public string PlateNumber { get; set; }
    public string ItemGuid { get; set; }
    public string Description { get; set; }
    public string VIN { get; set; }
    public string VINSINHINLabel { get; set; }
    public string VehicleType { get; set; }
    public DateTime FavouritedDate { get; set; }
    public System.DateTime UpdateDate { get; set; }

    /// <summary>
    /// Never null: a null Description shows as empty.
    /// </summary>
    public string Title => Description ?? "";
    /// <summary>
    /// Any non-null VIN, even an empty one, takes the labelled form: plate "ABC1" and VIN "X9" give
    /// "ABC1  VIN: X9". The label is replaced by VINSINHINLabel when that is not blank. A null VIN
    /// gives the plate followed by a space.
    /// </summary>
    public string SubTitle
    {
        get
        {
            if (VIN != null)
            {
                var label = "VIN";
                if (!string.IsNullOrWhiteSpace(VINSINHINLabel))
                {
                    label = VINSINHINLabel;
                }
                return $"{PlateNumber}  {label}: {VIN}";
            }
            else
            {
                return $"{PlateNumber} ";
            }
        }
    }

}
