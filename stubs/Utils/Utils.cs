// Replacement for the maker's Utils library (not available): text helpers, the progress interface.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Utils
{
    public static class text
    {
        public static bool IsNumeric(string s) => !string.IsNullOrEmpty(s) && s.All(char.IsDigit);

        /// <summary>xxx-xx-xxxx (or nine digits).</summary>
        public static bool IsSSNFormat(string s) => !string.IsNullOrEmpty(s) && Regex.IsMatch(s, @"^\d{3}-?\d{2}-?\d{4}$");

        /// <summary>Stored password: Base64 of the MD5 of the UTF-8 text.</summary>
        public static string EncodeUserPasswordBase64(string password) => Hash(Encoding.UTF8, password);

        /// <summary>Older stored password: Base64 of the MD5 of the UTF-16 (Unicode) text.</summary>
        public static string EncodeUserPasswordUnicode(string password) => Hash(Encoding.Unicode, password);

        static string Hash(Encoding encoding, string password)
        {
            using (var md5 = MD5.Create())
                return Convert.ToBase64String(md5.ComputeHash(encoding.GetBytes(password ?? "")));
        }
    }

    /// <summary>A window that shows the progress of a long write.</summary>
    public interface IProgressForm
    {
        void Range(int min, int max);
        void Progress(int value);
    }
}
