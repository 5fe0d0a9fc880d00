/*
 * Sorts an IQueryable by a property named at run time: each method builds the lambda x =>
 * x.Property and calls the matching Queryable method through reflection. For example,
 * OrderBy("EventTime", false) acts like OrderByDescending(x => x.EventTime), and ThenBy then adds
 * a further key to that ordered query.
 */
using System.Linq;
using System.Linq.Expressions;

namespace Server.Helmets.StateProcessing.Repository.Extensions
{
    public static class LinqExtension
    {
        public static IOrderedQueryable<TSource> OrderBy<TSource>(this IQueryable<TSource> query,
            string propertyName, bool asc = true)
        {
            var methodName = asc ? "OrderBy" : "OrderByDescending";
            
            var type = typeof(TSource);
            // An unknown name leaves property null here, and the call then fails before any sort
            // is applied.
            var property = type.GetProperty(propertyName);
            var parameter = Expression.Parameter(type, "x");
            var propertyAccess = Expression.Property(parameter, propertyName);
            var orderByExpression = Expression.Lambda(propertyAccess, parameter);
            // The filter on two parameters picks the overload without an IComparer, and Single
            // throws unless exactly one method matches.
            var method = typeof(Queryable).GetMethods()
                .Where(m => m.Name == methodName && m.IsGenericMethodDefinition)
                .Where(m => m.GetParameters().ToList().Count == 2)
                .Single()
                .MakeGenericMethod(type, property.PropertyType);
            
            // The Queryable methods are static, hence the null target; the query and the lambda
            // fill the two parameters.
            return (IOrderedQueryable<TSource>) method.Invoke(null, new object[] { query, orderByExpression });
        }

        /// <summary>
        /// Takes an IOrderedQueryable, so it must follow OrderBy or another ordering call.
        /// </summary>
        public static IOrderedQueryable<TSource> ThenBy<TSource>(this IOrderedQueryable<TSource> query,
            string propertyName, bool asc = true)
        {
            var methodName = asc ? "ThenBy" : "ThenByDescending";

            var type = typeof(TSource);
            var property = type.GetProperty(propertyName);
            var parameter = Expression.Parameter(type, "x");
            var propertyAccess = Expression.Property(parameter, propertyName);
            var orderByExpression = Expression.Lambda(propertyAccess, parameter);
            var method = typeof(Queryable).GetMethods()
                .Where(m => m.Name == methodName && m.IsGenericMethodDefinition)
                .Where(m => m.GetParameters().ToList().Count == 2)
                .Single()
                .MakeGenericMethod(type, property.PropertyType);

            return (IOrderedQueryable<TSource>) method.Invoke(null, new object[] { query, orderByExpression });
        }
    }
}
