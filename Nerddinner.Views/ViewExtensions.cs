/*
 * Adds Window extensions that pass through to the static MessageBox.Show overloads and return the
 * user's button choice, plus a string extension that returns a Base64 SHA-1 digest.
 */
using System;
using System.Windows;
using System.Security.Cryptography;
using System.Text;

namespace Nerddinner.Views
{
    /// <summary>
    /// Static extension methods to ease the development burden regarding tedious 
    /// common operations.
    /// </summary>
    public static class ViewExtensions
    {
        public static MessageBoxResult MessageBoxShow(this Window window, String messageBoxText)
        {
            return MessageBox.Show(messageBoxText);
        }

        public static MessageBoxResult MessageBoxShow(this Window window, String messageBoxText, String caption)
        {
            return MessageBox.Show(messageBoxText, caption);
        }

        public static MessageBoxResult MessageBoxShow(this Window window, String messageBoxText, String caption, MessageBoxButton button)
        {
            return MessageBox.Show(messageBoxText, caption, button);
        }

        public static MessageBoxResult MessageBoxShow(this Window window, String messageBoxText, String caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBox.Show(messageBoxText, caption, button, icon);
        }

        /// <summary>
        /// A null input makes GetBytes throw before any hashing starts.
        /// </summary>
        public static String ToSha1Hash(this String toHash)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                // UnicodeEncoding hashes the UTF-16 little-endian bytes, so the digest differs
                // from one over UTF-8 bytes of the same text; the returned array is ignored
                // because Hash holds it afterwards.
                sha1.ComputeHash(new UnicodeEncoding().GetBytes(toHash));

                // The 20-byte SHA-1 digest always encodes to 28 Base64 characters.
                return Convert.ToBase64String(sha1.Hash);
            }
        }
    }
}
