using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;

namespace pelriTia.MobileApp.Helpers
{
    /// <summary>
    /// The app's store on the phone: plain objects in the user cache, credentials in the secure
    /// one (Akavache).
    /// </summary>
    public static class ICCacheManager
    {
        public static async Task SaveObject<T>(string key, T value)
        {
            await BlobCache.UserAccount.InsertObject(key, value);
        }

        public static async Task SaveSecureObject(string key, string value)
        {
            await BlobCache.Secure.InsertObject(key, value);
        }

        /// <summary>Empties the user cache; stored credentials stay.</summary>
        public static async Task ClearCache()
        {
            await BlobCache.UserAccount.InvalidateAll();
        }

        /// <summary>Returns default(T) when nothing is stored under the key.</summary>
        public static async Task<T> GetObject<T>(string key)
        {
            try
            {
                return await BlobCache.UserAccount.GetObject<T>(key);
            }
            catch (KeyNotFoundException)
            {
                return default(T);
            }
        }

        /// <summary>Returns null when nothing is stored under the key.</summary>
        public static async Task<string> GetSecureObject(string key)
        {
            try
            {
                return await BlobCache.Secure.GetObject<string>(key);
            }
            catch (KeyNotFoundException)
            {
                return null;
            }
        }
    }
}
