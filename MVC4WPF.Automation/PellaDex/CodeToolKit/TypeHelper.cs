using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using PellaDex.CodeToolKit;

namespace PellaDex.CodeToolKit
{

    /// <summary>
    /// Static class for returning Type Names and Descriptors.
    /// </summary>
    internal static class TypeHelper
    {
        #region CodeToolKit Consts

        /// <summary>
        /// Keyword literals spliced into generated C# text. Pieces are joined with single spaces,
        /// so each must stay a bare keyword with no padding.
        /// </summary>
        private const string CS_OUTPARMOPTION = "out";
        private const string CS_REFPARMOPTION = "ref";
        private const string CS_VOIDTYPE = "void";

        private const string CS_ACCESS_STATIC = "static";
        private const string CS_ACCESS_PUBLIC = "public";
        private const string CS_ACCESS_PRIVATE = "private";
        private const string CS_ACCESS_ASSEMBLY = "internal";
        private const string CS_ACCESS_FAMILY = "protected";

        private const string CS_MODIFIER_CANOVERRIDE = "virtual";
        private const string CS_MODIFIER_CANNOTOVERRIDE = "sealed";
        private const string CS_MODIFIER_OVERRIDE = "override";
        #endregion


        /// <summary>
        /// Gets fields signature in C#
        /// </summary>
        /// <param name="fieldData">The field data.</param>
        /// <param name="surpressSystemNamespace">if set to <c>true</c> [surpress system namespace].</param>
        /// <returns></returns>
        public static string GenerateFieldSignatureCSharp(this FieldInfo fieldData, bool surpressSystemNamespace)
        {
            // A null field yields an empty string rather than an exception, like every other entry
            // point here that checks its argument.
            if (fieldData == null)
                return string.Empty;

            // Uses the reflected name; the three-argument overload writes the same field shape
            // under another name.
            return GenerateFieldSignatureCSharp(fieldData, surpressSystemNamespace, fieldData.Name);
        }

        /// <summary>
        /// Gets field signature in C#
        /// </summary>
        /// <param name="fieldData">The field data.</param>
        /// <param name="surpressSystemNamespace">if set to <c>true</c> [surpress system namespace].</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns></returns>
        public static string GenerateFieldSignatureCSharp(this FieldInfo fieldData, bool surpressSystemNamespace, string fieldName)
        {
            if (fieldData == null)
                return string.Empty;

            // The access text comes first and may already carry "static", e.g. a static private
            // int field named count gives "static private Int32 count" with suppression on.
            string fieldAccess = GetFieldAccessCSharp(fieldData);
            string fieldType = GetTypeNameCSharp(fieldData.FieldType, surpressSystemNamespace);

            // No trailing semicolon or initializer is added; the caller completes the declaration.
            return string.Format("{0} {1} {2}", fieldAccess, fieldType, fieldName);
        }

        /// <summary>
        /// Gets return type for a method in C#
        /// </summary>
        /// <param name="methodData">The method data.</param>
        /// <param name="surpressSystemNamespace">if set to <c>true</c> [surpress system namespace].</param>
        /// <returns></returns>
        public static string GetReturnTypeCSharp(this MethodInfo methodData, bool surpressSystemNamespace)
        {
            if (methodData != null)
                return GetTypeNameCSharp(methodData.ReturnType, surpressSystemNamespace);

            return string.Empty;
        }

        /// <summary>
        /// Get method parameters in C#
        /// </summary>
        /// <param name="methodData">The method data.</param>
        /// <param name="surpressSystemNamespace">if set to <c>true</c> [surpress system namespace].</param>
        /// <returns></returns>
        public static string GetParametersCSharp(this MethodInfo methodData, bool surpressSystemNamespace)
        {
            if (methodData != null)
                return CreateMethodParameters(methodData, surpressSystemNamespace);

            return string.Empty;
        }

        /// <summary>
        /// Gets method name
        /// </summary>
        /// <param name="methodData">The method data.</param>
        /// <param name="surpressSystemNamespace">if set to <c>true</c> [surpress system namespace].</param>
        /// <returns></returns>
        public static string GetMethodName(this MethodInfo methodData, bool surpressSystemNamespace)
        {
            if (methodData != null)
                return FormatMethodName(methodData, surpressSystemNamespace, methodData.Name);

            return string.Empty;
        }

        /// <summary>
        /// Gets method signature in C#
        /// </summary>
        /// <param name="methodData">The method data.</param>
        /// <param name="surpressSystemNamespace">if set to <c>true</c> [surpress system namespace].</param>
        /// <returns></returns>
        public static string GenerateMethodSignatureCSharp(this MethodInfo methodData, bool surpressSystemNamespace)
        {
            if (methodData == null)
                return string.Empty;

            return GenerateMethodSignatureCSharp(methodData, surpressSystemNamespace, methodData.Name);
        }

