namespace Component.Contracts
{
    using System.Threading.Tasks;

    /// <summary>
    /// Asks the user for the permissions the app needs.
    /// </summary>
    public interface IAppPermissions
    {
        /// <summary>
        /// True when the permission Bluetooth use needs is granted, asking the user if needed.
        /// </summary>
        Task<bool> EnsureBluetoothPermissionAsync();
    }
}
