// Stand-in for Prism (Prism.Ioc): the container, handing on to Unity, with Prism's own services registered.
using Prism.Dialogs;
using Prism.Navigation.Regions;
using Unity;

namespace Prism.Ioc
{
    public class UnityContainerExtension : IContainerRegistry, IContainerProvider, IContainerInfo
    {
        public IUnityContainer Instance { get; } = new UnityContainer();

        /// <summary>
        /// Becomes ContainerLocator.Container.
        /// </summary>
        public UnityContainerExtension()
        {
            // This constructor sets ContainerLocator and registers the dialog and region services
            // itself; in Prism, PrismApplication does both during startup.
            ContainerLocator.Container = this;
            RegisterInstance(typeof(IContainerProvider), this);
            RegisterInstance(typeof(IContainerRegistry), this);
            RegisterSingleton(typeof(IDialogService), typeof(DialogService));
            RegisterSingleton(typeof(IRegionManager), typeof(RegionManager));
            RegisterSingleton(typeof(IRegionBehaviorFactory), typeof(RegionBehaviorFactory));
            RegisterSingleton(typeof(RegionAdapterMappings), typeof(RegionAdapterMappings));
        }

        public void Register(Type from, Type to, string name = null) => Instance.RegisterType(from, to, name);

        public void RegisterSingleton(Type from, Type to) => Instance.RegisterSingleton(from, to);

        public void RegisterInstance(Type type, object instance) => Instance.RegisterInstance(type, instance);

        public object Resolve(Type type, string name = null) => Instance.Resolve(type, name);

        public Type GetRegistrationType(string key) => Instance.Registrations.FirstOrDefault(r => r.Name == key)?.MappedToType;
    }
}
