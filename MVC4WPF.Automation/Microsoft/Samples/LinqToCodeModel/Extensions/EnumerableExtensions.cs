/*
 * Adds a ForEach extension that runs an action on each item of a sequence, in enumeration order.
 */
using System;
using System.Collections.Generic;

namespace Microsoft.Samples.LinqToCodeModel.Extensions {
	/// <summary>
	/// Extends IEnumerable(T)
	/// </summary>
	internal static class EnumerableExtensions {
		public static void ForEach<TItem>(this IEnumerable<TItem> source, Action<TItem> action) {
			// Runs at once rather than deferred; a null source throws here.
			foreach (TItem current in source) {
				action(current);
			}
		}
	}
}