        /// <summary>
        /// Gets method signature in C#
        /// </summary>
        /// <param name="methodData">The method data.</param>
        /// <param name="surpressSystemNamespace">if set to <c>true</c> [surpress system namespace].</param>
        /// <param name="methodName">Name of the method.</param>
        /// <returns></returns>
        public static string GenerateMethodSignatureCSharp(this MethodInfo methodData, bool surpressSystemNamespace, string methodName)
        {
            if (methodData == null)
                return string.Empty;

            string methodAccess = GetMethodAccessCSharp(methodData);
            string returnType = GetTypeNameCSharp(methodData.ReturnType, surpressSystemNamespace);

            // Branches are tried in this order and the first match wins, so an abstract method
            // always gets the bodiless form. Only that form ends with ";"; the others are headers
            // for a body that follows.
            if (methodData.IsAbstract)
                return string.Format("{0} abstract {1} {2}( {3} );",
                    methodAccess, returnType,
                    FormatMethodName(methodData, surpressSystemNamespace, methodName), CreateMethodParameters(methodData, surpressSystemNamespace));

            // A final method is also virtual in metadata, so this test has to precede the
            // IsVirtual one or a sealed override would come out as "virtual".
            if (methodData.IsFinal)
                return string.Format("{0} sealed override {1} {2}( {3} )",
                    methodAccess, returnType,
                    FormatMethodName(methodData, surpressSystemNamespace, methodName), CreateMethodParameters(methodData, surpressSystemNamespace));

            // A method whose base definition lies in another type overrides it.
            if (methodData.GetBaseDefinition().DeclaringType != methodData.DeclaringType)
                return string.Format("{0} override {1} {2}( {3} )",
                    methodAccess, returnType,
                    FormatMethodName(methodData, surpressSystemNamespace, methodName), CreateMethodParameters(methodData, surpressSystemNamespace));

            if (methodData.IsVirtual)
                return string.Format("{0} virtual {1} {2}( {3} )",
                    methodAccess, returnType,
                    FormatMethodName(methodData, surpressSystemNamespace, methodName), CreateMethodParameters(methodData, surpressSystemNamespace));

            return string.Format("{0} {1} {2}( {3} )",
                methodAccess, returnType,
                FormatMethodName(methodData, surpressSystemNamespace, methodName), CreateMethodParameters(methodData, surpressSystemNamespace));
        }

        /// <summary>
        /// Gets method signature in C#
        /// </summary>
        /// <param name="methodData">The method data.</param>
        /// <param name="surpressSystemNamespace">if set to <c>true</c> [surpress system namespace].</param>
        /// <param name="ignoreAbstractDefinition">if set to <c>true</c> [ignore abstract definition].</param>
        /// <returns></returns>
        public static string GenerateMethodSignatureCSharp(this MethodInfo methodData, bool surpressSystemNamespace, bool ignoreAbstractDefinition)
        {
            if (methodData == null)
                return string.Empty;


            // Passes isMethodFromInterface as false, so the override branch still applies.
            return GenerateMethodSignatureCSharp(methodData, surpressSystemNamespace, ignoreAbstractDefinition, false, methodData.Name);
        }

		/// <summary>
		/// Gets the method signature C sharp.
		/// </summary>
		/// <param name="methodData">The method data.</param>
		/// <param name="surpressSystemNamespace">if set to <c>true</c> [surpress system namespace].</param>
		/// <param name="ignoreAbstractDefinition">if set to <c>true</c> [ignore abstract definition].</param>
		/// <param name="isMethodFromInterface">if set to <c>true</c> [is method from interface].</param>
		/// <param name="methodName">Name of the method.</param>
		/// <returns></returns>
        public static string GenerateMethodSignatureCSharp(this MethodInfo methodData, bool surpressSystemNamespace,
                                                    bool ignoreAbstractDefinition, bool isMethodFromInterface,
													string methodName)
        {
            if (methodData == null)
                return string.Empty;

            string methodAccess = GetMethodAccessCSharp(methodData);
            string returnType = GetTypeNameCSharp(methodData.ReturnType, surpressSystemNamespace);

            // With ignoreAbstractDefinition set, abstract methods fall through to the later
            // branches. Interface methods are abstract and virtual in metadata, so with both flags
            // set an interface's "void Run()" becomes "public virtual void Run(  )".
            if (methodData.IsAbstract && !ignoreAbstractDefinition)
                return string.Format("{0} abstract {1} {2}( {3} );",
                    methodAccess, returnType,
                    FormatMethodName(methodData, surpressSystemNamespace, methodName), CreateMethodParameters(methodData, surpressSystemNamespace));

            if (methodData.IsFinal)
                return string.Format("{0} sealed override {1} {2}( {3} )",
                    methodAccess, returnType,
                    FormatMethodName(methodData, surpressSystemNamespace, methodName), CreateMethodParameters(methodData, surpressSystemNamespace));

            // isMethodFromInterface skips this branch so interface members are not written as
            // "override".
            if (methodData.GetBaseDefinition().DeclaringType != methodData.DeclaringType && !isMethodFromInterface)
                return string.Format("{0} override {1} {2}( {3} )",
                    methodAccess, returnType,
                    FormatMethodName(methodData, surpressSystemNamespace, methodName), CreateMethodParameters(methodData, surpressSystemNamespace));

            if (methodData.IsVirtual)
                return string.Format("{0} virtual {1} {2}( {3} )",
                    methodAccess, returnType,
                    FormatMethodName(methodData, surpressSystemNamespace, methodName), CreateMethodParameters(methodData, surpressSystemNamespace));

            return string.Format("{0} {1} {2}( {3} )",
                methodAccess, returnType,
                FormatMethodName(methodData, surpressSystemNamespace, methodName), CreateMethodParameters(methodData, surpressSystemNamespace));
        }

