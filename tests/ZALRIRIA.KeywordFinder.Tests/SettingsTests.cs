/*
 * Checks the Settings page view model against SettingsHelper: what its setters store, what the
 * reset command restores, and what a null selection does. Each test instance gets a new settings
 * file. The first test reopens that same file in a new FileSettings to show that the values live
 * in the file, not only in the old store object.
 */
using System.Linq;
using Plugin.Settings;
using Xunit;
using ZALRIRIA.KeywordFinder.Helpers;
using ZALRIRIA.KeywordFinder.ViewModels;

namespace ZALRIRIA.KeywordFinder.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// The field initializer runs for each test instance, so each test writes to its own file.
        /// </summary>
        private readonly string path = TestSettings.UseNewFile();
        /// <summary>
        /// The three dependencies are null; these tests use only the members that touch settings.
        /// </summary>
        private readonly AboutPageViewModel viewModel = new AboutPageViewModel(null, null, null);

        [Fact]
        public void ValuesWrittenOnTheSettingsPageLastAcrossLaunches()
        {
            viewModel.UsePrefixes = true;
            viewModel.UseSuffixes = true;
            viewModel.Prefixes = "how why";
            viewModel.Suffixes = "for vs";
            viewModel.Mute = true;
            // A selection is stored by its Short code, so "de" lands in SettingsHelper.Country.
            viewModel.SelectedCountry = viewModel.AvailableCountries.Single(c => c.Short == "de");
            viewModel.SelectedLanguage = viewModel.AvailableLanguages.Single(l => l.Short == "fr");

            CrossSettings.Current = new FileSettings(path);

            Assert.True(SettingsHelper.UsePrefixes);
            Assert.True(SettingsHelper.UseSuffixes);
            Assert.Equal("how why", SettingsHelper.Prefixes);
            Assert.Equal("for vs", SettingsHelper.Suffixes);
            Assert.True(SettingsHelper.Mute);
            Assert.Equal("de", SettingsHelper.Country);
            Assert.Equal("fr", SettingsHelper.Language);
            // A new view model takes its selected country from the stored code.
            Assert.Equal("de", new AboutPageViewModel(null, null, null).SelectedCountry.Short);
        }

        [Fact]
        public void ResetRestoresTheDefaultsButKeepsEmailAndMute()
        {
            SettingsHelper.Email = "user@example.com";
            viewModel.Mute = true;
            viewModel.UsePrefixes = true;
            viewModel.Prefixes = "how";
            viewModel.Suffixes = "vs";
            viewModel.SelectedCountry = viewModel.AvailableCountries.Single(c => c.Short == "de");
            viewModel.SelectedLanguage = viewModel.AvailableLanguages.Single(l => l.Short == "fr");

            // Reset turns both flags off, sets prefixes and suffixes to the same 26-word list, and
            // sets the country to us and the language to en; email and mute are left as they were.
            viewModel.ResetSettingsToDefaultCommand.Execute(null);

            Assert.False(viewModel.UsePrefixes);
            Assert.False(viewModel.UseSuffixes);
            Assert.Equal(26, viewModel.Prefixes.Split(' ').Length);
            Assert.Equal(viewModel.Prefixes, viewModel.Suffixes);
            Assert.Equal("us", viewModel.SelectedCountry.Short);
            Assert.Equal("en", viewModel.SelectedLanguage.Short);
            Assert.Equal("user@example.com", viewModel.Email);
            Assert.True(viewModel.Mute);
        }

        [Fact]
        public void AnEmptyCountryOrLanguageSelectionKeepsTheStoredOne()
        {
            SettingsHelper.Country = "jp";
            SettingsHelper.Language = "ja";

            // A null selection is ignored and leaves the stored codes unchanged.
            viewModel.SelectedCountry = null;
            viewModel.SelectedLanguage = null;

            Assert.Equal("jp", SettingsHelper.Country);
            Assert.Equal("ja", SettingsHelper.Language);
            Assert.False(viewModel.AvailableCountries[0].Equals(null));
            // Equals on an item is false for null and for a plain string, even a string that is a
            // language code.
            Assert.False(viewModel.AvailableLanguages[0].Equals("en"));
        }
    }
}
