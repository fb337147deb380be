/*
 * Stores one string setting under a fixed key through the cross-platform settings plugin, and
 * reads back an empty string when nothing has been saved yet.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace ZALRIRIA.KeywordFinder.Helpers
{
    public static class Settings
    {
        private const string SettingsKey = "settings_key";
        static readonly string SettingsDefault = string.Empty;

        private static ISettings AppSettings
        {
            get
            {
                // This is read on every access rather than cached, so each get and set goes to
                // CrossSettings.Current.
                return CrossSettings.Current;
            }
        }

        #region Setting Constants

        public static string GeneralSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(SettingsKey, SettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(SettingsKey, value);
            }
        }

        #endregion

    }
}