		/// <summary>
		/// Gets the event handler line.
		/// </summary>
		/// <param name="eventData">The event data.</param>
		/// <param name="surpressSystemNamespace">if set to <c>true</c> [surpress system namespace].</param>
		/// <param name="eventHandlerName">Name of the event handler.</param>
		/// <returns></returns>
		public static string GenerateEventHandlerMethodSignatureCSharp(this EventInfo eventData, bool surpressSystemNamespace, string eventHandlerName)
		{
			if (eventData == null)
				return string.Empty;

			// A delegate's Invoke method carries its return type and parameter list, so the
			// handler gets the event delegate's signature.
			MethodInfo eventMethodInfo = eventData.EventHandlerType.GetMethod("Invoke");

			if (eventMethodInfo == null)
				return string.Empty;

			// Invoke is public on delegate types, so handlers come out public, e.g. for
			// EventHandler with suppression: "public void OnClosed( Object sender, EventArgs e )".
			// Suppression drops the namespace but does not map to keywords.
			string methodAccess = GetMethodAccessCSharp(eventMethodInfo);
			string returnType = GetTypeNameCSharp(eventMethodInfo.ReturnType, surpressSystemNamespace);

			return string.Format("{0} {1} {2}( {3} )",
				methodAccess, returnType,
				FormatMethodName(eventMethodInfo, surpressSystemNamespace, eventHandlerName), CreateMethodParameters(eventMethodInfo, surpressSystemNamespace));
		}

		/// <summary>
		/// Gets the event raise line.
		/// </summary>
		/// <param name="eventData">The event data.</param>
		/// <param name="surpressSystemNamespace">if set to <c>true</c> [surpress system namespace].</param>
		/// <returns></returns>
		public static string GenerateRaiseEventMethodSignatureCSharp(this EventInfo eventData, bool surpressSystemNamespace)
		{
			if (eventData == null)
				return string.Empty;

			// An event named Closed gives "RaiseEventClosed".
			string methodName = ("RaiseEvent" + eventData.Name);

			return GenerateEventMethodSignatureCSharp(eventData, surpressSystemNamespace, methodName);
		}

		/// <summary>
		/// Gets the event method line.
		/// </summary>
		/// <param name="eventData">The event data.</param>
		/// <param name="surpressSystemNamespace">if set to <c>true</c> [surpress system namespace].</param>
		/// <param name="methodName">Name of the method.</param>
		/// <returns></returns>
		public static string GenerateEventMethodSignatureCSharp(this EventInfo eventData, bool surpressSystemNamespace, string methodName)
		{
			// The access level here is taken from the delegate's Invoke method; use the
			// four-argument overload to give a different one.
			string eventAccessLevel;

			MethodInfo eventMethodInfo = eventData.EventHandlerType.GetMethod("Invoke");

			eventAccessLevel = GetMethodAccessCSharp(eventMethodInfo);

			return GenerateEventMethodSignatureCSharp(eventData, surpressSystemNamespace, methodName, eventAccessLevel);
		}

