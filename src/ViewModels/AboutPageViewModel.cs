/*
 * Exposes the stored settings to a settings page as bindable properties. Each property reads from
 * SettingsHelper and writes back to it, so no copy is kept here. Setters store and raise a change
 * only when the value differs from the stored one. Country and language are stored as their Short
 * codes and mapped back to list entries on read. A reset command restores the defaults and
 * refreshes all bindings at once.
 */
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZALRIRIA.KeywordFinder.Models;
using ZALRIRIA.KeywordFinder.Helpers;
using ZALRIRIA.KeywordFinder.Utils;

namespace ZALRIRIA.KeywordFinder.ViewModels
{
    public class AboutPageViewModel : ViewModelBase
    {
        public AboutPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDeviceService deviceService) : base(navigationService, pageDialogService, deviceService)
        {
            Title = "Settings";
        }

        /// <summary>
        /// Each read builds a new command, and running it pushes the guide page through the
        /// navigation service held by the base class.
        /// </summary>
        public AsyncCommand NavigateToGuideCommand => new AsyncCommand(ExecuteNavigateToGuideCommand);
        
        public async Task ExecuteNavigateToGuideCommand()
        {
            await _navigationService.NavigateAsync("GuidePage");
        }

        public DelegateCommand ResetSettingsToDefaultCommand => new DelegateCommand(ExecuteResetSettingsToDefaultCommand);
       
        private void ExecuteResetSettingsToDefaultCommand()
        {
            SettingsHelper.ResetDefaultSettings();
            // An empty property name tells bindings that all properties may have changed, so every
            // getter re-reads the freshly reset values from SettingsHelper.
            RaisePropertyChanged(string.Empty);
        }

        public bool UsePrefixes
        {
            get => SettingsHelper.UsePrefixes;
            set
            {
                // Both checks compare against the stored value, since the getter reads
                // SettingsHelper, and a change is stored and raised only when the value differs.
                // Mute and UseSuffixes follow the same pattern.
                if (UsePrefixes == value)
                    return;
                
                if (SettingsHelper.UsePrefixes != value)
                {
                    SettingsHelper.UsePrefixes = value;
                    RaisePropertyChanged(nameof(UsePrefixes));
                }
            }
        }
        
        public bool Mute
        {
            get => SettingsHelper.Mute;
            set
            {
                if (Mute == value)
                    return;
                
                if (SettingsHelper.Mute != value)
                {
                    SettingsHelper.Mute = value;
                    RaisePropertyChanged(nameof(Mute));
                }
            }
        }

        /// <summary>
        /// This property is read-only here and shows whatever SettingsHelper holds, such as the
        /// address saved on the getting started page.
        /// </summary>
        public string Email => SettingsHelper.Email;
        
        public bool UseSuffixes
        {
            get => SettingsHelper.UseSuffixes;
            set
            {
                if (UseSuffixes == value)
                    return;
                
                if (SettingsHelper.UseSuffixes != value)
                {
                    SettingsHelper.UseSuffixes = value;
                    RaisePropertyChanged(nameof(UseSuffixes));
                }
            }
        }
        
        public string Prefixes
        {
            get => SettingsHelper.Prefixes;
            set
            {
                // Ordinal comparison treats strings that differ only in case as different, so
                // changing "Ing" to "ing" is stored and raised.
                if (string.Equals(Prefixes, value, StringComparison.Ordinal))
                    return;
                
                if (SettingsHelper.Prefixes != value)
                {
                    SettingsHelper.Prefixes = value;
                    RaisePropertyChanged(nameof(Prefixes));
                }
            }
        }
        
        public string Suffixes
        {
            get => SettingsHelper.Suffixes;
            set
            {
                if (string.Equals(Suffixes, value, StringComparison.Ordinal))
                    return;
                
                if (SettingsHelper.Suffixes != value)
                {
                    SettingsHelper.Suffixes = value;
                    RaisePropertyChanged(nameof(Suffixes));
                }
            }
        }

        public IList<Country> AvailableCountries => SettingsHelper.Countries;
        public IList<Language> AvailableLanguages => SettingsHelper.Languages;

        public Country SelectedCountry
        {
            // The stored country code is mapped back to its entry in AvailableCountries. No match
            // gives null, and more than one entry with the same Short makes SingleOrDefault throw.
            get => AvailableCountries.SingleOrDefault(c => c.Short == SettingsHelper.Country);
            set
            {
                // object.Equals decides sameness, so the check follows whatever equality Country
                // defines. A null value is ignored and never clears the stored code.
                // SelectedLanguage works the same way.
                if (Equals(SelectedCountry, value))
                    return;
                
                if (value != null)
                {
                    SettingsHelper.Country = value.Short;
                    RaisePropertyChanged(nameof(SelectedCountry));
                }
            }
        }

        public Language SelectedLanguage
        {
            get => AvailableLanguages.SingleOrDefault(l => l.Short == SettingsHelper.Language);
            set
            {
                if (Equals(SelectedLanguage, value))
                    return;
                
                if (value != null)
                {
                    SettingsHelper.Language = value.Short;
                    RaisePropertyChanged(nameof(SelectedLanguage));
                }
            }
        }
    }
}
