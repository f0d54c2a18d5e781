/*
 * Read-write reminder lead times and times for two reminder kinds, plus terms acceptance.
 */
namespace GARDANIA.RegoCheck.Core.Services
{
    public interface IAppSettingsService
    {
        int ReminderLeadTime { get; set; }

        int COIReminderLeadTime { get; set; }

        int ReminderTime { get; set; }
        int COIReminderTime { get; set; }
        bool AcceptedTerms { get; set; }
    }
}
