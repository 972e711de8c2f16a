/*
 * Reads the TemplatePath value under the local machine registry key Software\MVC4WPF\V followed by
 * the trimmed version, so " 2 " looks in V2. It returns null when the key is missing, the value is
 * absent or not a string, or any exception occurs, including one from a null version.
 */
using System;
using Microsoft.Win32;

namespace MVC4WPF.Automation
{
    public static class TemplateManager
    {
        public static String GetTemplateFilePath(String version)
        {
            string returnValue = null;

            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(String.Format(@"Software\MVC4WPF\V{0}", version.Trim())))
                {
                    if (key != null)
                    {
                        returnValue = key.GetValue("TemplatePath", null) as String;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }

            return returnValue;
        }
    }
}
