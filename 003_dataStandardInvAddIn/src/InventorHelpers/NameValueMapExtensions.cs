/*
 * Reads typed values out of Inventor NameValueMap objects without throwing. GetItem calls
 * TryGetItem, which turns any failure of the indexer or the cast into default(T) plus the
 * exception, and GetItem then logs the index at info level.
 */
using System;
using System.Reflection;
using log4net;

namespace dataStandard.InvAddIn.InventorHelpers
{
    public static class NameValueMapExtensions
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static void Dump(this Inventor.NameValueMap map)
        {
            if (!log.IsDebugEnabled)
                return;
        }

        /// <summary>
        /// A stored value equal to default(T) cannot be told apart from a missing or wrongly typed
        /// entry. Both failures also produce the same log message.
        /// </summary>
        public static T GetItem<T>(this Inventor.NameValueMap map, object index)
        {
            Exception exception;
            var ret = map.TryGetItem<T>(index, out exception);
            if (exception != null)
                log.InfoFormat("Couldn't find {0} in the context.", index);
            return ret;
        }

        private static T TryGetItem<T>(this Inventor.NameValueMap map, object index, out Exception exception)
        {
            try
            {
                exception = null;
                // The indexer returns object, so the cast compiles for any T. A type mismatch throws,
                // which is caught below.
                return (T) map[index];
            }
            catch (Exception e)
            {
                exception = e;
                return default(T);
            }
        }
    }
}
