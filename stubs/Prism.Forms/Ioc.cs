// Stand-in for Prism's container abstractions (Prism is not served here), kept by Unity.Container.
using Prism.Services;
using Unity;
using Xamarin.Forms;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        void Register<TFrom, TTo>() where TTo : TFrom;
        void RegisterSingleton<TFrom, TTo>() where TTo : TFrom;
        void RegisterForNavigation<TView>() where TView : Page;
    }

    public interface IContainerProvider
    {
        T Resolve<T>();
    }

    internal class UnityContainerExtension : IContainerRegistry, IContainerProvider
    {
        public IUnityContainer Instance { get; } = new UnityContainer();

        public UnityContainerExtension()
        {
            Instance.RegisterInstance<IPageDialogService>(new PageDialogService());
            Instance.RegisterInstance<IDeviceService>(new DeviceService());
        }

        public void Register<TFrom, TTo>() where TTo : TFrom => Instance.RegisterType<TFrom, TTo>();

        public void RegisterSingleton<TFrom, TTo>() where TTo : TFrom => Instance.RegisterSingleton<TFrom, TTo>();

        // Pages are kept as object under their class name, the name navigation asks for.
        public void RegisterForNavigation<TView>() where TView : Page => Instance.RegisterType<object, TView>(typeof(TView).Name);

        public T Resolve<T>() => Instance.Resolve<T>();

        // The dialog and device services are passed through the view models and never called.
        private class PageDialogService : IPageDialogService { }

        private class DeviceService : IDeviceService { }
    }
}
