/*
 * Exposes typed app settings over a key-value settings store: reminder lead times, reminder times
 * and terms acceptance. Each key and its fallback come from AppConfig.Settings. Every property
 * read and write goes straight to ISettingsService, so nothing is cached here and a value written
 * elsewhere under the same key is seen on the next read.
 */
using GARDANIA.RegoCheck.Core.Models;
using GARDANIA.RegoCheck.Core.Services;

namespace GARDANIA.RegoCheck.UI.Services
{
    public class AppSettingsService : IAppSettingsService
    {
        private AppConfig _config;
        private readonly ISettingsService _settingsService;
        private readonly string _reminderLeadtimeKey;
        private readonly int _reminderLeadtimeDefault;
        private readonly string _coiReminderLeadtimeKey;
        private readonly int _coiReminderLeadtimeDefault;
        private readonly string _reminderTimeKey;
        private readonly int _reminderTimeDefault;
        private readonly string _coiReminderTimeKey;
        private readonly int _coiReminderTimeDefault;
        private readonly string _acceptedTermsKey;
        private readonly bool _acceptedTermsDefault;

        /// <summary>
        /// Keys and defaults are copied once, so the config's Settings must be filled before this
        /// runs; later changes to that object have no effect on this instance.
        /// </summary>
        public AppSettingsService(ISettingsService settingsService, AppConfig config)
        {
            _config = config;
            _settingsService = settingsService;
            _reminderLeadtimeKey = config.Settings.ReminderLeadtimeKey;
            _reminderLeadtimeDefault = config.Settings.ReminderLeadtimeDefaultValue;
            _coiReminderLeadtimeKey = config.Settings.COIReminderLeadtimeKey;
            _coiReminderLeadtimeDefault = config.Settings.COIReminderLeadtimeDefaultValue;
            _reminderTimeKey = config.Settings.ReminderTimeKey;
            _reminderTimeDefault = config.Settings.ReminderTimeDefaultValue;
            _coiReminderTimeKey = config.Settings.COIReminderTimeKey;
            _coiReminderTimeDefault = config.Settings.COIReminderTimeDefaultValue;
            _acceptedTermsKey = config.Settings.AcceptedTermsKey;
            _acceptedTermsDefault = config.Settings.AcceptedTermsDefaultValue;
        }

        /// <summary>
        /// Gets or sets the reminder lead time in days.
        /// </summary>
        public int ReminderLeadTime
        {
            // Returns the stored value, or the configured default while nothing is stored. For
            // example, with no entry under the key and a default of 7 this yields 7; after setting
            // 14 it yields 14.
            get => _settingsService.GetValue(_reminderLeadtimeKey, _reminderLeadtimeDefault);
            set => _settingsService.SetValue(_reminderLeadtimeKey, value);
        }

        /// <summary>
        /// Gets or sets the COI reminder lead time in days.
        /// </summary>
        public int COIReminderLeadTime
        {
            // Held under its own key, so it changes independently of ReminderLeadTime.
            get => _settingsService.GetValue(_coiReminderLeadtimeKey, _coiReminderLeadtimeDefault);
            set => _settingsService.SetValue(_coiReminderLeadtimeKey, value);
        }

        /// <summary>
        /// Gets or sets the reminder Time.
        /// </summary>
        public int ReminderTime
        {
            // Stored as a plain int; nothing here converts it, so its unit is whatever callers
            // agree on.
            get => _settingsService.GetValue(_reminderTimeKey, _reminderTimeDefault);
            set => _settingsService.SetValue(_reminderTimeKey, value);
        }

        /// <summary>
        /// Gets or sets the COI reminder Time.
        /// </summary>
        public int COIReminderTime
        {
            get => _settingsService.GetValue(_coiReminderTimeKey, _coiReminderTimeDefault);
            set => _settingsService.SetValue(_coiReminderTimeKey, value);
        }

        /// <summary>
        /// Gets or sets whether the user has accepted the terms and conditions.
        /// </summary>
        public bool AcceptedTerms
        {
            // Goes through the same store path as the int settings; until it is first set, the
            // configured default decides whether terms count as accepted.
            get => _settingsService.GetValue(_acceptedTermsKey, _acceptedTermsDefault);
            set => _settingsService.SetValue(_acceptedTermsKey, value);
        }

    }

}
