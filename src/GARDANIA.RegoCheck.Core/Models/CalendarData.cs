/*
 * Carries one calendar entry: title, description, location, start, end and expiry times, a COI
 * flag, and reminder time and day values.
 */
using GARDANIA.RegoCheck.Core.Models;

namespace GARDANIA.RegoCheck.Core.Models;

public class CalendarData
{
    public string Title { get; set; }
    public string Description { get; set; }
    public string Location { get; set; }
    public System.DateTime Start { get; set; }
    public System.DateTime End { get; set; }
    public System.DateTime ExpiryDate { get; set; }
    public bool IsCOI { get; set; }
    public int ReminderTime { get; set; }
    public int ReminderDays { get; set; }
}
