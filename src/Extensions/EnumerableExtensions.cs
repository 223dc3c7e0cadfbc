using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;

namespace Norrador.Core.Analyzers.Extensions
{
    /// <summary>
    /// Provides extension methods for various IEnumerable types
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Applies Task.WhenAll to all tasks in collection
        /// </summary>
        /// <typeparam name="TResult">Tasks result type</typeparam>
        /// <param name="tasks">Collection of tasks</param>
        /// <returns>Combined Task from all source tasks</returns>
        [UsedImplicitly]
        public static Task<TResult[]> WhenAllAsync<TResult>(this IEnumerable<Task<TResult>> tasks)
            => tasks is Task<TResult>[] array
                ? Task.WhenAll(array)
                : Task.WhenAll(tasks.ToArray());

        /// <summary>
        /// Applies Task.WhenAll to all tasks in collection
        /// </summary>
        /// <param name="tasks">Collection of tasks</param>
        /// <returns>Combined Task from all source tasks</returns>
        public static Task WhenAllAsync(this IEnumerable<Task> tasks)
            => tasks is Task[] array
                ? Task.WhenAll(array)
                : Task.WhenAll(tasks.ToArray());

        /// <summary>
        /// Returns wether enumerable is null or empty
        /// </summary>
        /// <typeparam name="T">Type of enumerable arguments</typeparam>
        /// <param name="enumerable">Enumerable</param>
        /// <returns>
        /// true if enumerable is null OR doesn't any elements.
        /// Otherwise, false
        /// </returns>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> enumerable)
            => enumerable is null || !enumerable.Any();

        
        /// <summary>
        /// Returns wether enumerable is not null and not empty
        /// </summary>
        /// <typeparam name="T">Type of enumerable arguments</typeparam>
        /// <param name="enumerable">Enumerable</param>
        /// <returns>
        /// true if enumerable is not null AND contains any elements.
        /// Otherwise, false
        /// </returns>
        public static bool IsNotNullOrEmpty<T>(this IEnumerable<T> enumerable)
            => enumerable is not null && enumerable.Any();
    }
}
