// Stand-in for Prism's navigation, lifecycle and service interfaces (Prism is not served here):
// the members the app's view models implement or call.
using System;
using System.Threading.Tasks;

namespace Prism.Navigation
{
    public interface INavigationParameters
    {
        bool ContainsKey(string key);
        object this[string key] { get; }
    }

    public interface INavigationService
    {
        /// <summary>Navigates to "PageName?key=value&amp;..." relative to the page this service belongs to.</summary>
        Task NavigateAsync(string name);
    }

    public interface INavigatedAware
    {
        void OnNavigatedFrom(INavigationParameters parameters);
        void OnNavigatedTo(INavigationParameters parameters);
    }

    public interface INavigationAware : INavigatedAware
    {
        void OnNavigatingTo(INavigationParameters parameters);
    }

    public interface IDestructible
    {
        void Destroy();
    }

    public interface IConfirmNavigation
    {
        bool CanNavigate(INavigationParameters parameters);
    }

    public interface IConfirmNavigationAsync
    {
        Task<bool> CanNavigateAsync(INavigationParameters parameters);
    }
}

namespace Prism.AppModel
{
    public interface IApplicationLifecycleAware
    {
        void OnResume();
        void OnSleep();
    }

    public interface IPageLifecycleAware
    {
        void OnAppearing();
        void OnDisappearing();
    }
}

// Prism keeps IActiveAware in its root namespace; here it sits where ViewModelBase's usings reach it.
namespace Prism.Events
{
    public interface IActiveAware
    {
        bool IsActive { get; set; }
        event EventHandler IsActiveChanged;
    }
}

namespace Prism.Services
{
    public interface IPageDialogService { }

    public interface IDeviceService { }
}
