using Freedom.UICore.BaseClass;
using Freedom.UICore.Builder;
using Freedom.UICore.Interface;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;

namespace Freedom.UICore.Implement
{
    /// <summary>
    /// Shows views in one ContentControl. A view is created through the container once per type and
    /// kept, so a screen comes back with its state and its messenger registrations; ResetViews
    /// drops them all and SetReloadOnNavigate creates the view anew.
    /// </summary>
    public class NavigationService : INavigationService
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly Dictionary<Type, FrameworkElement> _views = new();
        private NavigationParameterBuilder? _parameterBuilder;
        protected ContentControl? _contentControl;

        public NavigationService(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public INavigationService SetContentControl(ContentControl contentControl)
        {
            _contentControl = contentControl;
            return this;
        }

        public INavigationService HavingParameter(Action<NavigationParameterBuilder> parameter)
        {
            _parameterBuilder = new NavigationParameterBuilder();
            parameter(_parameterBuilder);
            return this;
        }

        public void Navigate<TView>()
        {
            Navigate(typeof(TView));
        }

        /// <summary>
        /// Shows the view and calls its view model's OnNavigateToAsync with the parameter built by
        /// HavingParameter, else the one given here, else null. A null view (nowhere to go back
        /// to) shows nothing.
        /// </summary>
        public void Navigate(Type? view, object? parameter = null)
        {
            var parameterBuilder = _parameterBuilder;
            _parameterBuilder = null;

            if (view is null)
            {
                return;
            }

            if (parameterBuilder?.ReloadOnNavigate == true || !_views.TryGetValue(view, out var element))
            {
                element = CreateView(view);
                _views[view] = element;
            }

            // A kept view may still sit in a region of a MainView shown before (after a logout).
            if (element.Parent is ContentControl host && host != _contentControl)
            {
                host.Content = null;
            }

            _contentControl!.Content = element;

            (element.DataContext as BaseViewModel)?.OnNavigateToAsync(parameterBuilder != null ? parameterBuilder.Parameter : parameter);
        }

        public void ResetViews()
        {
            _views.Clear();
        }

        /// <summary>
        /// Creates the view with its constructor's services; a view that does not set its own
        /// DataContext gets the view model of the same name: Views.Folder.XView pairs with
        /// ViewModels.Folder.XViewModel.
        /// </summary>
        private FrameworkElement CreateView(Type view)
        {
            var element = (FrameworkElement)ActivatorUtilities.CreateInstance(_serviceProvider, view);

            if (element.DataContext is null)
            {
                var viewModel = view.Assembly.GetType(view.FullName!.Replace(".Views.", ".ViewModels.") + "Model");
                if (viewModel != null)
                {
                    element.DataContext = _serviceProvider.GetRequiredService(viewModel);
                }
            }

            return element;
        }
    }
}
