/*
 * Memoizes method calls written as lambdas. A string key is built from the expression tree
 * (declaring type, method name, ICacheKey target and current argument values), and the lambda is
 * compiled and run only on a miss. Storage and handling of the optional policy are left to TryFind
 * and Add in derived classes.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace dataStandard.UI
{
    /// <summary>
    /// Caches the result of a call by a key made of the called method, its target and its argument
    /// values. Derived classes keep the values.
    /// </summary>
    public abstract class CacheBase : ICache
    {
        public TResult InvokeCached<TResult>(Expression<Func<TResult>> expression, CachePolicy policy = null)
        {
            // A body that is not a method call, such as () => obj.Prop, throws ArgumentException
            // before any lookup.
            var key = GetKey(expression.Body);
            if (TryFind(key, policy, out TResult value))
                return value;
            value = expression.Compile()();
            Add(key, value, policy);
            return value;
        }

        /// <summary>
        /// The awaited result is cached, not the task. A faulted call throws out of the await, and
        /// nothing is added.
        /// </summary>
        public async Task<TResult> InvokeCachedAsync<TResult>(Expression<Func<Task<TResult>>> expression, CachePolicy policy = null)
        {
            var key = GetKey(expression.Body);
            if (TryFind(key, policy, out TResult value))
                return value;
            value = await expression.Compile()();
            Add(key, value, policy);
            return value;
        }

        protected abstract bool TryFind<TResult>(string key, CachePolicy policy, out TResult value);

        protected abstract void Add<TResult>(string key, TResult value, CachePolicy policy);

        private static string GetKey(Expression body)
        {
            if (!(body is MethodCallExpression call))
                throw new ArgumentException("Only method calls can be cached");
            var builder = new CacheKeyBuilder()
                .By(call.Method.DeclaringType)
                .By(call.Method.Name);
            // The target enters the key only through the ICacheKey cast; a target of any other
            // type contributes null.
            if (call.Object != null)
                builder.By(Evaluate(call.Object) as ICacheKey);
            // Arguments are evaluated now, so M(x) with x equal to 2 and M(2) build the same key.
            // An argument that is itself a call runs even on a cache hit.
            foreach (var argument in call.Arguments)
                builder.By(Evaluate(argument));
            return builder.ToString();
        }

        private static object Evaluate(Expression expression)
        {
            if (expression is ConstantExpression constant)
                return constant.Value;
            return Expression.Lambda<Func<object>>(Expression.Convert(expression, typeof(object))).Compile()();
        }
    }
}
