/*
 * Stand-in for Plugin.Permissions, which is not served here, and for the phone's permission
 * prompt behind it: a status is kept per permission, Unknown until requested, and a request is
 * answered with UserAnswer, the answer the user is to give (Granted unless told otherwise).
 */
namespace Plugin.Permissions.Abstractions
{
    using System.Threading.Tasks;

    public enum PermissionStatus
    {
        Denied,
        Disabled,
        Granted,
        Restricted,
        Unknown
    }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync<T>();

        Task<PermissionStatus> RequestPermissionAsync<T>();
    }
}

namespace Plugin.Permissions
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Plugin.Permissions.Abstractions;

    public class LocationPermission
    {
    }

    public static class CrossPermissions
    {
        public static IPermissions Current { get; } = new PermissionPrompt();
    }

    public class PermissionPrompt : IPermissions
    {
        private readonly Dictionary<Type, PermissionStatus> _statuses = new Dictionary<Type, PermissionStatus>();

        public PermissionStatus UserAnswer { get; set; } = PermissionStatus.Granted;

        public Task<PermissionStatus> CheckPermissionStatusAsync<T>()
        {
            return Task.FromResult(_statuses.TryGetValue(typeof(T), out var status) ? status : PermissionStatus.Unknown);
        }

        public Task<PermissionStatus> RequestPermissionAsync<T>()
        {
            _statuses[typeof(T)] = UserAnswer;
            return Task.FromResult(UserAnswer);
        }
    }
}
