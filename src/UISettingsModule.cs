/*
 * Prism module that registers GeneralSettings for navigation while types are registered, then on
 * initialization places that view into the region named "WTF" through the region manager.
 */
using GALMEZA.UI.Wpf.Views;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Navigation.Regions;

namespace GALMEZA.UI.Wpf
{
    public class UISettingsModule: IModule
    {
        public void OnInitialized(IContainerProvider containerProvider)
        {
            containerProvider.Resolve<IRegionManager>().RegisterViewWithRegion("WTF", nameof(GeneralSettings));
        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
           containerRegistry.RegisterForNavigation<GeneralSettings>();
        }
    }
}
