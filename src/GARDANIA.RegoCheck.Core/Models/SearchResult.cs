/*
 * Holds the outcome of one registration search for display, and decides through IsValid whether
 * that outcome can be shown as a result. Flag properties such as HasATM or HasGVM sit beside their
 * values and are set independently of them. HasCOINumber is the only flag derived from its value.
 * ToString writes every field on its own line for logging.
 */
using System;
using Microsoft.Maui.Controls;

namespace GARDANIA.RegoCheck.Core.Models
{
    /// <summary>
    /// The properties are plain auto-properties, so setting one raises no PropertyChanged from the
    /// BindableObject base.
    /// </summary>
    public class SearchResult : BindableObject
    {
        public bool Success { get; set; }
        public bool ShowSearchAgainButton { get; set; }
        public bool ShowRenewNowButton { get; set; }
        public string ErrorMessage { get; set; }
        public string PlateNumber { get; set; }
        public string VIN { get; set; }
        public bool HasVIN { get; set; }
        public string Description { get; set; }
        public string LAM { get; set; }
        public bool IsLAM { get; set; }
        public string PurposeOfUse { get; set; }
        public string Status { get; set; }
        public string Expiry { get; set; }
        public string COIExpiry { get; set; }
        public DateTime DateOfExpiry { get; set; }
        public DateTime COIEOTExpiry { get; set; }
        public bool HasCOI { get; set; }
        /// <summary>
        /// Computed each time it is read, so it follows COINumber, and it is false for both null
        /// and empty strings.
        /// </summary>
        public bool HasCOINumber => !string.IsNullOrEmpty(COINumber);
        public string COINumber { get; set; }
        public bool HasTenureExtended { get; set; }
        public string ResultType { get; set; }

        public string VINSINHINLabel { get; set; }
        public string Model { get; set; }
        public string Manufacturer { get; set; }
        public string Hin { get; set; }
        public string ATM { get; set; }
        public bool HasATM { get; set; }
        public string Tare { get; set; }
        public bool HasTare { get; set; }
        public string NRTC { get; set; }
        public bool HasNRTC { get; set; }
        public string GVM { get; set; }
        public bool HasGVM { get; set; }
        public string GCM { get; set; }
        public bool HasGCM { get; set; }

        /// <summary>
        /// Writes one "Name: value" line for each field; nulls print as nothing after the colon,
        /// and the two DateTime fields use the current culture's format.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.AppendLine($"Success: {Success}");
            builder.AppendLine($"ErrorMessage: {ErrorMessage}");
            builder.AppendLine($"PlateNumber: {PlateNumber}");
            builder.AppendLine($"VIN: {VIN}");
            builder.AppendLine($"HasVIN: {HasVIN}");
            builder.AppendLine($"Description: {Description}");

            builder.AppendLine($"LAM: {LAM}");
            builder.AppendLine($"IsLAM: {IsLAM}");
            builder.AppendLine($"PurposeOfUse: {PurposeOfUse}");
            builder.AppendLine($"Status: {Status}");
            builder.AppendLine($"Expiry: {Expiry}");
            builder.AppendLine($"COIExpiry: {COIExpiry}");
            builder.AppendLine($"DateOfExpiry: {DateOfExpiry}");
            builder.AppendLine($"COIEOTExpiry: {COIEOTExpiry}");
            builder.AppendLine($"HasCOI: {HasCOI}");
            builder.AppendLine($"COINumber: {COINumber}");
            builder.AppendLine($"HasTenureExtended: {HasTenureExtended}");
            builder.AppendLine($"ResultType: {ResultType}");
            builder.AppendLine($"VINSINHINLabel: {VINSINHINLabel}");
            builder.AppendLine($"Model: {Model}");
            builder.AppendLine($"Manufacturer: {Manufacturer}");
            builder.AppendLine($"Hin: {Hin}");
            builder.AppendLine($"ATM: {ATM}");
            builder.AppendLine($"HasATM: {HasATM}");
            builder.AppendLine($"Tare: {Tare}");
            builder.AppendLine($"HasTare: {HasTare}");
            builder.AppendLine($"NRTC: {NRTC}");
            builder.AppendLine($"HasNRTC: {HasNRTC}");
            builder.AppendLine($"GVM: {GVM}");
            builder.AppendLine($"HasGVM: {HasGVM}");
            builder.AppendLine($"GCM: {GCM}");
            builder.AppendLine($"HasGCM: {HasGCM}");
            return builder.ToString();
        }

        /// <summary>
        /// Valid only when Success is true, an identifier is present, and Description and Status
        /// are both set, with no error text. For example, Success true, PlateNumber "", VIN "ABC",
        /// Description "Car", Status "Current" and ErrorMessage " " is valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                var result = this.Success;
                // Either identifier is enough; the result fails only when both PlateNumber and VIN
                // are null or empty.
                if (result && string.IsNullOrEmpty(this.PlateNumber) && string.IsNullOrEmpty(this.VIN))
                {
                    result = false;
                }
                if (result && string.IsNullOrEmpty(this.Description))
                {
                    result = false;
                }
                // ErrorMessage is checked with IsNullOrWhiteSpace, so whitespace-only text does
                // not fail the result, while Description and Status must only be non-empty.
                if (result && !string.IsNullOrWhiteSpace(this.ErrorMessage))
                {
                    result = false;
                }
                if (result && string.IsNullOrEmpty(this.Status))
                {
                    result = false;
                }


                return result;
            }
        }
    }

    /// <summary>
    /// Adds no members, so it behaves exactly like SearchResult.
    /// </summary>
    public class SearchResultData : SearchResult
    {

    }
}
