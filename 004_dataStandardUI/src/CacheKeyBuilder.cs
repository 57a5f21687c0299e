namespace dataStandard.UI
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// A helper class for the ICacheKey interface.  Gives a neat way of generating cache keys.
    /// Example: CacheKey key = new CacheKeyBuilder().By(x).By(y).By(z);
    /// </summary>
    public sealed class CacheKeyBuilder
    {
        private readonly StringBuilder builder = new StringBuilder();
        /// <summary>
        /// A GUID made once per process stands for null, so null cannot collide with a real string.
        /// Keys holding null therefore differ between runs.
        /// </summary>
        private static readonly string NullString = Guid.NewGuid().ToString();

        /// <summary>
        /// Builds a key item to contribute to a cache key
        /// </summary>
        /// <param name="value">simple value or enumeration of simple values</param>
        /// <returns>the current key builder</returns>
        public CacheKeyBuilder By(object value)
        {
            // Every item is wrapped in braces, nested enumeration items included, so "a","b" and
            // "ab" give different keys.
            builder.Append('{');

            if (value == null)
            {
                builder.Append(NullString);
            }
            else if (value is DateTime dateTime)
            {
                // Ticks keep full precision and need no formatting. DateTimeKind is not part of
                // the key.
                builder.Append(dateTime.Ticks);
            }
            else if (value is IConvertible convertible)
            {
                // Strings are IConvertible and land here before the IEnumerable branch, so they
                // are never split into chars. Invariant culture keeps keys the same under any
                // thread culture.
                builder.Append(convertible.ToString(CultureInfo.InvariantCulture));
            }
            else if (value is Type type)
            {
                builder.Append(type.GUID).Append(type.AssemblyQualifiedName);
            }
            else if (value is IEnumerable enumerable)
            {
                foreach (object item in enumerable)
                {
                    By(item);
                }
            }
            else if (value is ICacheKey cacheKey)
            {
                cacheKey.BuildCacheKey(this);
            }
            else
            {
                throw new ArgumentException(value.GetType() + " cannot be a cache key");
            }

            builder.Append('}');

            return this;
        }

        public override string ToString()
        {
            return builder.ToString();
        }
    }
}
