/*
 * Holds an immutable lifetime and a flag telling Cache whether that lifetime slides on each access
 * or counts from when the entry is stored.
 */
using System;

namespace dataStandard.UI
{
    public sealed class CachePolicy
    {
        private readonly TimeSpan expiresAfter;
        private readonly bool renewLeaseOnAccess;

        public CachePolicy(TimeSpan expiresAfter, bool renewLeaseOnAccess = false)
        {
            this.expiresAfter = expiresAfter;
            this.renewLeaseOnAccess = renewLeaseOnAccess;
        }

        public TimeSpan ExpiresAfter
        {
            get { return this.expiresAfter; }
        }

        public bool RenewLeaseOnAccess
        {
            get { return this.renewLeaseOnAccess; }
        }
    }
}
