/*
 * Walks a Visual Studio ProjectItems collection depth first, yielding each item before its
 * descendants, and exposes the result as an IEnumerable<ProjectItem> so it can be queried with
 * LINQ. Enumeration is lazy, so the DTE is read only as the sequence is consumed, and each new
 * enumeration walks the tree again.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using EnvDTE;
using System.Collections;

namespace PellaDex.CodeToolKit.VisualStudio.Linq
{
    internal sealed class ProjectItemIterator : IEnumerable<ProjectItem>
    {
        #region Fields (1)

        private readonly EnvDTE.ProjectItems _items;

        #endregion Fields

        #region Constructors (1)

        // Public Constructors (1) 

        public ProjectItemIterator(EnvDTE.ProjectItems projectItems)
        {
            // The null check runs here at construction, because the iterator method below only
            // starts running when enumeration begins.
            if (projectItems == null)
            {
                throw new ArgumentNullException("projectItems");
            }

            _items = projectItems;
        }

        #endregion Constructors

        #region Methods (4)

        // Public Methods (2) 

        public IEnumerator<ProjectItem> GetEnumerator()
        {
            return EnumerateProjectItems(_items).Select<ProjectItem, ProjectItem>(P => P).GetEnumerator();
        }

        // Private Methods (2) 

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        private IEnumerable<ProjectItem> EnumerateProjectItems(EnvDTE.ProjectItems items)
        {
            foreach (ProjectItem item in items)
            {
                yield return item;

                EnvDTE.ProjectItems children = null;
                // Some items throw NotImplementedException when asked for their children; such
                // items are treated as leaves instead of ending the whole walk.
                try
                {
                    children = item.ProjectItems;
                }
                catch (NotImplementedException)
                {
                    children = null;
                }

                if (children != null)
                {
                    foreach (var child in this.EnumerateProjectItems(children))
                    {
                        yield return child;
                    }
                }
            }
        }

        #endregion Methods

    }
}
