using System;
using System.Security.Cryptography;
using System.Text;

namespace belmedor.api.Belmedor.Helpers
{
    public class CryptographyHelper
    {
        /// <summary>The SHA-256 hash of the text with the salt appended, in Base64.</summary>
        public string GenerateHash(string text, string salt)
        {
            using (var sha256 = SHA256.Create())
            {
                byte[] hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(text + salt));
                return Convert.ToBase64String(hash);
            }
        }
    }
}
