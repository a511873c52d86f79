/*
 * Turns the platform's connectivity changes into a two-state internet signal and answers
 * connectivity queries on demand. The constructor subscribes to the injected IConnectivity's
 * event, so notifications flow as soon as an instance exists.
 */
using System;
using System.Threading.Tasks;
using Component.Contracts;
using Component.Contracts.Models;
using Xamarin.Essentials;
using Xamarin.Essentials.Interfaces;

namespace Component.Core.Forms.Services
{
    /// <inheritdoc cref="IInternetConnectivityWatchdog" />
    public class InternetConnectivityWatchdog : IInternetConnectivityWatchdog
    {
        private readonly IConnectivity _connectivity;

        public InternetConnectivityWatchdog(IConnectivity connectivity)
        {
            _connectivity = connectivity;
            _connectivity.ConnectivityChanged += InternetConnectionStateChanged;
        }

        private void InternetConnectionStateChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // Only full internet access counts; ConstrainedInternet, Local, None and Unknown all
            // map to InternetConnectivityState.None.
            var internetConnectivityState = e.NetworkAccess == NetworkAccess.Internet
                                                ? InternetConnectivityState.Internet
                                                : InternetConnectivityState.None;

            // The sender received from IConnectivity is passed on unchanged, rather than this
            // instance.
            InternetConnectivityChanged?.Invoke(sender, internetConnectivityState);
        }

        /// <inheritdoc cref="IInternetConnectivityWatchdog.InternetConnectivityChanged" />
        public event EventHandler<InternetConnectivityState> InternetConnectivityChanged;

        /// <inheritdoc cref="IInternetConnectivityWatchdog.IsInternetConnected" />
        public Task<bool> IsInternetConnected()
        {
            // Applies the same rule as the event mapping, reading the current NetworkAccess at the
            // moment of the call.
            if (_connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                return Task.FromResult(true);
            }

            return Task.FromResult(false);
        }
    }
}
