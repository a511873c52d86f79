namespace Component.Contracts
{
    using System;
    using System.Threading.Tasks;
    using Component.Contracts.Models;

    /// <summary>
    /// Tells whether the device has internet access, and when that changes.
    /// </summary>
    public interface IInternetConnectivityWatchdog
    {
        event EventHandler<InternetConnectivityState> InternetConnectivityChanged;

        Task<bool> IsInternetConnected();
    }
}
