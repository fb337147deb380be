// Stand-in for Prism's page navigation (Prism is not served here): creates the registered page,
// gives it and the pages inside its tabs their view models, shows it and passes the parameters on.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Prism.AppModel;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Prism.Navigation
{
    public class NavigationParameters : Dictionary<string, object>, INavigationParameters
    {
        /// <summary>Reads "key=value&amp;key=value", unescaping each part.</summary>
        public NavigationParameters(string query)
        {
            foreach (var pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split(new[] { '=' }, 2);
                this[Uri.UnescapeDataString(parts[0])] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : string.Empty;
            }
        }
    }

    internal class PageNavigationService : INavigationService
    {
        private readonly IUnityContainer _container;
        private readonly Page _page;

        /// <param name="page">The page whose view model uses this service; null for the application.</param>
        public PageNavigationService(IUnityContainer container, Page page)
        {
            _container = container;
            _page = page;
        }

        public async Task NavigateAsync(string name)
        {
            var parts = name.Split(new[] { '?' }, 2);
            var parameters = new NavigationParameters(parts.Length > 1 ? parts[1] : string.Empty);
            var page = (Page)_container.Resolve<object>(parts[0]);
            AutowireViewModel(page);

            if (page is TabbedPage tabbedPage)
            {
                foreach (var child in tabbedPage.Children)
                    AutowireViewModel(child is NavigationPage navigationPage ? navigationPage.RootPage : child);
                if (parameters.ContainsKey("selectedTab"))
                    tabbedPage.CurrentPage = tabbedPage.FindByName<Page>((string)parameters["selectedTab"]);
            }

            if (_page?.Parent is NavigationPage parent)
                await parent.PushAsync(page);
            else
                Application.Current.MainPage = page;

            (page.BindingContext as INavigatedAware)?.OnNavigatedTo(parameters);
        }

        /// <summary>Views.XPage gets ViewModels.XPageViewModel, made with a navigation service of its own.</summary>
        private void AutowireViewModel(Page page)
        {
            var pageType = page.GetType();
            var viewModelType = pageType.Assembly.GetType(pageType.FullName.Replace(".Views.", ".ViewModels.") + "ViewModel");
            if (viewModelType == null)
                return;

            var viewModel = _container.Resolve(viewModelType, new DependencyOverride<INavigationService>(new PageNavigationService(_container, page)));
            page.BindingContext = viewModel;
            if (viewModel is IPageLifecycleAware aware)
            {
                page.Appearing += (sender, e) => aware.OnAppearing();
                page.Disappearing += (sender, e) => aware.OnDisappearing();
            }
        }
    }
}
