// Stand-in for Prism (Prism.Mvvm): ViewModelLocationProvider, the view model type of a view, registered or by convention.
namespace Prism.Mvvm
{
    public static class ViewModelLocationProvider
    {
        private static readonly Dictionary<Type, Type> _viewModels = new();

        public static void Register<TView, TViewModel>()
        {
            _viewModels[typeof(TView)] = typeof(TViewModel);
        }

        /// <summary>
        /// The registered view model type, else X.Views.Name gives X.ViewModels.NameViewModel (a name
        /// ending in View takes only Model); null when that type does not exist.
        /// </summary>
        public static Type GetViewModelType(Type viewType)
        {
            if (_viewModels.TryGetValue(viewType, out var viewModelType)) return viewModelType;
            var name = viewType.FullName.Replace(".Views.", ".ViewModels.");
            return viewType.Assembly.GetType(name + (name.EndsWith("View") ? "Model" : "ViewModel"));
        }
    }
}
