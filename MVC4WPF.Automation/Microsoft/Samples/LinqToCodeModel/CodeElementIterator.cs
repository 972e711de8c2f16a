/*
 * Walks an EnvDTE CodeElements tree depth-first and lazily, yielding each element before its
 * descendants; the constructor only stores the root collection, and every enumeration starts a
 * fresh recursive walk from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EnvDTE;

namespace Microsoft.Samples.LinqToCodeModel {

	/// <summary>
	/// Depth-first, pre-order enumeration of a CodeElements tree: each element comes before its
	/// children.
	/// </summary>
	internal sealed class CodeElementIterator : IEnumerable<CodeElement> {
		private readonly CodeElements _elements;

		public CodeElementIterator(CodeElements codeElements) {
			if (codeElements == null) {
				throw new ArgumentNullException("codeElements");
			}

			_elements = codeElements;
		}

		public IEnumerator<CodeElement> GetEnumerator() {
			// The identity Select leaves elements unchanged; each GetEnumerator call begins a new
			// walk.
			return EnumerateCodeElements(_elements).Select<CodeElement, CodeElement>(E => E).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		private IEnumerable<CodeElement> EnumerateCodeElements(CodeElements elements) {
			foreach (CodeElement element in elements) {
				yield return element;

				CodeElements children = null;
				try {
					// Some code element kinds throw NotImplementedException from Children.
					children = element.Children;
				}
				catch (NotImplementedException) {
					children = null;
				}

				// An element whose Children threw or came back null is still yielded, but nothing
				// beneath it is visited.
				if (children != null) {
					foreach (var child in EnumerateCodeElements(children)) {
						yield return child;
					}
				}
			}
		}
	}
}
