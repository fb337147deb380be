using Prism.AppModel;
using Prism.Events;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Threading.Tasks;

namespace ZALRIRIA.KeywordFinder.ViewModels
{
    /// <summary>
    /// View model base.
    /// </summary>
    public class ViewModelBase : 
        BindableBase,
		IApplicationLifecycleAware,
		IActiveAware,
		INavigationAware,
		INavigatedAware,
		IDestructible,
		IConfirmNavigation,
		IConfirmNavigationAsync,
		IPageLifecycleAware
    {
        /// <summary>
        /// Derived view models receive these services in their constructors and pass them through.
        /// </summary>
        protected IPageDialogService _pageDialogService { get; }
        protected IDeviceService _deviceService { get; }
        protected INavigationService _navigationService { get; }
        private string _title;
        private string _subtitle;
        private string _icon;
        private bool _isBusy;
        /// <summary>
        /// OnIsBusyChanged keeps this as the inverse of IsBusy, so it starts true.
        /// </summary>
        private bool _isNotBusy = true;
        private bool _canLoadMore = false;
        private string _header;
        private string _footer;
        private bool _isActive;

        public ViewModelBase(
            INavigationService navigationService,
            IPageDialogService pageDialogService,
            IDeviceService deviceService)
        {
            _pageDialogService = pageDialogService;
            _deviceService = deviceService;
            _navigationService = navigationService;
        }

        public string Title
        {
            get { return _title; }
            set
            {
                // The comparison is ordinal, so a change in case alone raises PropertyChanged.
                if (string.Equals(_title, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref _title, value);
            }
        }

        public string Subtitle
        {
            get { return _subtitle; }
            set
            {
                if (string.Equals(_subtitle, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref _subtitle, value);
            }
        }

        public string Icon
        {
            get { return _icon; }
            set
            {
                if (string.Equals(_icon, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref _icon, value);
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (_isBusy == value)
                    return;
                // The callback runs only on a real change and after the field holds the new value,
                // so derived properties read the updated state.
                SetProperty(ref _isBusy, value, () => OnIsBusyChanged());
            }
        }

        public bool IsNotBusy
        {
            get { return _isNotBusy; }
            set
            {
                if (_isNotBusy == value)
                    return;
                SetProperty(ref _isNotBusy, value);
            }
        }

        public bool CanLoadMore
        {
            get { return _canLoadMore; }
            set
            {
                if (_canLoadMore == value)
                    return;
                SetProperty(ref _canLoadMore, value);
            }
        }

        public string Header
        {
            get { return _header; }
            set
            {
                if (string.Equals(_header, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref _header, value);
            }
        }

        public string Footer
        {
            get { return _footer; }
            set
            {
                if (string.Equals(_footer, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref _footer, value);
            }
        }

        /// <summary>
        /// Raises when Is Busy Changed
        /// </summary>
        protected virtual void OnIsBusyChanged()
        {
            // Overrides must call this base method, or IsNotBusy stops tracking IsBusy.
            IsNotBusy = !IsBusy;
        }
        
        // Active / Focused
        public bool IsActive
        {
            get => _isActive;
            set
            {
                if (_isActive == value) return;
                // The event and the hooks fire only when the value actually changes.
                SetProperty(ref _isActive, value, () => OnIsActiveChanged());
            }
        }

        public event EventHandler IsActiveChanged;

        private void OnIsActiveChanged()
        {
            // Subscribers to IsActiveChanged are notified before the OnIsActive or OnIsNotActive
            // hook runs.
            IsActiveChanged?.Invoke(this, EventArgs.Empty);
            if (IsActive)
                OnIsActive();
            else
                OnIsNotActive();
        }

        /// <summary>
        /// Raised when the ViewModel is focused
        /// </summary>
        protected virtual void OnIsActive()
        { }

        /// <summary>
        /// Raised when the ViewModel is removed from focus
        /// </summary>
        protected virtual void OnIsNotActive()
        { }
        
        /// <summary>
        /// NavigatingTo
        /// </summary>
        /// <param name="parameters"></param>
        public virtual void OnNavigatingTo(INavigationParameters parameters)
        { }
        
        /// <summary>
        /// Triggered when the Page had been Navigated to
        /// </summary>
        /// <param name="parameters"></param>
        public virtual void OnNavigatedTo(INavigationParameters parameters)
        { }
        
        /// <summary>
        /// Triggered when the Page is Navigated away from
        /// </summary>
        /// <param name="parameters"></param>
        public virtual void OnNavigatedFrom(INavigationParameters parameters)
        { }
        
        /// <summary>
        /// Triggered when the ViewModel is destroyed
        /// </summary>
        public virtual void Destroy()
        { }
        
        /// <summary>
        /// CanNavigate
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public virtual bool CanNavigate(INavigationParameters parameters)
        {
            // Leaving the page is allowed unless a derived view model overrides this.
            return true;
        }
        
        /// <summary>
        /// CanNavigate
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public virtual Task<bool> CanNavigateAsync(INavigationParameters parameters)
        {
            // The async check defers to the synchronous one, so overriding CanNavigate alone
            // covers both navigation paths.
            return Task.FromResult(CanNavigate(parameters));
        }
        
        /// <summary>
        /// Triggered when the application is restored
        /// </summary>
        public virtual void OnResume()
        { }

        /// <summary>
        /// Triggered when the application sleeps
        /// </summary>
        public virtual void OnSleep()
        { }
        
        /// <summary>
        /// Triggered when the page Appears on screen
        /// </summary>
        public virtual void OnAppearing()
        { }

        /// <summary>
        /// Triggered when the Page disappears from view
        /// </summary>
        public virtual void OnDisappearing()
        { }
    }
}
