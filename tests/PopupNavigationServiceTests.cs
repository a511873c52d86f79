/*
 * Tests PopupNavigationService against the static popup stack, which outlives each test instance
 * and so is emptied in the constructor. PopupPage, Label and ContentPage are transient, while
 * ContentView is a singleton so the same instance comes back on every resolution.
 */
namespace Component.Core.Forms.Tests
{
    using System;
    using System.Threading.Tasks;
    using Component.Core.Forms.Repositories;
    using Component.Core.Forms.Services;
    using Microsoft.Extensions.DependencyInjection;
    using Rg.Plugins.Popup.Pages;
    using Rg.Plugins.Popup.Services;
    using Xamarin.Forms;
    using Xunit;

    public class PopupNavigationServiceTests
    {
        private readonly PopupNavigationService _popups;

        public PopupNavigationServiceTests()
        {
            // Popups left by another test would otherwise be counted here.
            PopupNavigation.Instance.PopAllAsync();
            var repository = new ViewRepository(new ServiceCollection()
                .AddTransient<PopupPage>()
                .AddTransient<Label>()
                .AddSingleton<ContentView>()
                .AddTransient<ContentPage>()
                .BuildServiceProvider());
            repository.Register<PopupPage>("popup");
            repository.Register<Label>("label");
            repository.Register<ContentView>("shared");
            repository.Register<ContentPage>("page");
            _popups = new PopupNavigationService(repository);
        }

        [Fact]
        public async Task ShowRemoveAndRemoveAll()
        {
            await _popups.ShowPopupAsync("popup");
            await _popups.ShowPopupAsync("label", "model");

            // The Label is not a popup page, so it is shown inside a wrapper page whose Content
            // holds the view with its binding context.
            var wrapper = PopupNavigation.Instance.PopupStack[1];
            Assert.IsType<Label>(wrapper.Content);
            Assert.Equal("model", wrapper.Content.BindingContext);

            // Removing takes only the top wrapper off, leaving the PopupPage shown first.
            await _popups.RemovePopupAsync();
            Assert.IsType<PopupPage>(Assert.Single(PopupNavigation.Instance.PopupStack));

            await _popups.ShowPopupAsync("label");
            await _popups.RemoveAllPopupAsync();
            Assert.Empty(PopupNavigation.Instance.PopupStack);

            // Removing from an empty stack is expected not to throw.
            await _popups.RemovePopupAsync();
            await _popups.RemoveAllPopupAsync();
        }

        [Fact]
        public async Task ViewAlreadyShown_IsNotPushedAgain()
        {
            await _popups.ShowPopupAsync("shared");
            // The singleton ContentView comes back as the same instance, and showing it again adds
            // no second popup.
            await _popups.ShowPopupAsync("shared");

            Assert.Single(PopupNavigation.Instance.PopupStack);
        }

        [Fact]
        public async Task NonViewRegistration_Throws()
        {
            // A ContentPage registration is refused with InvalidOperationException rather than
            // shown.
            await Assert.ThrowsAsync<InvalidOperationException>(() => _popups.ShowPopupAsync("page"));
        }
    }
}
