// Stand-in for Prism (Prism.Common): MvvmHelpers, view model wiring and calls on a view and its view model.
using System.Windows;
using Prism.Ioc;
using Prism.Mvvm;

namespace Prism.Common
{
    public static class MvvmHelpers
    {
        /// <summary>
        /// Gives a view without a DataContext its view model, resolved from the container.
        /// </summary>
        public static void AutowireViewModel(object view)
        {
            if (view is FrameworkElement element && element.DataContext == null && ViewModelLocationProvider.GetViewModelType(view.GetType()) is Type viewModelType)
                element.DataContext = ContainerLocator.Container.Resolve(viewModelType);
        }

        /// <summary>
        /// Runs the action on the view and on its DataContext, each that is a T.
        /// </summary>
        public static void ViewAndViewModelAction<T>(object view, Action<T> action)
        {
            if (view is T viewAsT) action(viewAsT);
            if (view is FrameworkElement element && element.DataContext is T viewModel) action(viewModel);
        }
    }
}
