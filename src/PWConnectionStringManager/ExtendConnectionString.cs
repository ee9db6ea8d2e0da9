using System;
using System.Text;

namespace PWConnectionStringManager
{
    public static class ExtendConnectionString
    {
        /// <summary>
        /// Mangles the hex digits of a session's Guid in a fixed way: reversed and upper-cased.
        /// </summary>
        public static string MangleSessionID(string sessionID)
        {
            char[] digits = sessionID.ToUpperInvariant().ToCharArray();
            Array.Reverse(digits);
            return new string(digits);
        }

        /// <summary>
        /// Each UTF-8 byte of the text XORed with the session ID's characters in turn, as Base64.
        /// </summary>
        public static string Encode(string text, string sessionID)
        {
            return Convert.ToBase64String(XorWithSession(Encoding.UTF8.GetBytes(text), sessionID));
        }

        public static string Decode(string encoded, string sessionID)
        {
            return Encoding.UTF8.GetString(XorWithSession(Convert.FromBase64String(encoded), sessionID));
        }

        private static byte[] XorWithSession(byte[] bytes, string sessionID)
        {
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] ^= (byte)sessionID[i % sessionID.Length];
            }
            return bytes;
        }
    }
}