		/// <summary>
		/// Gets the event method line.
		/// </summary>
		/// <param name="eventData">The event data.</param>
		/// <param name="surpressSystemNamespace">if set to <c>true</c> [surpress system namespace].</param>
		/// <param name="methodName">Name of the method.</param>
		/// <param name="accessLevel">The access level.</param>
		/// <returns></returns>
		public static string GenerateEventMethodSignatureCSharp(this EventInfo eventData, bool surpressSystemNamespace, string methodName, string accessLevel)
		{
			// accessLevel is written verbatim, so null or empty leaves a leading space in the
			// result.
			if (eventData == null)
				return string.Empty;

			MethodInfo eventMethodInfo = eventData.EventHandlerType.GetMethod("Invoke");

			if (eventMethodInfo == null)
				return string.Empty;

			string returnType = GetTypeNameCSharp(eventMethodInfo.ReturnType, surpressSystemNamespace);

			return string.Format("{0} {1} {2}( {3} )",
				accessLevel, returnType,
				FormatMethodName(eventMethodInfo, surpressSystemNamespace, methodName), CreateMethodParameters(eventMethodInfo, surpressSystemNamespace));
		}


        /// <summary>
        /// Gets event signature in C#
        /// </summary>
        /// <param name="eventData">The event data.</param>
        /// <param name="surpressSystemNamespace">if set to <c>true</c> [surpress system namespace].</param>
        /// <returns></returns>
        public static string GenerateEventSignatureCSharp(this EventInfo eventData, bool surpressSystemNamespace)
        {
            if (eventData == null)
                return string.Empty;

			return GenerateEventSignatureCSharp(eventData, surpressSystemNamespace, eventData.Name);
        }

        /// <summary>
        /// Gets event signature in C#
        /// </summary>
        /// <param name="eventData">The event data.</param>
        /// <param name="surpressSystemNamespace">if set to <c>true</c> [surpress system namespace].</param>
        /// <param name="eventName">Name of the event.</param>
        /// <returns></returns>
        public static string GenerateEventSignatureCSharp(this EventInfo eventData, bool surpressSystemNamespace, string eventName)
		{
			if (eventData == null)
				return string.Empty;

			// Access is derived from the add and remove accessors. The result has no "event"
			// keyword, e.g. "public EventHandler Closed"; the caller supplies it.
			string eventAccessLevel = GetEventAccessCSharp(eventData);
			string eventType = GetTypeNameCSharp(eventData.EventHandlerType, surpressSystemNamespace);

			return string.Format("{0} {1} {2}", eventAccessLevel, eventType, eventName);
		}

		/// <summary>
		/// Gets the delegate parameters.
		/// </summary>
		/// <param name="eventData">The event data.</param>
		/// <param name="surpressSystemNamespace">if set to <c>true</c> [surpress system namespace].</param>
		/// <returns></returns>
		public static string GetDelegateParameters(this EventInfo eventData, bool surpressSystemNamespace)
		{
			// Returns only the delegate's parameter list, e.g. "Object sender, EventArgs e" for
			// EventHandler with suppression on.
			MethodInfo eventDelegateInfo = eventData.EventHandlerType.GetMethod("Invoke");

			if (eventDelegateInfo != null)
				return CreateMethodParameters(eventDelegateInfo, surpressSystemNamespace);

			return string.Empty;
		}

        /// <summary>
        /// Gets property signature in C#
        /// </summary>
        /// <param name="propertyData">The property data.</param>
        /// <param name="surpressSystemNamespace">if set to <c>true</c> [surpress system namespace].</param>
        /// <returns></returns>
        public static string GeneratePropertySignatureCSharp(this PropertyInfo propertyData, bool surpressSystemNamespace)
        {
            if (propertyData == null)
                return string.Empty;

			return GeneratePropertySignatureCSharp(propertyData, surpressSystemNamespace, propertyData.Name);
        }

        /// <summary>
        /// Gets property signature in C#
        /// </summary>
        /// <param name="propertyData">The property data.</param>
        /// <param name="surpressSystemNamespace">if set to <c>true</c> [surpress system namespace].</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns></returns>
        public static string GeneratePropertySignatureCSharp(this PropertyInfo propertyData, bool surpressSystemNamespace, string propertyName)
		{
			if (propertyData == null)
				return string.Empty;

			string propertyAccess = GetPropertyAccessCSharp(propertyData);
			string propertyType = GetTypeNameCSharp(propertyData.PropertyType, surpressSystemNamespace);

			return string.Format("{0} {1} {2}", propertyAccess, propertyType, propertyName);
		}

        /// <summary>
        /// Gets the setter access level.
        /// </summary>
        /// <param name="propertyData">The property data.</param>
        /// <returns></returns>
        public static string GetSetAccessLevelCSharp(this PropertyInfo propertyData)
        {
            // Returns null, not empty, when there is no setter or its level equals the property's,
            // so callers write an accessor modifier only when it differs. Public getter with
            // private setter: property "public", setter "private", result "private".
            if (!propertyData.CanWrite)
                return null;

            string propertyAccessLevel = GetPropertyAccessCSharp(propertyData);
            string setAccessLevel = GetMethodAccessCSharp(propertyData.GetSetMethod(true));

            // Both sides include any "static" prefix, so that part cancels out in the comparison.
            if (string.Compare(propertyAccessLevel, setAccessLevel) == 0)
                return null;

            return setAccessLevel;
        }

