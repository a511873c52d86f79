/*
 * Shows views registered in the view repository as popups on the Rg.Plugins.Popup navigation
 * stack, and removes them again. A resolved PopupPage is pushed as it is, any other View is
 * wrapped in a new PopupPage, and other element types are rejected. Pushes pass through one
 * semaphore and are skipped when the page or its content is already on the popup stack.
 */
namespace Component.Core.Forms.Services
{
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Component.Contracts;
    using Rg.Plugins.Popup.Contracts;
    using Rg.Plugins.Popup.Pages;
    using Rg.Plugins.Popup.Services;
    using Xamarin.Forms;

    /// <inheritdoc cref="IPopupNavigationService" />
    public sealed class PopupNavigationService : IPopupNavigationService
    {
        /// <summary>
        /// Being static, the semaphore serializes pushes from every instance, so the check against
        /// the stack and the push that follows cannot interleave with another push.
        /// </summary>
        private static readonly SemaphoreSlim Semaphore = new SemaphoreSlim(1, 1);

        private readonly IPopupNavigation _popupNavigationService;
        private readonly IViewRepository _viewRepository;

        public PopupNavigationService(IViewRepository viewRepository)
        {
            // Uses the plugin's shared instance, so every instance of this service works on the
            // same popup stack.
            _popupNavigationService = PopupNavigation.Instance;
            _viewRepository = viewRepository;
        }

        /// <inheritdoc cref="IPopupNavigationService.ShowPopupAsync" />
        public async Task ShowPopupAsync(string viewPath, object viewModel = null, bool animate = true)
        {
            // A view model, when given, becomes the binding context in place of the one from the
            // registered factory.
            var view = await GetViewFromViewPath(viewPath, viewModel);

            switch (view)
            {
                case PopupPage popupPage:
                {
                    await PushPopupPageAsync(popupPage, animate);
                    break;
                }

                case View contentView:
                {
                    // Each call builds a new wrapper page, so the duplicate check relies on
                    // Content: if the provider returns the same View instance again, showing it a
                    // second time while the first is open is skipped.
                    var content = new PopupPage { Content = contentView };
                    await PushPopupPageAsync(content, animate);
                    break;
                }
                default:
                    var message = $"The view type register with the given view path {viewPath} is not a valid popup content type";
                    // Reached for visual elements that are neither a PopupPage nor a View, such as
                    // an ordinary Page.
                    throw new System.InvalidOperationException(message);
            }
        }

        private async Task PushPopupPageAsync(PopupPage popupPage, bool animate)
        {
            try
            {
                await Semaphore.WaitAsync();

                // Prevent pushing a popup page that exist in the PopupStack to prevent 
                // weird behavior like deadlocks, view not hidding and more
                // For more info check https://forums.xamarin.com/discussion/comment/479399
                if (IsPageOnNavigationStack(popupPage))
                {
                    return;
                }

                await _popupNavigationService.PushAsync(popupPage, animate);
            }
            finally
            {
                Semaphore.Release();
            }
        }

        private bool IsPageOnNavigationStack(ContentPage popupPage)
        {
            // A page counts as present when the same page, or any page holding the same Content
            // object, is already on the stack.
            return _popupNavigationService.PopupStack.Any(x => x == popupPage)
                   || _popupNavigationService.PopupStack.Any(x => x.Content == popupPage.Content);
        }

        /// <inheritdoc cref="IPopupNavigationService.RemovePopupAsync" />
        public Task RemovePopupAsync(bool animate = true)
        {
            // With an empty stack the call completes at once instead of calling PopAsync;
            // RemoveAllPopupAsync below applies the same guard.
            return _popupNavigationService.PopupStack.Any() ? _popupNavigationService.PopAsync(animate) : Task.CompletedTask;
        }

        /// <inheritdoc cref="IPopupNavigationService.RemoveAllPopupAsync" />
        public Task RemoveAllPopupAsync(bool animate = true)
        {
            return _popupNavigationService.PopupStack.Any() ? _popupNavigationService.PopAllAsync(animate) : Task.CompletedTask;
        }

        private Task<VisualElement> GetViewFromViewPath(string viewPath, object bindingContext)
        {
            return _viewRepository.Retrieve<VisualElement>(viewPath, bindingContext);
        }
    }
}
