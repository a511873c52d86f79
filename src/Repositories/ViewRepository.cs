/*
 * Maps string view paths to a view type and a view model factory type, then builds views on demand
 * from the service provider. Register stores the pair; Retrieve looks it up, resolves the view,
 * checks that it is a BindableObject and sets its BindingContext either from the caller or from
 * the factory. Both the view type and the factory type must be resolvable from the injected
 * provider, and a path must be registered before it can be retrieved.
 */
namespace Component.Core.Forms.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading.Tasks;
    using Component.Contracts;
    using Xamarin.Forms;

    /// <inheritdoc cref="IViewRepository" />
    public class ViewRepository : IViewRepository
    {
        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// Key is the view path; Item1 is the view type and Item2 the factory type, or
        /// NullViewModelFactory when no factory was given.
        /// </summary>
        private readonly IDictionary<string, Tuple<Type, Type>> _typeDictionary =
            new Dictionary<string, Tuple<Type, Type>>();

        public ViewRepository(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        /// <inheritdoc cref="IViewRepository.Register{TView}" />
        public Task Register<TView>(string viewPath)
        {
            // Registers with the private placeholder factory, which Retrieve recognises and skips,
            // so such views get a binding context only when the caller passes one in.
            return this.Register<TView, NullViewModelFactory>(viewPath);
        }

        /// <inheritdoc cref="IViewRepository.Register{TView,TViewModelFactory}" />
        public Task Register<TView, TViewModelFactory>(string viewPath)
            where TViewModelFactory : IViewModelFactory
        {
            // Dictionary.Add throws ArgumentException when the path is already present, so each
            // path can be registered only once; the default string comparison is ordinal and
            // case-sensitive.
            _typeDictionary.Add(viewPath, Tuple.Create(typeof(TView), typeof(TViewModelFactory)));
            return Task.CompletedTask;
        }

        /// <inheritdoc cref="IViewRepository.Retrieve{TView}" />
        public async Task<TView> Retrieve<TView>(string viewPath, object bindingContext = null)
        {
            var tuple = _typeDictionary.ContainsKey(viewPath)
                ? _typeDictionary[viewPath]
                : null;

            if (tuple == null)
            {
                throw new InvalidOperationException(string.Format(
                    CultureInfo.InvariantCulture,
                    "No view type {0} found at path {1}",
                    typeof(TView),
                    viewPath));
            }

            var viewType = tuple.Item1;
            var viewModelFactoryType = tuple.Item2;

            var view = _serviceProvider.GetService(viewType);

            if (view == null)
            {
                throw new InvalidOperationException(string.Format(
                    CultureInfo.InvariantCulture,
                    "View of type {0} is not registered in service provider",
                    typeof(TView)));
            }

            if (!(view is BindableObject bindableObject))
            {
                throw new InvalidOperationException(string.Format(
                    CultureInfo.InvariantCulture,
                    "View {0} is not a bindable object",
                    typeof(TView)));
            }

            // A caller-supplied binding context wins over the factory, so the registered factory
            // is not called at all in that case.
            if (bindingContext != null)
            {
                bindableObject.BindingContext = bindingContext;
            }
            else if (viewModelFactoryType != typeof(NullViewModelFactory))
            {
                // The factory is resolved from the provider on every retrieval and receives the
                // view path, so one factory type can serve several paths.
                bindableObject.BindingContext = await ((IViewModelFactory) _serviceProvider.GetService(viewModelFactoryType)).CreateViewModel(viewPath);
            }

            // The cast throws InvalidCastException when the registered view type is not assignable
            // to TView.
            return (TView) view;
        }

        private class NullViewModelFactory : IViewModelFactory
        {
            public Task<object> CreateViewModel(string viewPath)
            {
                return Task.FromResult<object>(null);
            }
        }
    }
}
