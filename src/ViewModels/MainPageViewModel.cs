/*
 * Backs the main page with only the navigation, dialog and device services from ViewModelBase,
 * adding no state or commands.
 */
using ZALRIRIA.KeywordFinder.Helpers;
using Prism.Navigation;
using Prism.Services;

namespace ZALRIRIA.KeywordFinder.ViewModels
{
    public class MainPageViewModel : ViewModelBase
    {
        public MainPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDeviceService deviceService) : base(navigationService, pageDialogService, deviceService)
        {
        }
    }
}
