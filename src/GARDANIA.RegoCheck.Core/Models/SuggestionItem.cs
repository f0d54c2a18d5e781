namespace GARDANIA.RegoCheck.Core.Models
{
    /// <summary>
    /// Display text paired with the value it stands for.
    /// </summary>
    public class SuggestionItem
    {
        /// <summary>
        /// Display string
        /// </summary>
        public string DisplayString { get; set; }
        /// <summary>
        /// Value string
        /// </summary>
        public string Value { get; set; }
    }
}