		/// <summary>
		/// Gets the getter access level.
		/// </summary>
		/// <param name="propertyData">The property data.</param>
		/// <returns></returns>
		public static string GetGetAccessLevelCSharp(this PropertyInfo propertyData)
		{
			// Same rule for the getter: a private getter with a public setter returns "private".
			if (!propertyData.CanRead)
				return null;

			string propertyAccessLevel = GetPropertyAccessCSharp(propertyData);
			string getAccessLevel = GetMethodAccessCSharp(propertyData.GetGetMethod(true));

			if (string.Compare(propertyAccessLevel, getAccessLevel) == 0)
				return null;

			return getAccessLevel;
		}

        /// <summary>
        /// Gets the type name.
        /// </summary>
        /// <param name="typeData">The type data.</param>
        /// <param name="surpressSystemNamespace">if set to <c>true</c> [surpress system namespace].</param>
        /// <returns></returns>
        public static string GetTypeNameCSharp(this Type typeData, bool surpressSystemNamespace)
        {
            if (typeData == null)
                return string.Empty;

            // Suppression applies only when the type's simple Name matches one in the list; other
            // types keep their full namespace even with suppression on. Names are compared, not
            // types, so a type called String in any namespace qualifies.
            bool makeTypeNameFriendly = surpressSystemNamespace;

            if (surpressSystemNamespace)
            {
                var SystemAliasTypes = new List<Type>
					{
						typeof(bool), typeof(byte), typeof(char), typeof(decimal), typeof(double),
						typeof(float), typeof(int), typeof(long), typeof(object), typeof(sbyte),
						typeof(short), typeof(string), typeof(uint), typeof(ulong), typeof(ushort),
						typeof(System.EventHandler), typeof(System.EventHandler<>),typeof(System.EventArgs)
					};

                // A closed EventHandler<T> has Name "EventHandler`1", which matches
                // typeof(EventHandler<>).
                // A by-ref type's name ends in "&" ("String&"), which is left out of the comparison.
                if (!SystemAliasTypes.Any(x => x.Name.Equals(typeData.Name.TrimEnd('&'))))
                    makeTypeNameFriendly = false;
            }

            string typeName = string.Empty;
            string genericTypeName = string.Empty;
            string typeNameSpace = string.Empty;
            // FullName is null for generic parameters and types built on them, so the simple name
            // is used and T stays "T".
            string fullName = typeData.FullName ?? typeData.Name;

            Type[] genericArguments = typeData.GetGenericArguments();
            int genericArgCount = genericArguments.Count();

            bool isGeneric = false;
            if (genericArgCount != 0)
                isGeneric = true;

            // By-ref parameter types end in "&"; it is removed because FormatParameterCS writes
            // "ref" or "out" itself.
            if (typeData.IsByRef)
                fullName = fullName.Replace("&", "");

            // Cuts the arity marker and bracketed argument list:
            // "System.Collections.Generic.List`1[[System.Int32, ...]]" becomes
            // "System.Collections.Generic.List"; arguments are rebuilt below.
            if (isGeneric)
                fullName = fullName.Remove(fullName.IndexOf("`"));

            if (makeTypeNameFriendly)
                typeNameSpace = RemoveSystemNameSpaceCS(fullName);
            else
                typeNameSpace = fullName;

            if (isGeneric)
            {
                var generics = new StringBuilder();

                // Each argument is named recursively with the same flag. The counter drops before
                // the check, so separators fall only between items: three arguments give "A, B,
                // C". EventHandler<MyNs.MyArgs> with suppression gives
                // "EventHandler<MyNs.MyArgs>".
                foreach (Type genericType in genericArguments)
                {
                    genericArgCount--;

                    generics.Append(GetTypeNameCSharp(genericType, surpressSystemNamespace));

                    if (genericArgCount > 0)
                        generics.Append(", ");
                }

                genericTypeName = generics.ToString();

                typeName = string.Format("{0}<{1}>", typeNameSpace, genericTypeName);
            }
            else
            {
                typeName = typeNameSpace;
            }

            // Last step maps System.Void to the "void" keyword.
            return CheckTypeForCS(typeName);
        }

