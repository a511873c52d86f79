/*
 * Checks that the Bluetooth permission is requested once and that the stored answer then decides
 * the result.
 */
namespace Component.Core.Forms.Tests
{
    using System.Threading.Tasks;
    using Component.Core.Forms.Services;
    using Plugin.Permissions;
    using Plugin.Permissions.Abstractions;
    using Xunit;

    public class AppPermissionsTests
    {
        [Fact]
        public async Task EnsureBluetoothPermission_AsksOnceAndFollowsTheAnswer()
        {
            var prompt = new PermissionPrompt();
            var permissions = new AppPermissions(prompt);

            // The prompt starts at Unknown, so this call asks and gets the default answer,
            // Granted.
            Assert.True(await permissions.EnsureBluetoothPermissionAsync());

            prompt.UserAnswer = PermissionStatus.Denied;
            // Still true: the granted status is already stored, so the new Denied answer is never
            // asked for.
            Assert.True(await permissions.EnsureBluetoothPermissionAsync());
            // A fresh prompt that denies gives false.
            Assert.False(await new AppPermissions(new PermissionPrompt { UserAnswer = PermissionStatus.Denied }).EnsureBluetoothPermissionAsync());
        }
    }
}
