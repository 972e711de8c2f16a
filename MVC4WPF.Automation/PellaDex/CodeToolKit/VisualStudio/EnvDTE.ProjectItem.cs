/*
 * Extension methods that read a named property of a project item, matching the name without regard
 * to case, and return its value either as a string or as a type the caller chooses.
 */
using System;
using System.Linq;
using EnvDTE;

namespace PellaDex.CodeToolKit.VisualStudio
{
    internal static class ProjectItemHelper
    {
        public static String GetPropertyValue(this ProjectItem item, String propertyKey)
        {
            var raw = from Property p in item.Properties
                      where string.Equals(p.Name, propertyKey, StringComparison.InvariantCultureIgnoreCase)
                      select (object)p.Value;
            // SingleOrDefault throws if two properties share the name. A missing property or a
            // non-string value gives an empty string.
            String returnValue = raw.SingleOrDefault() as String;
            if (returnValue != null)
            {
                return returnValue;
            }
            else
            {
                return String.Empty;
            }

        }

        public static T GetPropertyValue<T>(this ProjectItem item, String propertyKey)
        {
            var raw = from Property p in item.Properties
                      where string.Equals(p.Name, propertyKey, StringComparison.InvariantCultureIgnoreCase)
                      select (object)p.Value;
            try
            {
                // Any failure here is caught and returns default(T), whether it comes from a
                // duplicate name, a value of the wrong type, or a null value cast to a value type.
                return (T)raw.SingleOrDefault();
            }
            catch(Exception)
            {
                return default(T);
            }

        }
    }
}
