/*
 * Stand-in for Rg.Plugins.Popup, which is not served here: PopupPage and a working popup stack
 * behind PopupNavigation.Instance. A push puts a page on top, a pop takes the top one off and
 * pop-all empties the stack; drawing the popups over the app is a phone's and is not rebuilt.
 */
namespace Rg.Plugins.Popup.Pages
{
    using Xamarin.Forms;

    public class PopupPage : ContentPage
    {
    }
}

namespace Rg.Plugins.Popup.Contracts
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Rg.Plugins.Popup.Pages;

    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);

        Task PopAllAsync(bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Rg.Plugins.Popup.Contracts;
    using Rg.Plugins.Popup.Pages;

    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupStackNavigation();

        private class PopupStackNavigation : IPopupNavigation
        {
            private readonly List<PopupPage> _popupStack = new List<PopupPage>();

            public IReadOnlyList<PopupPage> PopupStack => _popupStack;

            public Task PushAsync(PopupPage page, bool animate = true)
            {
                _popupStack.Add(page);
                return Task.CompletedTask;
            }

            public Task PopAsync(bool animate = true)
            {
                _popupStack.RemoveAt(_popupStack.Count - 1);
                return Task.CompletedTask;
            }

            public Task PopAllAsync(bool animate = true)
            {
                _popupStack.Clear();
                return Task.CompletedTask;
            }
        }
    }
}
