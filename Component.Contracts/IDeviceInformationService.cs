namespace Component.Contracts
{
    /// <summary>
    /// Facts about the device's main display.
    /// </summary>
    public interface IDeviceInformationService
    {
        double GetDeviceMainDisplayDensity();

        double GetDeviceHeight();

        double GetDeviceWidth();

        bool IsSmallDevice();
    }
}
