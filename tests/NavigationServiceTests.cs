/*
 * Drives NavigationService over a ViewRepository built on a small container and checks the page
 * stacks left under Application.Current.MainPage. Each test gets a new Application, so no main
 * page carries over from another test. It covers a plain host, a FlyoutPage host whose Detail does
 * the navigating, and a root set without navigation, where navigation calls change nothing.
 */
namespace Component.Core.Forms.Tests
{
    using System.Linq;
    using System.Threading.Tasks;
    using Component.Contracts;
    using Component.Contracts.Models;
    using Component.Core.Forms.Repositories;
    using Component.Core.Forms.Services;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Logging.Abstractions;
    using Xamarin.Forms;
    using Xunit;

    public class NavigationServiceTests
    {
        private readonly NavigationService _navigation;

        public NavigationServiceTests()
        {
            // A fresh Application for each test instance drops any MainPage an earlier test set.
            Application.Current = new Application();
            var repository = new ViewRepository(new ServiceCollection()
                .AddTransient<ContentPage>()
                .AddTransient<Page>()
                .AddTransient<AwareViewModelFactory>()
                .BuildServiceProvider());
            repository.Register<ContentPage>("home");
            // "detail" is registered with a factory, so its binding context is an AwareViewModel
            // that records the parameters it was given.
            repository.Register<Page, AwareViewModelFactory>("detail");
            _navigation = new NavigationService(repository, NullLogger<NavigationService>.Instance);
        }

        [Fact]
        public async Task SetRootNavigateGoBackAndPopToRoot()
        {
            var parameters = new NavigationParameters { ["id"] = 7 };

            await _navigation.SetRootView("home");
            await _navigation.NavigateAsync("detail", parameters);
            var stack = Application.Current.MainPage.Navigation.NavigationStack;

            Assert.IsType<ContentPage>(stack[0]);
            // The view model gets the very parameters object the caller passed, compared by
            // reference.
            Assert.Same(parameters, ((AwareViewModel)stack[1].BindingContext).Parameters);

            await _navigation.GoBackAsync();
            Assert.Single(Application.Current.MainPage.Navigation.NavigationStack);

            await _navigation.NavigateAsync("detail");
            await _navigation.NavigateAsync("detail");
            // Two detail pages pushed over the root are both removed, leaving the root alone.
            await _navigation.PopToRootAsync();
            Assert.Single(Application.Current.MainPage.Navigation.NavigationStack);
        }

        [Fact]
        public async Task FlyoutHost_KeepsItsMenuAndNavigatesInDetail()
        {
            var flyout = new FlyoutPage { Flyout = new ContentPage { Title = "Menu" }, Detail = new ContentPage() };
            // The flyout is the main page before SetRootView, and the test expects it to stay so,
            // with navigation going on in its Detail.
            Application.Current.MainPage = flyout;

            await _navigation.SetRootView("home");
            await _navigation.NavigateAsync("detail");

            Assert.Same(flyout, Application.Current.MainPage);
            // Root plus detail make two pages on the Detail's stack.
            Assert.Equal(2, flyout.Detail.Navigation.NavigationStack.Count);

            await _navigation.GoBackAsync();
            Assert.Single(flyout.Detail.Navigation.NavigationStack);
        }

        [Fact]
        public async Task UnsupportedHost_LeavesMainPageAsItIs()
        {
            // With withNavigation false the root is set as the ContentPage itself.
            await _navigation.SetRootView("home", withNavigation: false);
            var root = Application.Current.MainPage;
            var parameters = new NavigationParameters();

            // Navigating, going back and popping to root are each expected to return without error
            // and leave MainPage and its empty stack as they were.
            await _navigation.NavigateAsync("detail", parameters);
            await _navigation.GoBackAsync();
            await _navigation.PopToRootAsync();

            Assert.IsType<ContentPage>(root);
            Assert.Same(root, Application.Current.MainPage);
            Assert.Empty(root.Navigation.NavigationStack);
        }

        /// <summary>
        /// Keeps the parameters handed to OnNavigatedTo so the test can compare them by reference.
        /// </summary>
        private class AwareViewModel : INavigatedAware
        {
            public INavigationParameters Parameters { get; private set; }

            public void OnNavigatedTo(INavigationParameters parameters) => Parameters = parameters;
        }

        private class AwareViewModelFactory : IViewModelFactory
        {
            public Task<object> CreateViewModel(string viewPath) => Task.FromResult<object>(new AwareViewModel());
        }
    }
}