        /// <summary>
        /// Formats the name of the method.
        /// </summary>
        /// <param name="methodData">The method data.</param>
        /// <param name="surpressSystemNamespace">if set to <c>true</c> [surpress system namespace].</param>
        /// <param name="methodName">Name of the method.</param>
        /// <returns></returns>
		public static string FormatMethodName(MethodInfo methodData, bool surpressSystemNamespace, string methodName)
        {
            string formattedMethodName = methodName;

            if (methodData == null)
                return string.Empty;

            // Either flag makes the name generic. A definition's arguments are type parameters,
            // giving "Convert<T>"; a constructed method gives e.g. "Convert<Int32>" with
            // suppression.
            if (methodData.IsGenericMethod | methodData.IsGenericMethodDefinition)
            {
                Type[] genericArguments = methodData.GetGenericArguments();
                int genericArgCount = genericArguments.Count();

                var generics = new StringBuilder();

                foreach (Type genericType in genericArguments)
                {
                    genericArgCount--;

                    generics.Append(GetTypeNameCSharp(genericType, surpressSystemNamespace));

                    if (genericArgCount > 0)
                        generics.Append(", ");
                }

                formattedMethodName = string.Format("{0}<{1}>", methodName, generics.ToString());
            }

            return formattedMethodName;
        }

        /// <summary>
        /// Creates the method parameter list.
        /// </summary>
        /// <param name="methodData">The method data.</param>
        /// <param name="surpressSystemNamespace">if set to <c>true</c> [surpress system namespace].</param>
        /// <returns></returns>
        public static string CreateMethodParameters(MethodInfo methodData, bool surpressSystemNamespace)
        {
            var builder = new StringBuilder();

            ParameterInfo[] parmData = methodData.GetParameters();

            // An empty parameter array yields "", so a signature reads "Name(  )" with two spaces.
            if (parmData == null)
                return string.Empty;

            int parmDataCount = parmData.Count();

            foreach (var parm in parmData)
            {
                parmDataCount--;
                builder.Append(FormatParameterCS(parm, surpressSystemNamespace));
                if (parmDataCount > 0)
                    builder.Append(", ");
            }

            return builder.ToString();
        }

        /// <summary>
        /// Removes "System".
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns></returns>
        private static string RemoveSystemNameSpaceCS(string info)
        {
            // Match returns the leftmost hit. For "System.Collections.Generic.List" only the first
            // alternative matches, after the "System." prefix, giving "Collections.Generic.List";
            // "Foo.System.Bar" matches the second alternative whole at position 0 and is
            // unchanged.
            if (info != null)
                return System.Text.RegularExpressions.Regex.Match(info, @"(?<=System\.)(.*)|^(?!System\.)(.*)").Value;

            return string.Empty;
        }

        /// <summary>
        /// Formats the parameter in C#.
        /// </summary>
        /// <param name="parmData">The parm data.</param>
        /// <param name="surpressSystemNamespace">if set to <c>true</c> [surpress system namespace].</param>
        /// <returns></returns>
        public static string FormatParameterCS(ParameterInfo parmData, bool surpressSystemNamespace)
        {
            if (parmData == null)
                return string.Empty;

            bool isParameterOut = false;
            string parmOption = string.Empty;

            // IsOut is tested first because an out parameter is also by-ref; the next test takes
            // the remaining by-ref parameters as "ref".
            if (parmData.IsOut)
            {
                parmOption = CS_OUTPARMOPTION;
                isParameterOut = true;
            }

            if (!parmData.IsOut && parmData.ParameterType.IsByRef)
            {
                parmOption = CS_REFPARMOPTION;
                isParameterOut = true;
            }

            string parmType = GetTypeNameCSharp(parmData.ParameterType, surpressSystemNamespace);
            string formattedParm = string.Empty;

            // Gives e.g. "out T value", or "Int32 count" without a modifier.
            if (isParameterOut)
                formattedParm = string.Format("{0} {1} {2}", parmOption, parmType, parmData.Name);
            else
                formattedParm = string.Format("{0} {1}", parmType, parmData.Name);

            return formattedParm;
        }

        /// <summary>
        /// Checks for void return.
        /// </summary>
        /// <param name="typeInfo">The type info.</param>
        /// <returns></returns>
        public static string CheckTypeForCS(string typeInfo)
        {
            if (typeInfo == null)
                return string.Empty;

            // Only the whole name Void, with or without the System prefix, becomes the keyword.
            if (System.Text.RegularExpressions.Regex.IsMatch(typeInfo, @"^(System\.)?Void$"))
                return TypeHelper.CS_VOIDTYPE;

            return typeInfo;
        }

