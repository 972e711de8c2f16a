using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EnvDTE;

namespace Microsoft.Samples.LinqToCodeModel {

	/// <summary>
	/// Provides query operators for querying the code model
	/// </summary>
	internal static class QueryableCodeModel {
		/// <summary>
		/// Gets all elements of a particular type
		/// </summary>
		/// <typeparam name="TElement"></typeparam>
		/// <param name="source"></param>
		/// <returns></returns>
		public static IEnumerable<TElement> GetElements<TElement>(this CodeElements source) {
			// OfType drops elements that do not implement TElement. The query is deferred, so the
			// iterator runs only when the result is enumerated.
			var iterator = new CodeElementIterator(source);
			return iterator.OfType<TElement>();
		}

		/// <summary>
		/// Gets the single element of a particular type that matches the predicate
		/// </summary>
		public static TElement GetElementWhere<TElement>(this CodeElements source, Func<TElement, bool> predicate) {
			// Returns the default (null for interfaces) when nothing matches and throws
			// InvalidOperationException when more than one element matches.
			return GetElements<TElement>(source).SingleOrDefault<TElement>(predicate);
		}

		/// <summary>
		/// Gets all elements of a particular type that match the predicate
		/// </summary>
		public static IEnumerable<TElement> GetElementsWhere<TElement>(this CodeElements source, Func<TElement, bool> predicate) {
			// Deferred: the predicate runs again each time the result is enumerated.
			return GetElements<TElement>(source).Where(predicate).Select(element => element);
		}

		/// <summary>
		/// Gets all elements of a particular type in a file, at every depth
		/// </summary>
		public static IEnumerable<TElement> GetIEnumerable<TElement>(this FileCodeModel source) {
			return source.CodeElements.GetElements<TElement>();
		}
	}
}
