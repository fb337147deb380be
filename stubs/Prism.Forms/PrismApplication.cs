// Stand-in for Prism's PrismApplication (Prism is not served here): builds the container, lets the
// app register its types, then hands over to OnInitialized, as Prism does in its constructor.
using Prism.Ioc;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism
{
    public abstract class PrismApplication : Application
    {
        protected PrismApplication()
        {
            var container = new UnityContainerExtension();
            Container = container;
            NavigationService = new PageNavigationService(container.Instance, null);
            RegisterTypes(container);
            OnInitialized();
        }

        protected IContainerProvider Container { get; }

        /// <summary>Navigates from the application itself: the page it shows becomes MainPage.</summary>
        protected INavigationService NavigationService { get; }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();
    }
}
