/*
 * Drives page navigation in the Xamarin.Forms application by looking up pages through the view
 * repository and acting on whatever Application.Current.MainPage currently is. Push, pop and
 * pop-to-root go to a NavigationPage main page or to the Detail of a MasterDetailPage or
 * FlyoutPage; setting a root replaces that Detail or the main page itself. Before a page is shown,
 * a view model implementing INavigatedAware is told of the navigation and receives its parameters.
 * When no supported host is found, the call only logs and completes.
 */
namespace Component.Core.Forms.Services
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Component.Contracts;
    using Component.Contracts.Models;
    using Microsoft.Extensions.Logging;
    using Xamarin.Forms;

    /// <inheritdoc cref="INavigationService" />
    public class NavigationService : INavigationService
    {
        private readonly IViewRepository _viewRepository;
        private readonly ILogger<NavigationService> _logger;
        public NavigationService(IViewRepository viewRepository, ILogger<NavigationService> logger)
        {
            _viewRepository = viewRepository;
            _logger = logger;
        }

        /// <inheritdoc cref="INavigationService.NavigateAsync" />
        public async Task NavigateAsync(string viewPath, INavigationParameters parameters = null)
        {
            // The page is resolved and its view model notified before the host page is examined,
            // so OnNavigatedTo runs even when nothing is pushed afterwards.
            var page = await GetPageAfterCallingNavigationAware(viewPath, parameters);


            // Cases are tried in order and the first match wins; in the master-detail and flyout
            // cases the push goes through Detail's navigation, so the menu page stays in place.
            switch (Application.Current.MainPage)
            {
                case NavigationPage navigationPage:
                {
                    await navigationPage.Navigation.PushAsync(page);
                    break;
                }

                case MasterDetailPage masterDetailPage:
                {
                    await masterDetailPage.Detail.Navigation.PushAsync(page);
                    break;
                }

                case FlyoutPage flyoutPage:
                {
                    await flyoutPage.Detail.Navigation.PushAsync(page);
                    break;
                }

                default:
                    // A main page of any other type, such as a bare page set by SetRootView with
                    // withNavigation false, leaves the resolved page unshown and only logs.
                    _logger.LogInformation("Navigation page not found while navigating with path " + viewPath);
                    break;
            }
        }

        /// <inheritdoc cref="INavigationService.GoBackAsync"/>
        public Task GoBackAsync()
        {
            // Returns the pop task itself without awaiting it; a matching host whose stack is
            // empty breaks out of its case and reaches the shared log line below.
            switch (Application.Current.MainPage)
            {
                case NavigationPage navigationPage:
                {
                    if (navigationPage.Navigation.NavigationStack.Any())
                    {
                        return navigationPage.Navigation.PopAsync();
                    }

                    break;
                }
                case MasterDetailPage masterDetailPage:
                {
                    if (masterDetailPage.Detail.Navigation.NavigationStack.Any())
                    {
                        return masterDetailPage.Detail.Navigation.PopAsync();
                    }

                    break;
                }
                case FlyoutPage flyoutPage:
                {
                    if (flyoutPage.Detail.Navigation.NavigationStack.Any())
                    {
                        return flyoutPage.Detail.Navigation.PopAsync();
                    }

                    break;
                }
            }

            _logger.LogInformation("Navigation page not found or NavigationStack is empty");
            return Task.CompletedTask;
        }

        /// <inheritdoc cref="INavigationService.SetRootView" />
        public async Task SetRootView(string viewPath, INavigationParameters parameters = null, bool withNavigation = true)
        {
            var page = await GetPageAfterCallingNavigationAware(viewPath, parameters);
            // Wrapping the page in a NavigationPage gives later NavigateAsync and GoBackAsync
            // calls a stack to work on; passing false sets the bare page.
            var view = withNavigation ? new NavigationPage(page) : page;

            // Master-detail and flyout hosts keep their menu and only swap Detail; any other main
            // page, including a NavigationPage, is replaced outright, and its stack goes with it.
            switch (Application.Current.MainPage)
            {
                case MasterDetailPage masterDetailPage:
                {
                    masterDetailPage.Detail = view;
                    break;
                }
                case FlyoutPage flyoutPage:
                {
                    flyoutPage.Detail = view;
                    break;
                }
                default:
                    Application.Current.MainPage = view;
                    break;
            }
        }

        /// <inheritdoc cref="INavigationService.PopToRootAsync"/>
        public Task PopToRootAsync()
        {
            // Matches hosts the same way as GoBackAsync, but returns to the first page of the
            // stack instead of removing only the top one.
            switch (Application.Current.MainPage)
            {
                case NavigationPage navigationPage:
                {
                    if (navigationPage.Navigation.NavigationStack.Any())
                    {
                        return navigationPage.Navigation.PopToRootAsync();
                    }

                    break;
                }
                case MasterDetailPage masterDetailPage:
                {
                    if (masterDetailPage.Detail.Navigation.NavigationStack.Any())
                    {
                        return masterDetailPage.Detail.Navigation.PopToRootAsync();
                    }

                    break;
                }
                case FlyoutPage flyoutPage:
                {
                    if (flyoutPage.Detail.Navigation.NavigationStack.Any())
                    {
                        return flyoutPage.Detail.Navigation.PopToRootAsync();
                    }

                    break;
                }
            }

            _logger.LogInformation("Navigation page not found or NavigationStack is empty");
            return Task.CompletedTask;
        }

        private async Task<Page> GetPageAfterCallingNavigationAware(string viewPath, INavigationParameters parameters)
        {
            var page = await GetPageFromViewPath(viewPath);

            if (page == null)
            {
                throw new InvalidOperationException("View not found for " + viewPath);
            }

            // OnNavigatedTo is called synchronously with the parameters exactly as given, which
            // may be null.
            if (page.BindingContext is INavigatedAware navigatedAwareViewModel)
            {
                navigatedAwareViewModel.OnNavigatedTo(parameters);
            }

            return page;
        }

        private Task<Page> GetPageFromViewPath(string viewPath)
        {
            // No binding context is passed, so the view model comes from the factory registered
            // for the path, if there is one.
            return _viewRepository.Retrieve<Page>(viewPath);
        }
    }
}
