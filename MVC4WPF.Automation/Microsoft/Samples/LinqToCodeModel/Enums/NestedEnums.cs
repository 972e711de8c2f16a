/*
 * Three small enums classifying classes, member functions and function modifiers as named options.
 */
namespace Microsoft.Samples.LinqToCodeModel.Enums
{
    internal enum ClassModifier { Abstract, Concrete }

    internal enum FunctionKind { Constructor, Destructor, Function, Sub, PropertySet, PropertyGet }

    internal enum FunctionModifier { Abstract, Virtual }
}
