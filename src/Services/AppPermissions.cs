/*
 * Makes sure the location permission is granted, checking the current status first and prompting
 * only when it is not already granted; the public constructor uses the plugin's shared instance,
 * while the internal one accepts a substitute.
 */
namespace Component.Core.Forms.Services
{
    using System.Threading.Tasks;
    using Component.Contracts;
    using Plugin.Permissions;
    using Plugin.Permissions.Abstractions;

    /// <inheritdoc cref="IAppPermissions" />
    public class AppPermissions : IAppPermissions
    {
        private readonly IPermissions _permissions;

        public AppPermissions() : this(CrossPermissions.Current)
        {
        }

        internal AppPermissions(IPermissions permissions)
        {
            _permissions = permissions;
        }

        /// <inheritdoc cref="IAppPermissions.EnsureBluetoothPermissionAsync" />
        public async Task<bool> EnsureBluetoothPermissionAsync()
        {
            // The permission checked and requested is LocationPermission; any status other than
            // Granted leads to a request, and the method returns true only if the final status is
            // Granted.
            var permissionStatus = await _permissions.CheckPermissionStatusAsync<LocationPermission>();
            if (permissionStatus != PermissionStatus.Granted)
            {
                permissionStatus = await _permissions.RequestPermissionAsync<LocationPermission>();
            }

            return permissionStatus == PermissionStatus.Granted;
        }
    }
}
