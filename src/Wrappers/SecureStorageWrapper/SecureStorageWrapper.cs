/*
 * Forwards each call unchanged to the static Xamarin.Essentials SecureStorage API, so that callers
 * such as the secure configuration service depend on an interface that tests can replace.
 */
namespace Component.Core.Forms.Wrappers.SecureStorageWrapper
{
    using System.Threading.Tasks;
    using Component.Contracts;
    using Xamarin.Essentials;

    /// <inheritdoc cref="ISecureStorageWrapper"/>
    public class SecureStorageWrapper : ISecureStorageWrapper
    {
        /// <inheritdoc cref="ISecureStorageWrapper.GetAsync" />
        public Task<string> GetAsync(string key)
		{
			// Yields null when the key has no stored value, which the secure configuration service
			// treats as missing.
			return SecureStorage.GetAsync(key);
		}

		/// <inheritdoc cref="ISecureStorageWrapper.SetAsync" />
		public Task SetAsync(string key, string value)
		{
			return SecureStorage.SetAsync(key, value);
		}

		/// <inheritdoc cref="ISecureStorageWrapper.Remove" />
		public bool Remove(string key)
		{
			return SecureStorage.Remove(key);
		}

		/// <inheritdoc cref="ISecureStorageWrapper.RemoveAll" />
		public void RemoveAll()
        {
			SecureStorage.RemoveAll();
        }
    }
}
