/*
 * Checks three device services on their own: display facts read from a supplied DisplayInfo,
 * internet state derived from an IConnectivity, and work run through the UI thread service.
 */
namespace Component.Core.Forms.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Component.Contracts.Models;
    using Component.Core.Forms.Services;
    using Xamarin.Essentials;
    using Xamarin.Essentials.Interfaces;
    using Xunit;

    public class DeviceServicesTests
    {
        /// <summary>
        /// Of these cases 720 x 1280 is small; raising either side, to 800 wide or 1920 tall, makes
        /// the device not small.
        /// </summary>
        [Theory]
        [InlineData(720, 1280, true)]
        [InlineData(800, 1280, false)]
        [InlineData(720, 1920, false)]
        public void DeviceInformation_ReadsTheDisplayAndTellsSmallDevices(double width, double height, bool small)
        {
            // The delegate lets the test supply any display without a phone.
            var device = new DeviceInformationService(
                () => new DisplayInfo(width, height, 2.5, DisplayOrientation.Portrait, DisplayRotation.Rotation0));

            Assert.Equal((width, height, 2.5), (device.GetDeviceWidth(), device.GetDeviceHeight(), device.GetDeviceMainDisplayDensity()));
            Assert.Equal(small, device.IsSmallDevice());
        }

        [Fact]
        public async Task Watchdog_ReportsInternetOnlyForFullAccess()
        {
            // The network is at Internet before the watchdog subscribes, so no state is recorded
            // for that first value.
            var network = new PhoneConnectivity { NetworkAccess = NetworkAccess.Internet };
            var watchdog = new InternetConnectivityWatchdog(network);
            var states = new List<InternetConnectivityState>();
            watchdog.InternetConnectivityChanged += (sender, state) => states.Add(state);

            Assert.True(await watchdog.IsInternetConnected());
            // ConstrainedInternet counts as no internet, so the first recorded state is None.
            network.NetworkAccess = NetworkAccess.ConstrainedInternet;
            Assert.False(await watchdog.IsInternetConnected());
            network.NetworkAccess = NetworkAccess.Internet;
            // Local is also reported as None; each change of NetworkAccess gives one recorded
            // state, three in all.
            network.NetworkAccess = NetworkAccess.Local;

            Assert.Equal(new[] { InternetConnectivityState.None, InternetConnectivityState.Internet, InternetConnectivityState.None }, states);
        }

        [Fact]
        public async Task UiThread_RunsTheActionAndCarriesItsException()
        {
            var uiThread = new UiThreadService();
            var ran = false;

            await uiThread.ExecuteOnUiThread(() => ran = true);

            Assert.True(ran);
            // An exception thrown by the action surfaces from the awaited task.
            await Assert.ThrowsAsync<InvalidOperationException>(() => uiThread.ExecuteOnUiThread(() => throw new InvalidOperationException()));
        }
    }
}
