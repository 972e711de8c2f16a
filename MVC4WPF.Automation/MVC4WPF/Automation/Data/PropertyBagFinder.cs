using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PellaDex.CodeToolKit.VisualStudio.Linq;
using EnvDTE;
using Microsoft.Samples.LinqToCodeModel;
using Microsoft.Samples.LinqToCodeModel.Extensions;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Design;
using Microsoft.VisualStudio.Shell.Interop;

namespace MVC4WPF.Automation.Data
{
    public static class PropertyBagFinder
    {
        /// <summary>
        /// Compiled bags win on a FullName clash. For example, a compiled "App.UserBag" and a
        /// source "App.UserBag" give one entry, taken from the compiled scan.
        /// </summary>
        public static List<PropertyBagDefinition> GetPropertyBags(IVsSolution solution, DynamicTypeService loadedTypes, Project sourceProject)
        {
            //Gather the compiled bags
            var compiledBags = GetCompiledPropertyBags(solution, loadedTypes, sourceProject);

            //Gather the source defined bags
            var codeBags = GetCodePropertyBags(sourceProject);

            //Merge the two lists, preferring the compiled bags over the source defined ones
            List<PropertyBagDefinition> returnBags = compiledBags.Union(codeBags.Where(code => !(from compiled in compiledBags select compiled.FullName).Contains(code.FullName))).ToList();

            return returnBags;
        }

        private static List<PropertyBagDefinition> GetCompiledPropertyBags(IVsSolution solution, DynamicTypeService loadedTypes, Project sourceProject)
        {
            //Get the list of all property bag implementations
            List<Type> classes = GetCompiledTypes(solution, loadedTypes, sourceProject, typeof(PropertyBagBase));

            // Drops the base class by its short name only, so any other class named
            // PropertyBagBase is excluded too.
            var bags = from d in classes
                       where d.Name != "PropertyBagBase"
                       select new PropertyBagDefinition
                       {
                           Name = d.Name,
                           Namespace = d.Namespace,
                           FullName = d.FullName
                       };

            return bags.ToList();
        }

        /// <summary>
        /// The compiled types of the project that derive from baseType; none when the solution
        /// can't resolve the project.
        /// </summary>
        internal static List<Type> GetCompiledTypes(IVsSolution solution, DynamicTypeService loadedTypes, Project sourceProject, Type baseType)
        {
            IVsHierarchy projectHierarchy = null;

            try
            {
                // If this call throws, no compiled types are returned. A null hierarchy also gives
                // an empty list.
                solution.GetProjectOfUniqueName(sourceProject.UniqueName, out projectHierarchy);
            }
            catch (Exception)
            {
                return new List<Type>();
            }

            if (projectHierarchy != null)
            {
                //Get the Type Discovery Service from the project that is currently being worked on
                var typeDiscoveryService = loadedTypes.GetTypeDiscoveryService(projectHierarchy);

                return typeDiscoveryService.GetTypes(baseType, true).Cast<Type>().ToList();
            }

            return new List<Type>();
        }

        private static List<PropertyBagDefinition> GetCodePropertyBags(Project sourceProject)
        {
            if (sourceProject == null)
            {
                return new List<PropertyBagDefinition>();
            }

            var items = sourceProject.ProjectItems;

            //Filter the project items to only get physical files
            var csharpFiles = items.GetElementsWhere<ProjectItem>(P => P.Kind == ProjectItemTypes.PhysicalFile);

            var bags = new List<PropertyBagDefinition>();

            foreach (ProjectItem item in csharpFiles)
            {
                // Items with no code model are skipped.
                if (item.FileCodeModel != null)
                {
                    // Only classes whose direct bases include one named PropertyBagBase are
                    // matched. A class that inherits through an intermediate bag is missed here,
                    // though the compiled scan can still find it.
                    var classes = from I in item.FileCodeModel.GetIEnumerable<CodeClass>()
                                  where (from BC in I.Bases.GetElements<CodeClass>() where BC.Name == "PropertyBagBase" select BC).Count() > 0
                                  select new PropertyBagDefinition
                                  {
                                      // FullName is built as namespace plus name, e.g. "App.Bags"
                                      // and "UserBag" give "App.Bags.UserBag". This matches
                                      // Type.FullName for non-nested classes, which the merge
                                      // relies on.
                                      Name = I.Name,
                                      Namespace = I.Namespace.Name,
                                      FullName = String.Format("{0}.{1}", I.Namespace.Name, I.Name)
                                  };

                    bags.AddRange(classes);
                }


            }

            return bags;
        }
    }
}
