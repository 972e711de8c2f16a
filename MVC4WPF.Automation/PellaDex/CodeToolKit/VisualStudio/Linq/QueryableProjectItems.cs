using System.Collections.Generic;
using EnvDTE;
using System;
using System.Linq;
using System.Collections;

namespace PellaDex.CodeToolKit.VisualStudio.Linq
{
    /// <summary>
    /// Static helpers that query a project's item tree at every depth, not just its top level.
    /// </summary>
    internal static class QueryableProjectItems
    {
        #region Methods (3)

        // Public Methods (3) 

        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public static IEnumerable<TElement> GetProjectItems<TElement>(this EnvDTE.ProjectItems source)
        {
            // The iterator throws ArgumentNullException on a null source, here at call time rather
            // than on enumeration.
            ProjectItemIterator sequence = new ProjectItemIterator(source);
            // OfType drops items that are not TElement, so a mismatched type gives an empty
            // sequence rather than an error.
            return sequence.OfType<TElement>();
        }

        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="predicate"/> is null.</exception>
        /// <exception cref="System.InvalidOperationException">The input sequence contains more than one element.</exception>
        public static TElement GetElementWhere<TElement>(this EnvDTE.ProjectItems source, Func<TElement, bool> predicate)
        {
            // Returns default(TElement) when nothing matches, and throws if two or more items
            // anywhere in the tree match.
            return GetProjectItems<TElement>(source).SingleOrDefault<TElement>(predicate);
        }

        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> or <paramref name="predicate"/> is null.</exception>
        public static IEnumerable<TElement> GetElementsWhere<TElement>(this EnvDTE.ProjectItems source, Func<TElement, bool> predicate)
        {
            // Filtering is deferred; the tree is walked again each time the result is enumerated.
            return GetProjectItems<TElement>(source).Where<TElement>(predicate).Select<TElement, TElement>(P => P);
        }
     #endregion Methods

    }
}
