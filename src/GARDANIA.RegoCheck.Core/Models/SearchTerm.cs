/*
 * Stores one past search as a SQLite row and offers read-only strings for showing it in a history
 * list.
 */
using SQLite;
using System;
namespace GARDANIA.RegoCheck.Core.Models
{
    public class SearchTerm : IPersistable
    {
        /// <summary>
        /// SQLite assigns Id on insert, so new items should be left at 0.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Plate { get; set; }
        public string VIN { get; set; }
        public string ItemGuid { get; set; }
        public DateTime SearchedDate { get; set; }
        public string SearchedItemDescription { get; set; }
        public DateTime UpdateDate { get; set; }

        public string VINSINHINLabel { get; set; }

        public string Description { get; set; }

        public string ListTitle
        {
            get
            {
                return this.SearchedItemDescription;
            }
        }
        /// <summary>
        /// A string to display with the VIN if present.
        /// Shows VIN:vinnumber or SIN:VNumber
        /// </summary>
        public string ListSubTitle
        {
            get
            {
                // Only null hides the identifier; an empty VIN still prints the label, for example
                // "ABC123  VIN:".
                if (this.VIN != null)
                {
                    string vinLabel = "VIN";
                    if (!string.IsNullOrWhiteSpace(this.VINSINHINLabel))
                    {
                        vinLabel = this.VINSINHINLabel;
                    }
                    // Two spaces separate the plate from the label, and when VINSINHINLabel is
                    // blank the label falls back to VIN.
                    return $"{this.Plate}  {vinLabel}:{this.VIN}";
                }
                else
                {
                    return $"{this.Plate} ";
                }
            }
        }

        /// <summary>
        /// String for the last searched message.
        /// </summary>
        public string LastSearchMessage
        {
            get
            {
                // In the dd/MM/yyyy pattern the slash is the current culture's date separator, so
                // the text can vary by device locale.
                return $"Last searched {this.SearchedDate.ToString("dd/MM/yyyy")}";
            }
        }
    }
}