        /// <summary>
        /// Gets the field access in C#.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns></returns>
        public static string GetFieldAccessCSharp(FieldInfo info)
        {
            var fieldAccessLevel = new StringBuilder();

            if (info == null)
                return string.Empty;

            // "static" is written before the access keyword, e.g. "static public"; C# accepts
            // modifiers in either order.
            if (info.IsStatic)
            {
                fieldAccessLevel.Append(CS_ACCESS_STATIC);
                fieldAccessLevel.Append(" ");
            }

            // Public and private return at once; the protected and internal checks below can both
            // append.
            if (info.IsPublic)
            {
                fieldAccessLevel.Append(CS_ACCESS_PUBLIC);
                return fieldAccessLevel.ToString();
            }

            if (info.IsPrivate)
            {
                fieldAccessLevel.Append(CS_ACCESS_PRIVATE);
                return fieldAccessLevel.ToString();
            }

            if (info.IsFamily)
            {
                fieldAccessLevel.Append(CS_ACCESS_FAMILY);
            }

            if (info.IsAssembly)
            {
                fieldAccessLevel.Append(CS_ACCESS_ASSEMBLY);
            }

            // FamilyOrAssembly is written as the two keywords "protected internal".
            if (info.IsFamilyOrAssembly)
            {
                fieldAccessLevel.Append(CS_ACCESS_FAMILY);
                fieldAccessLevel.Append(" ");
                fieldAccessLevel.Append(CS_ACCESS_ASSEMBLY);
            }

            return fieldAccessLevel.ToString();
        }

        /// <summary>
        /// Gets the method access C#.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns></returns>
        public static string GetMethodAccessCSharp(this MethodInfo info)
        {
            var methodAccessLevel = new StringBuilder();

            if (info == null)
                return string.Empty;

            // Same ordering as for fields: "static" first, public and private returning at once.
            if (info.IsStatic)
            {
                methodAccessLevel.Append(CS_ACCESS_STATIC);
                methodAccessLevel.Append(" ");
            }

            if (info.IsPublic)
            {
                methodAccessLevel.Append(CS_ACCESS_PUBLIC);
                return methodAccessLevel.ToString();
            }

            if (info.IsPrivate)
            {
                methodAccessLevel.Append(CS_ACCESS_PRIVATE);
                return methodAccessLevel.ToString();
            }

            if (info.IsFamily)
            {
                methodAccessLevel.Append(CS_ACCESS_FAMILY);
            }

            if (info.IsAssembly)
            {
                methodAccessLevel.Append(CS_ACCESS_ASSEMBLY);
            }

            if (info.IsFamilyOrAssembly)
            {
                methodAccessLevel.Append(CS_ACCESS_FAMILY);
                methodAccessLevel.Append(" ");
                methodAccessLevel.Append(CS_ACCESS_ASSEMBLY);
            }

            return methodAccessLevel.ToString();
        }

        /// <summary>
        /// Gets the property access in C#.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns></returns>
        public static string GetPropertyAccessCSharp(this PropertyInfo info)
        {
            if (info == null)
                return string.Empty;

            // Non-public accessors are included; either may be null when the property lacks it, so
            // every test checks CanRead or CanWrite first.
            MethodInfo getMethodInfo = info.GetGetMethod(true);
            MethodInfo setMethodInfo = info.GetSetMethod(true);

            var propertyAccessLevel = new StringBuilder();
            bool staticFound = false;

            // The property counts as static if either accessor is, and "static" is written once.
            if (info.CanRead && getMethodInfo.IsStatic)
            {
                propertyAccessLevel.Append(CS_ACCESS_STATIC);
                propertyAccessLevel.Append(" ");
                staticFound = true;
            }

            if (info.CanWrite && !staticFound && setMethodInfo.IsStatic)
            {
                propertyAccessLevel.Append(CS_ACCESS_STATIC);
                propertyAccessLevel.Append(" ");
            }

            bool publicFound = false;

            // Levels are tried in the order public, private, protected, internal, protected
            // internal. Public or private on either accessor returns at once, e.g. public getter
            // with private setter gives "public".
            if (info.CanRead && getMethodInfo.IsPublic)
            {
                propertyAccessLevel.Append(CS_ACCESS_PUBLIC);
                publicFound = true;
            }

            if (info.CanWrite && !publicFound && setMethodInfo.IsPublic)
            {
                propertyAccessLevel.Append(CS_ACCESS_PUBLIC);
                publicFound = true;
            }

            if (publicFound)
                return propertyAccessLevel.ToString();

            bool privateFound = false;

            if (info.CanRead && getMethodInfo.IsPrivate)
            {
                propertyAccessLevel.Append(CS_ACCESS_PRIVATE);
                privateFound = true;
            }

            if (info.CanWrite && !privateFound && setMethodInfo.IsPrivate)
            {
                propertyAccessLevel.Append(CS_ACCESS_PRIVATE);
                privateFound = true;
            }

            if (privateFound)
                return propertyAccessLevel.ToString();

            bool familyFound = false;

            if (info.CanRead && getMethodInfo.IsFamily)
            {
                propertyAccessLevel.Append(CS_ACCESS_FAMILY);
                familyFound = true;
            }

            if (info.CanWrite && !familyFound && setMethodInfo.IsFamily)
            {
                propertyAccessLevel.Append(CS_ACCESS_FAMILY);
                familyFound = true;
            }

            bool assemblyFound = false;

            if (info.CanRead && getMethodInfo.IsAssembly)
            {
                propertyAccessLevel.Append(CS_ACCESS_ASSEMBLY);
                assemblyFound = true;
            }

            if (info.CanWrite && !assemblyFound && setMethodInfo.IsAssembly)
            {
                propertyAccessLevel.Append(CS_ACCESS_ASSEMBLY);
                assemblyFound = true;
            }

            bool familyOrAssemblyFound = false;

            if (info.CanRead && getMethodInfo.IsFamilyOrAssembly)
            {
                propertyAccessLevel.Append(CS_ACCESS_FAMILY);
                propertyAccessLevel.Append(" ");
                propertyAccessLevel.Append(CS_ACCESS_ASSEMBLY);
                familyOrAssemblyFound = true;
            }

            if (info.CanWrite && !familyOrAssemblyFound && setMethodInfo.IsFamilyOrAssembly)
            {
                propertyAccessLevel.Append(CS_ACCESS_FAMILY);
                propertyAccessLevel.Append(" ");
                propertyAccessLevel.Append(CS_ACCESS_ASSEMBLY);
                familyOrAssemblyFound = true;
            }

            return propertyAccessLevel.ToString();
        }

