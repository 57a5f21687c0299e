/*
 * Declares a caching contract: callers pass a lambda expression, either synchronous or returning a
 * Task, plus an optional policy that defaults to null.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace dataStandard.UI
{
    public interface ICache
    {
        TResult InvokeCached<TResult>(Expression<Func<TResult>> expression, CachePolicy policy = null);
        Task<TResult> InvokeCachedAsync<TResult>(Expression<Func<Task<TResult>>> expression, CachePolicy policy = null);
    }
}
