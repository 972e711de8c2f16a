/*
 * BuildContract dispatches on ContractType.IsType. A compiled type is read by reflection over the
 * type and its inherited interfaces. A source-only interface is read through the EnvDTE code
 * model, using WithBases. Both paths drop the interfaces named in ImplementedContracts by full
 * name, then flatten the remaining interfaces' properties, events and methods into one
 * ContractInformation. The reflection path formats names with extension methods from the imported
 * toolkit. The code model path builds its own strings with GenericArgument, EventArgsTypeName and
 * ParameterText.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EnvDTE;
using EnvDTE80;
using PellaDex.CodeToolKit;

namespace MVC4WPF.Automation.Data
{
    /// <summary>
    /// Builds the members a contract's implementation has to write, from a compiled contract
    /// through reflection or from a contract only in source through the code model.
    /// </summary>
    public static class ContractBuilder
    {
        /// <summary>
        /// Contracts whose members the framework's base classes already implement.
        /// </summary>
        private static readonly String[] ImplementedContracts =
        {
            "MVC4WPF.IModel", "MVC4WPF.IWPFView", "MVC4WPF.IWPFViewWindow", "MVC4WPF.IWPFViewPage", "MVC4WPF.IWPFViewUserControl",
            "MVC4WPF.IWPFController", "MVC4WPF.IWPFControllerWindow", "MVC4WPF.IWPFControllerPage", "MVC4WPF.IWPFControllerUserControl",
            "System.IDisposable", "System.ComponentModel.INotifyPropertyChanged", "System.ComponentModel.INotifyPropertyChanging"
        };

        public static ContractInformation BuildContract(ContractType contract)
        {
            return contract.IsType ? BuildContract(contract.TypeForContract) : BuildContract(contract.RawInterface);
        }

        private static ContractInformation BuildContract(Type contract)
        {
            // The contract comes first, then every interface GetInterfaces reports, which includes
            // inherited ones at any depth. Members of an excluded interface are skipped, e.g. the
            // PropertyChanged event of INotifyPropertyChanged.
            var interfaces = new[] { contract }.Concat(contract.GetInterfaces()).Where(I => !ImplementedContracts.Contains(I.FullName)).ToList();

            // GetMethods also returns property accessors and event add and remove methods; the
            // IsSpecialName filter keeps them out of Methods. Arguments joins the names of the
            // delegate's Invoke parameters, e.g. EventHandler gives "sender, e".
            return new ContractInformation
            {
                FullName = contract.FullName,
                Properties = interfaces.SelectMany(I => I.GetProperties()).Select(P => new ContractProperty
                {
                    Name = P.Name,
                    TypeName = P.PropertyType.GetTypeNameCSharp(true),
                    Signature = P.GeneratePropertySignatureCSharp(true)
                }).ToList(),
                Events = interfaces.SelectMany(I => I.GetEvents()).Select(E => new ContractEvent
                {
                    Name = E.Name,
                    TypeName = E.EventHandlerType.GetTypeNameCSharp(true),
                    RaiseSignature = E.GenerateEventMethodSignatureCSharp(true, "RaiseEvent" + E.Name, "protected"),
                    Parameters = E.GetDelegateParameters(true),
                    Arguments = String.Join(", ", E.EventHandlerType.GetMethod("Invoke").GetParameters().Select(P => P.Name))
                }).ToList(),
                Methods = interfaces.SelectMany(I => I.GetMethods()).Where(M => !M.IsSpecialName).Select(M => new ContractMethod
                {
                    Name = M.Name,
                    Signature = M.GenerateMethodSignatureCSharp(true, true, true, M.Name)
                }).ToList()
            };
        }

        private static ContractInformation BuildContract(CodeInterface contract)
        {
            // The same exclusion by full name as the reflection path, applied to the deduplicated
            // interface list.
            var interfaces = WithBases(contract).Where(I => !ImplementedContracts.Contains(I.FullName)).ToList();

            // A generic declaring interface overrides each property's own type. Every property
            // declared on IViewPropertyBag<Ns.Bag> gets "Ns.Bag", traced through GenericArgument.
            return new ContractInformation
            {
                FullName = contract.FullName,
                Properties = (from I in interfaces
                              from P in I.Members.OfType<CodeProperty>()
                              let typeName = I.FullName.Contains("<") ? GenericArgument(I.FullName) : P.Type.AsFullName
                              select new ContractProperty { Name = P.Name, TypeName = typeName, Signature = String.Format("public {0} {1}", typeName, P.Name) }).ToList(),
                Events = (from I in interfaces
                          from E in I.Members.OfType<CodeEvent>()
                          let parameters = String.Format("Object sender, {0} e", EventArgsTypeName(E.Type.AsFullName))
                          select new ContractEvent
                          {
                              // Every event is assumed to have the (sender, e) shape. Example:
                              // "System.ComponentModel.PropertyChangedEventHandler" has no '<', so
                              // dropping the 7 characters of "Handler" and adding "Args" gives
                              // "Object sender, System.ComponentModel.PropertyChangedEventArgs e",
                              // and Arguments is always "sender, e".
                              Name = E.Name,
                              TypeName = E.Type.AsFullName,
                              RaiseSignature = String.Format("protected void RaiseEvent{0}( {1} )", E.Name, parameters),
                              Parameters = parameters,
                              Arguments = "sender, e"
                          }).ToList(),
                Methods = (from I in interfaces
                           from M in I.Members.OfType<CodeFunction>()
                           select new ContractMethod
                           {
                               // The return type goes through TypeHelper.CheckTypeForCS, and the
                               // parameters come from ParameterText joined by ", ". Example:
                               // "public virtual System.Void Run( System.Int32 count )" before
                               // that return type check.
                               Name = M.Name,
                               Signature = String.Format("public virtual {0} {1}( {2} )", TypeHelper.CheckTypeForCS(M.Type.AsFullName), M.Name,
                                                         String.Join(", ", M.Parameters.OfType<CodeParameter>().Select(ParameterText)))
                           }).ToList()
            };
        }

        /// <summary>
        /// The interface and all of its bases, each once.
        /// </summary>
        private static IEnumerable<CodeInterface> WithBases(CodeInterface contract)
        {
            // Recursion pulls in the bases of each base. GroupBy keeps the first interface with
            // each full name, so an interface reached along two paths appears once, and the
            // contract itself stays first.
            return new[] { contract }.Concat(contract.Bases.OfType<CodeInterface>().SelectMany(WithBases)).GroupBy(I => I.FullName).Select(G => G.First());
        }

        /// <summary>
        /// "MVC4WPF.IViewPropertyBag&lt;Ns.Bag&gt;" gives "Ns.Bag": the type the framework's generic
        /// contracts give their one property.
        /// </summary>
        private static String GenericArgument(String fullName)
        {
            // The text runs from after the first '<' to before the last '>'. For "A<B<C>>", start
            // is 2 and the last '>' is at 6, so the length is 4 and the result is "B<C>". For
            // "A<B,C>" the result is "B,C".
            int start = fullName.IndexOf('<') + 1;
            return fullName.Substring(start, fullName.LastIndexOf('>') - start);
        }

        /// <summary>
        /// The event arguments of a standard event delegate: "System.EventHandler&lt;Ns.Args&gt;" gives
        /// "Ns.Args", "Ns.CancelEventHandler" gives "Ns.CancelEventArgs".
        /// </summary>
        private static String EventArgsTypeName(String delegateName)
        {
            // A name without '<' must end in "Handler", since exactly that many characters are cut
            // off before "Args" is appended.
            return delegateName.Contains("<") ? GenericArgument(delegateName) : delegateName.Substring(0, delegateName.Length - "Handler".Length) + "Args";
        }

        private static String ParameterText(CodeParameter parameter)
        {
            // Only CodeParameter2 exposes ParameterKind; a plain CodeParameter is treated as
            // having no kind.
            var kind = parameter is CodeParameter2 ? ((CodeParameter2)parameter).ParameterKind : vsCMParameterKind.vsCMParameterKindNone;
            // Out is tested before ref, so a kind carrying both flags is written as "out ".
            String option = kind.HasFlag(vsCMParameterKind.vsCMParameterKindOut) ? "out " : kind.HasFlag(vsCMParameterKind.vsCMParameterKindRef) ? "ref " : String.Empty;
            // Example: a ref parameter of type System.Int32 named count gives "ref System.Int32
            // count".
            return String.Format("{0}{1} {2}", option, parameter.Type.AsFullName, parameter.Name);
        }
    }
}
