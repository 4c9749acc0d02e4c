// Stand-in for Prism (Prism.Ioc): the container interfaces, ContainerLocator and the registration extensions.
using Prism.Dialogs;
using Prism.Mvvm;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        void Register(Type from, Type to, string name = null);

        void RegisterSingleton(Type from, Type to);

        void RegisterInstance(Type type, object instance);
    }

    public interface IContainerProvider
    {
        object Resolve(Type type, string name = null);
    }

    public interface IContainerInfo
    {
        /// <summary>
        /// The type registered under the name, or null.
        /// </summary>
        Type GetRegistrationType(string key);
    }

    /// <summary>
    /// The container made last, where regions and view model wiring resolve what they need.
    /// </summary>
    public static class ContainerLocator
    {
        public static IContainerProvider Container { get; set; }
    }

    public static class ContainerRegistryExtensions
    {
        public static void RegisterSingleton<T>(this IContainerRegistry containerRegistry) => containerRegistry.RegisterSingleton(typeof(T), typeof(T));

        public static void RegisterInstance<T>(this IContainerRegistry containerRegistry, T instance) => containerRegistry.RegisterInstance(typeof(T), instance);

        public static T Resolve<T>(this IContainerProvider containerProvider, string name = null) => (T)containerProvider.Resolve(typeof(T), name);

        /// <summary>
        /// Registers the view under its type name (or the given name) for RequestNavigate and
        /// RegisterViewWithRegion by name.
        /// </summary>
        public static void RegisterForNavigation<TView>(this IContainerRegistry containerRegistry, string name = null) => containerRegistry.Register(typeof(object), typeof(TView), name ?? typeof(TView).Name);

        /// <summary>
        /// Registers the dialog view under its type name (or the given name) with its view model.
        /// </summary>
        public static void RegisterDialog<TView, TViewModel>(this IContainerRegistry containerRegistry, string name = null) where TViewModel : IDialogAware
        {
            ViewModelLocationProvider.Register<TView, TViewModel>();
            containerRegistry.RegisterForNavigation<TView>(name);
        }
    }
}
