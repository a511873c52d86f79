/*
 * Stand-in for Xamarin.Essentials.Interfaces, which is not served here: IConnectivity, and
 * PhoneConnectivity in place of a phone's network. Setting its NetworkAccess to a new value
 * raises ConnectivityChanged with Xamarin.Essentials' own event args.
 */
namespace Xamarin.Essentials.Interfaces
{
    using System;
    using System.Linq;

    public interface IConnectivity
    {
        NetworkAccess NetworkAccess { get; }

        event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }

    public class PhoneConnectivity : IConnectivity
    {
        private NetworkAccess _networkAccess;

        public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        public NetworkAccess NetworkAccess
        {
            get => _networkAccess;
            set
            {
                if (_networkAccess == value)
                {
                    return;
                }

                _networkAccess = value;
                ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs(value, Enumerable.Empty<ConnectionProfile>()));
            }
        }
    }
}
