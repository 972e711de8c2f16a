/*
 * Extension methods that expose an EnvDTE CodeFunction's children, parameters, attributes and
 * overloads as typed sequences. Each one delegates to the GetElements, GetElementWhere or
 * GetElementsWhere helpers on the function's Children or Overloads collection.
 */
using System.Collections.Generic;
using EnvDTE;

namespace Microsoft.Samples.LinqToCodeModel.Extensions
{
    internal static class CodeFunctionExtensions
    {
        public static IEnumerable<TElement> GetIEnumerable<TElement>(this CodeFunction codeFunction)
        {
            return codeFunction.Children.GetElements<TElement>();
        }

        public static IEnumerable<CodeParameter> GetParameters(this CodeFunction codeFunction)
        {
            return codeFunction.Children.GetElements<CodeParameter>();
        }

        public static CodeParameter GetParameterByName(this CodeFunction codeFunction, string parameterName)
        {
            // The name must match exactly, including case. What comes back when no parameter
            // matches depends on GetElementWhere.
            return codeFunction.Children.GetElementWhere<CodeParameter>(parameter => parameter.Name == parameterName);
        }

        public static IEnumerable<CodeAttribute> GetAttributes(this CodeFunction codeFunction)
        {
            return codeFunction.Children.GetElements<CodeAttribute>();
        }

        public static IEnumerable<CodeAttribute> GetAttributesByTypeName(this CodeFunction codeFunction, string attributeTypeName)
        {
            // The comparison uses ordinal string equality, so the caller must pass the name in the
            // same form the code model reports it.
            return codeFunction.Children.GetElementsWhere<CodeAttribute>(attribute => attribute.Name == attributeTypeName);
        }

        public static IEnumerable<CodeFunction> GetOverloads(this CodeFunction codeFunction)
        {
            return codeFunction.Overloads.GetElements<CodeFunction>();
        }
    }
}
