namespace MoreLinq
{
    using System;
    using System.Collections.Generic;

    internal static class MoreEnumerable
    {
        /// <summary>
        /// Returns the maximal element of the given sequence, based on
        /// the given projection.
        /// </summary>
        /// <remarks>
        /// The generic type parameter <c>TKey</c> is inferred from the return type
        /// of the selector function supplied as the second argument to the method.
        /// If the sequence is empty then an exception is
        /// thrown. If more than one element has the maximal projected value 
        /// then the first one encountered will be returned. This operator uses
        /// immediate execution.
        /// </remarks>
        /// <typeparam name="TSource">Type of the source sequence</typeparam>
        /// <typeparam name="TKey">Type of the projected element</typeparam>
        /// <param name="source">Source sequence</param>
        /// <param name="selector">Selector to use to pick the maximum element</param>
        /// <returns>The maximal element, according to the projection.</returns>
        public static TSource MaxBy<TSource, TKey>(
            this IEnumerable<TSource> source,
            Func<TSource, TKey> selector)
        {
            // Uses the default comparer for the key type.
            return MaxBy(source, selector, Comparer<TKey>.Default);
        }

        /// <summary>
        /// Returns the maximal element of the given sequence, based on
        /// the given projection and the specified comparer for projected values.
        /// </summary>
        /// <remarks>
        /// The generic type parameter <c>TKey</c> is inferred from the return type
        /// of the selector function supplied as the second argument to the method.
        /// If the sequence is empty then an exception is
        /// thrown. If more than one element has the maximal projected value 
        /// then the first one encountered will be returned. This operator uses
        /// immediate execution.
        /// </remarks>
        /// <typeparam name="TSource">Type of the source sequence</typeparam>
        /// <typeparam name="TKey">Type of the projected element</typeparam>
        /// <param name="source">Source sequence</param>
        /// <param name="selector">Selector to use to pick the maximum element</param>
        /// <param name="comparer">Comparer to use to compare projected values</param>
        /// <returns>The maximal element, according to the projection.</returns>
        public static TSource MaxBy<TSource, TKey>(
            this IEnumerable<TSource> source,
            Func<TSource, TKey> selector, IComparer<TKey> comparer)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            if (comparer == null)
                throw new ArgumentNullException("comparer");

            // The first element is taken as the starting maximum, and each later one replaces it
            // only on a strictly greater key, so ties keep the earliest element. The selector runs
            // once per element.
            using (IEnumerator<TSource> sourceIterator = source.GetEnumerator())
            {
                // An empty sequence has no maximum, so it throws rather than returning default.
                if (!sourceIterator.MoveNext())
                {
                    throw new InvalidOperationException("Sequence contains no elements");
                }
                TSource max = sourceIterator.Current;
                TKey maxKey = selector(max);
                while (sourceIterator.MoveNext())
                {
                    TSource candidate = sourceIterator.Current;
                    TKey candidateProjected = selector(candidate);
                    // Strict greater-than keeps the first of equal keys. Using greater-or-equal
                    // would return the last one instead.
                    if (comparer.Compare(candidateProjected, maxKey) > 0)
                    {
                        max = candidate;
                        maxKey = candidateProjected;
                    }
                }
                return max;
            }
        }

        /// <summary>
        /// Returns the minimal element of the given sequence, based on
        /// the given projection.
        /// </summary>
        /// <remarks>
        /// The generic type parameter <c>TKey</c> is inferred from the return type
        /// of the selector function supplied as the second argument to the method.
        /// If the sequence is empty then an exception is
        /// thrown. If more than one element has the minimal projected value 
        /// then the first one encountered will be returned. This operator uses
        /// immediate execution.
        /// </remarks>
        /// <typeparam name="TSource">Type of the source sequence</typeparam>
        /// <typeparam name="TKey">Type of the projected element</typeparam>
        /// <param name="source">Source sequence</param>
        /// <param name="selector">Selector to use to pick the minimum element</param>
        /// <returns>The minimal element, according to the projection.</returns>
        public static TSource MinBy<TSource, TKey>(
            this IEnumerable<TSource> source,
            Func<TSource, TKey> selector)
        {
            // Uses the default comparer for the key type.
            return MinBy(source, selector, Comparer<TKey>.Default);
        }

        /// <summary>
        /// Returns the minimal element of the given sequence, based on
        /// the given projection and the specified comparer for projected values. 
        /// </summary>
        /// <remarks>
        /// The generic type parameter <c>TKey</c> is inferred from the return type
        /// of the selector function supplied as the second argument to the method.
        /// If the sequence is empty then an exception is
        /// thrown. If more than one element has the minimal projected value 
        /// then the first one encountered will be returned. This operator uses
        /// immediate execution.
        /// </remarks>
        /// <typeparam name="TSource">Type of the source sequence</typeparam>
        /// <typeparam name="TKey">Type of the projected element</typeparam>
        /// <param name="source">Source sequence</param>
        /// <param name="selector">Selector to use to pick the minimum element</param>
        /// <param name="comparer">Comparer to use to compare projected values</param>
        /// <returns>The minimal element, according to the projection.</returns>
        public static TSource MinBy<TSource, TKey>(
            this IEnumerable<TSource> source,
            Func<TSource, TKey> selector, IComparer<TKey> comparer)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            if (comparer == null)
                throw new ArgumentNullException("comparer");

            // Mirrors MaxBy: it starts from the first element and moves on only for a strictly
            // smaller key, so of equal keys the earliest wins.
            using (IEnumerator<TSource> sourceIterator = source.GetEnumerator())
            {
                // An empty sequence throws instead of returning default.
                if (!sourceIterator.MoveNext())
                {
                    throw new InvalidOperationException("Sequence contains no elements");
                }
                TSource min = sourceIterator.Current;
                TKey minKey = selector(min);
                while (sourceIterator.MoveNext())
                {
                    TSource candidate = sourceIterator.Current;
                    TKey candidateProjected = selector(candidate);
                    // Strict less-than keeps the first of several equal minimal keys.
                    if (comparer.Compare(candidateProjected, minKey) < 0)
                    {
                        min = candidate;
                        minKey = candidateProjected;
                    }
                }
                return min;
            }
        }
    }
}
