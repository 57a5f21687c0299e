/*
 * Lets a type write its own parts into a key through a CacheKeyBuilder.
 */
namespace dataStandard.UI
{
    public interface ICacheKey
    {
        void BuildCacheKey(CacheKeyBuilder builder);
    }
}
