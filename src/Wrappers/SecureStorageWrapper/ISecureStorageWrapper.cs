/*
 * Declares async reads and writes, plus synchronous removal of one or all string values by key.
 */
namespace Component.Core.Forms.Wrappers.SecureStorageWrapper
{
    using System.Threading.Tasks;
    
    public interface ISecureStorageWrapper
    {
        Task<string> GetAsync(string key);
        Task SetAsync(string key, string value);
        bool Remove(string key);
        void RemoveAll();
    }
}
