/*
 * Reports the main display's density, height and width, and classifies the device as small using
 * fixed thresholds. Every query calls the injected delegate again, so the values follow the
 * display's current state, and tests can supply their own DisplayInfo.
 */
namespace Component.Core.Forms.Services
{
    using System;
    using Component.Contracts;
    using Xamarin.Essentials;

    /// <inheritdoc cref="IDeviceInformationService" />
    public class DeviceInformationService : IDeviceInformationService
    {
        private const int SmallWidthResolution = 768;
        private const int SmallHeightResolution = 1280;

        private readonly Func<DisplayInfo> _getDisplayInfoFunc;

        public DeviceInformationService() : this(() => DeviceDisplay.MainDisplayInfo)
        {
        }

        public DeviceInformationService(Func<DisplayInfo> getDisplayInfoFunc)
        {
            _getDisplayInfoFunc = getDisplayInfoFunc;
        }

        /// <inheritdoc cref="IDeviceInformationService.GetDeviceMainDisplayDensity" />
        public double GetDeviceMainDisplayDensity()
        {
            return _getDisplayInfoFunc().Density;
        }

        /// <inheritdoc cref="IDeviceInformationService.GetDeviceHeight" />
        public double GetDeviceHeight()
        {
            return _getDisplayInfoFunc().Height;
        }

        /// <inheritdoc cref="IDeviceInformationService.GetDeviceWidth" />
        public double GetDeviceWidth()
        {
            return _getDisplayInfoFunc().Width;
        }

        /// <inheritdoc cref="IDeviceInformationService.IsSmallDevice" />
        public bool IsSmallDevice()
        {
            var height = GetDeviceHeight();
            var width = GetDeviceWidth();

            // Both sides must fit: 720 by 1280 is small, while 768 by 1300 is not because of its
            // height, and a landscape 1280 by 720 is not because its width exceeds 768.
            return width <= SmallWidthResolution && height <= SmallHeightResolution;
        }
    }
}
