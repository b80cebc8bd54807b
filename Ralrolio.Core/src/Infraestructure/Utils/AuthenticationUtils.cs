using System;
using System.Security.Cryptography;
using System.Text;

namespace Ralrolio.Core.Infraestructure.Utils
{
    /// <summary>
    /// How passwords are kept: never as typed, only as their hash.
    /// </summary>
    public static class AuthenticationUtils
    {
        /// <summary>
        /// The SHA-256 hash (Base64) of the password salted with the user name.
        /// </summary>
        public static string CalculateHash(string password, string userName)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes((password ?? string.Empty) + (userName ?? string.Empty)));
                return Convert.ToBase64String(hash);
            }
        }
    }
}
