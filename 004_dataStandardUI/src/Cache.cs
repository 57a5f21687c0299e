/*
 * Provides one shared cache backed by a MemoryCache and supplies the lookup and store steps that
 * CacheBase calls with a key and an optional CachePolicy.
 */
using System;
using System.Runtime.Caching;

namespace dataStandard.UI
{
    public sealed class Cache : CacheBase
    {
        private readonly MemoryCache cache;

        private Cache()
        {
            this.cache = new MemoryCache(typeof(Cache).ToString());
        }

        public static ICache GetInstance
        {
            get { return GetCache.instance;}
        }

        private class GetCache
        {
            /// <summary>
            /// The runtime initialises this static field once, so every caller of GetInstance
            /// shares the same Cache.
            /// </summary>
            internal static readonly ICache instance = new Cache();
        }

        protected override bool TryFind<TResult>(string key, CachePolicy policy, out TResult value)
        {
            var cacheItem = this.cache.GetCacheItem(key);
            if (cacheItem != null)
            {
                // The cast throws InvalidCastException if the stored value is not a TResult.
                value = (TResult) cacheItem.Value;
                return true;
            }

            value = default(TResult);
            return false;
        }

        protected override void Add<TResult>(string key, TResult value, CachePolicy policy)
        {
            var cacheItem = new CacheItem(key, value);

            var cachePolicy = new CacheItemPolicy();
            if (policy != null)
            {
                // A sliding expiry restarts on each read; otherwise the entry expires ExpiresAfter
                // from now, e.g. five minutes after Add. With no policy, the entry gets no expiry.
                if (policy.RenewLeaseOnAccess)
                {
                    cachePolicy.SlidingExpiration = policy.ExpiresAfter;
                }
                else
                {
                    cachePolicy.AbsoluteExpiration = DateTimeOffset.UtcNow + policy.ExpiresAfter;
                }
            }

            // MemoryCache.Add leaves any existing entry under the same key unchanged.
            this.cache.Add(cacheItem, cachePolicy);
        }
    }
}
