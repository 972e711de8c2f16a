using System;
using System.Collections.Generic;
using System.Linq;
using PellaDex.CodeToolKit.VisualStudio.Linq;
using EnvDTE;
using Microsoft.Samples.LinqToCodeModel;
using Microsoft.VisualStudio.Shell.Design;
using Microsoft.VisualStudio.Shell.Interop;

namespace MVC4WPF.Automation.Data
{
    /// <summary>
    /// Finds the contract interfaces of a project that derive from a framework contract.
    /// </summary>
    public static class ContractFinder
    {
        /// <summary>
        /// Compiled contracts and those only in source are merged; a compiled contract wins on a
        /// FullName clash, as PropertyBagFinder does for bags.
        /// </summary>
        public static List<ContractType> GetContracts(IVsSolution solution, DynamicTypeService loadedTypes, Type contractType, Project sourceProject)
        {
            var compiledContracts = (from T in PropertyBagFinder.GetCompiledTypes(solution, loadedTypes, sourceProject, contractType)
                                     where T.IsInterface && T != contractType
                                     select new ContractType { Name = T.Name, Namespace = T.Namespace, FullName = T.FullName, IsType = true, TypeForContract = T }).ToList();

            var codeContracts = GetCodeContracts(contractType, sourceProject);

            return compiledContracts.Union(codeContracts.Where(code => !compiledContracts.Any(compiled => compiled.FullName == code.FullName))).ToList();
        }

        private static List<ContractType> GetCodeContracts(Type contractType, Project sourceProject)
        {
            if (sourceProject == null)
            {
                return new List<ContractType>();
            }

            var csharpFiles = sourceProject.ProjectItems.GetElementsWhere<ProjectItem>(P => P.Kind == ProjectItemTypes.PhysicalFile);

            return (from item in csharpFiles
                    where item.FileCodeModel != null
                    from I in item.FileCodeModel.GetIEnumerable<CodeInterface>()
                    where DerivesFrom(I, contractType.FullName)
                    select new ContractType { Name = I.Name, Namespace = I.Namespace.Name, FullName = I.FullName, RawInterface = I }).ToList();
        }

        /// <summary>
        /// True when one of the interface's bases, at any depth, has the given full name.
        /// </summary>
        private static bool DerivesFrom(CodeInterface contract, String baseFullName)
        {
            return contract.Bases.OfType<CodeInterface>().Any(B => B.FullName == baseFullName || DerivesFrom(B, baseFullName));
        }
    }
}