        /// <summary>
        /// Gets the event access in C#.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns></returns>
        public static string GetEventAccessCSharp(this EventInfo info)
        {
            if (info == null)
                return string.Empty;

            // Non-public accessors are included; "static" is written once if either accessor is
            // static, and levels follow the same order as properties.
            MethodInfo addMethodInfo = info.GetAddMethod(true);
            MethodInfo removeMethodInfo = info.GetRemoveMethod(true);

            var eventAccessLevel = new StringBuilder();
            bool staticFound = false;

            if (addMethodInfo.IsStatic)
            {
                eventAccessLevel.Append(CS_ACCESS_STATIC);
                eventAccessLevel.Append(" ");
                staticFound = true;
            }

            if (!staticFound && removeMethodInfo.IsStatic)
            {
                eventAccessLevel.Append(CS_ACCESS_STATIC);
                eventAccessLevel.Append(" ");
            }

            bool publicFound = false;

            if (addMethodInfo.IsPublic)
            {
                eventAccessLevel.Append(CS_ACCESS_PUBLIC);
                publicFound = true;
            }

            if (!publicFound && removeMethodInfo.IsPublic)
            {
                eventAccessLevel.Append(CS_ACCESS_PUBLIC);
                publicFound = true;
            }

            if (publicFound)
                return eventAccessLevel.ToString();

            bool privateFound = false;

            if (addMethodInfo.IsPrivate)
            {
                eventAccessLevel.Append(CS_ACCESS_PRIVATE);
                privateFound = true;
            }

            if (!privateFound && removeMethodInfo.IsPrivate)
            {
                eventAccessLevel.Append(CS_ACCESS_PRIVATE);
                privateFound = true;
            }

            if (privateFound)
                return eventAccessLevel.ToString();

            bool familyFound = false;

            if (addMethodInfo.IsFamily)
            {
                eventAccessLevel.Append(CS_ACCESS_FAMILY);
                familyFound = true;
            }

            if (!familyFound && removeMethodInfo.IsFamily)
            {
                eventAccessLevel.Append(CS_ACCESS_FAMILY);
                familyFound = true;
            }

            bool assemblyFound = false;

            if (addMethodInfo.IsAssembly)
            {
                eventAccessLevel.Append(CS_ACCESS_ASSEMBLY);
                assemblyFound = true;
            }

            if (!assemblyFound && removeMethodInfo.IsAssembly)
            {
                eventAccessLevel.Append(CS_ACCESS_ASSEMBLY);
                assemblyFound = true;
            }

            bool familyOrAssemblyFound = false;

            if (addMethodInfo.IsFamilyOrAssembly)
            {
                eventAccessLevel.Append(CS_ACCESS_FAMILY);
                eventAccessLevel.Append(" ");
                eventAccessLevel.Append(CS_ACCESS_ASSEMBLY);
                familyOrAssemblyFound = true;
            }

            if (!familyOrAssemblyFound && removeMethodInfo.IsFamilyOrAssembly)
            {
                eventAccessLevel.Append(CS_ACCESS_FAMILY);
                eventAccessLevel.Append(" ");
                eventAccessLevel.Append(CS_ACCESS_ASSEMBLY);
                assemblyFound = true;
            }

            return eventAccessLevel.ToString();
        }

    }
}
