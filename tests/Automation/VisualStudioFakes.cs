/*
 * Builds Moq fakes of the EnvDTE code model and of the services that automation code reaches
 * through a project. Pass the solution and type service into Project, whose DTE's OLE service
 * provider hands them out. The project's unique name is fixed, so Solution needs that same name
 * for its lookup setup to match.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Linq;
using System.Runtime.InteropServices;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Design;
using Microsoft.VisualStudio.Shell.Interop;
using Moq;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Tests.Automation
{
    /// <summary>
    /// Visual Studio's automation objects as fakes: a project with one source file of code
    /// classes and interfaces, the solution that resolves it by unique name, and the dynamic type
    /// service that lists its compiled types; the project's DTE offers both services.
    /// </summary>
    static class VisualStudioFakes
    {
        /// <summary>
        /// Moq's Returns needs a delegate whose ref and out parameters match QueryService, and a
        /// lambda with ref or out parameters can't be typed as a Func.
        /// </summary>
        delegate int QueryService(ref Guid service, ref Guid iid, out IntPtr pointer);

        public static CodeElements Elements(params object[] elements)
        {
            var mock = new Mock<CodeElements>();
            // Both enumerators are set up, so foreach works through either interface. Each call
            // gets a fresh enumerator, so a second enumeration starts again at the first element.
            mock.Setup(e => e.GetEnumerator()).Returns(() => elements.GetEnumerator());
            mock.As<IEnumerable>().Setup(e => e.GetEnumerator()).Returns(() => elements.GetEnumerator());
            return mock.Object;
        }

        public static CodeClass Class(string ns, string name, params object[] bases)
        {
            var mock = new Mock<CodeClass>();
            // Lets the fake also be cast to CodeElement.
            mock.As<CodeElement>();
            mock.Setup(c => c.Name).Returns(name);
            // Moq mocks the intermediate Namespace object recursively, so only its Name needs a
            // value.
            mock.Setup(c => c.Namespace.Name).Returns(ns);
            mock.Setup(c => c.Bases).Returns(Elements(bases));
            return mock.Object;
        }

        public static CodeInterface Interface(string ns, string name, params object[] bases)
        {
            var mock = new Mock<CodeInterface>();
            mock.As<CodeElement>();
            mock.Setup(c => c.Name).Returns(name);
            mock.Setup(c => c.FullName).Returns(ns + "." + name);
            mock.Setup(c => c.Namespace.Name).Returns(ns);
            mock.Setup(c => c.Bases).Returns(Elements(bases));
            return mock.Object;
        }

        public static IVsSolution Solution(string resolvableProject)
        {
            var hierarchy = new Mock<IVsHierarchy>().Object;
            var solution = new Mock<IVsSolution>();
            // Only this exact name is set up; it returns 0 and passes out the shared hierarchy
            // mock.
            solution.Setup(s => s.GetProjectOfUniqueName(resolvableProject, out hierarchy)).Returns(0);
            return solution.Object;
        }

        public static DynamicTypeService TypeService(params Type[] compiledTypes)
        {
            var discovery = new Mock<ITypeDiscoveryService>();
            // Only calls with true as the second argument match, and they keep the types
            // assignable to the requested base. With string and int compiled, a query for string
            // yields just string; a query for object yields both.
            discovery.Setup(d => d.GetTypes(It.IsAny<Type>(), true)).Returns((Type baseType, bool excludeGlobal) => compiledTypes.Where(baseType.IsAssignableFrom).ToList());
            var service = new Mock<DynamicTypeService>();
            service.Setup(s => s.GetTypeDiscoveryService(It.IsAny<IVsHierarchy>(), It.IsAny<uint>())).Returns(discovery.Object);
            return service.Object;
        }

        public static Project Project(IVsSolution solution, DynamicTypeService types, params object[] codeElements)
        {
            var item = new Mock<ProjectItem>();
            item.Setup(i => i.Kind).Returns("{6BB5F8EE-4483-11D3-8BCF-00C04F8EC28C}");
            item.Setup(i => i.FileCodeModel.CodeElements).Returns(Elements(codeElements));
            var items = new Mock<ProjectItems>();
            items.Setup(i => i.GetEnumerator()).Returns(() => new[] { item.Object }.GetEnumerator());

            var dte = new Mock<DTE>();
            // Only fills the out slot the setup expression requires; the delegate below sets the
            // real value.
            IntPtr ignored;
            dte.As<IOleServiceProvider>().Setup(p => p.QueryService(ref It.Ref<Guid>.IsAny, ref It.Ref<Guid>.IsAny, out ignored))
               .Returns(new QueryService((ref Guid service, ref Guid iid, out IntPtr pointer) =>
               {
                   // Any service other than SVsSolution's gets the type service. The interface id
                   // is ignored and the result is always 0.
                   pointer = Marshal.GetIUnknownForObject(service == typeof(SVsSolution).GUID ? (object)solution : types);
                   return 0;
               }));

            var project = new Mock<Project>();
            project.Setup(p => p.UniqueName).Returns("App.csproj");
            project.Setup(p => p.ProjectItems).Returns(items.Object);
            project.Setup(p => p.DTE).Returns(dte.Object);
            return project.Object;
        }
    }
}
