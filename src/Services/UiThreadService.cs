/*
 * Runs the given action on the Xamarin.Forms main thread, returning a task that completes once the
 * action has run there.
 */
namespace Component.Core.Forms.Services
{
    using System;
    using System.Threading.Tasks;
    using Xamarin.Forms;
    using IUiThreadService = Component.Contracts.IUiThreadService;

    /// <inheritdoc cref="IUiThreadService" />
    public class UiThreadService : IUiThreadService
    {
        public Task ExecuteOnUiThread(Action action)
        {
            return Device.InvokeOnMainThreadAsync(action);
        }
    }
}
