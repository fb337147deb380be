/*
 * Drives the first-run page, where the user enters an email and accepts the license agreement. The
 * getting-started email can be sent only when both hold. Sending stores the address in
 * SettingsHelper and asks the contact service to send the email. When the service reports success,
 * the main page opens on its suggestions tab. The send command's enabled state is derived, so each
 * input change re-raises the command and the derived flags.
 */
using System;
using ZALRIRIA.KeywordFinder.Contracts;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using ZALRIRIA.KeywordFinder.Helpers;

namespace ZALRIRIA.KeywordFinder.ViewModels
{
    public class GettingStartedPageViewModel : ViewModelBase
    {
        private const string LICENSE_AGREEMENT_URI = "https://terms.example/tos-keyword-tool/";
        private const string DEFAULT_EMAIL = "test@test.com";
        
        private readonly IContactService _contactService;
        private string _email;
        private bool _userAgreementAccepted;

        public GettingStartedPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDeviceService deviceService, IContactService contactService) : base(navigationService, pageDialogService, deviceService)
        {
            _contactService = contactService;
        }
        
        public string Email
        {
            get => _email;
            set
            {
                if (value != _email)
                {
                    _email = value?.Trim();
                    OnPropertyChanged(nameof(SendGettingStartedEmail));
                    RaisePropertyChanged(nameof(Email));
                    RaisePropertyChanged(nameof(IsEmailValid));
                    RaisePropertyChanged(nameof(CanSendGettingStartedEmail));
                }
            }
        }
        
        public bool CanSendGettingStartedEmail => UserAgreementAccepted && IsEmailValid;
        
        public bool UserAgreementAccepted
        {
            get => _userAgreementAccepted;
            set
            {
                if (value != _userAgreementAccepted)
                {
                    _userAgreementAccepted = value;
                    OnPropertyChanged(nameof(SendGettingStartedEmail));
                    RaisePropertyChanged(nameof(UserAgreementAccepted));
                    RaisePropertyChanged(nameof(CanSendGettingStartedEmail));
                }
            }
        }

        public Command SendGettingStartedEmail => new Command(async () =>
        {
            await SendGettingStartedEmailAsync();
        }, () => CanSendGettingStartedEmail);
        
        public Command OpenLicenseAgreement => new Command(async () =>
        {
            await Launcher.OpenAsync(LICENSE_AGREEMENT_URI);
        });
        
        public bool IsEmailValid => !string.IsNullOrEmpty(_email) && 
                                    Regex.IsMatch(_email, @"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");

        public async Task NavigateToSuggestionPageAsync()
        {
            await _navigationService.NavigateAsync("MainPage?selectedTab=suggestionsPage");
        }
        
        public async Task SendGettingStartedEmailAsync()
        {
            if (CanSendGettingStartedEmail)
            {
                // The address is saved before sending, so it stays stored even when the send
                // returns false.
                SettingsHelper.Email = Email;
                
                var result = await _contactService.SendGettingStartedEmail(Email);
                // Navigation happens only on a true result. On false the user stays on this page
                // with the inputs intact.
                if (result)
                {
                    await NavigateToSuggestionPageAsync();
                }
            }
        }
    }
}
