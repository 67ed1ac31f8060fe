using System;
using System.Security.Cryptography;
using System.Text;

namespace FendaNia
{
    public class EncryptionManager
    {
        // Fixed, so the same text and password always give the same result.
        static readonly byte[] Salt = Encoding.UTF8.GetBytes("FendaNia.EncryptionManager");

        /// <summary>
        /// Encrypts p_text with AES under a key and IV derived from p_password, and returns the
        /// result as Base64. Deterministic: the Sync pane sends it as part of the account GUID.
        /// </summary>
        public static string EncryptString(string p_text, string p_password)
        {
            using (Rfc2898DeriveBytes derived = new Rfc2898DeriveBytes(p_password, Salt, 1000))
            using (Aes aes = Aes.Create())
            {
                aes.Key = derived.GetBytes(32);
                aes.IV = derived.GetBytes(16);
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] plain = Encoding.UTF8.GetBytes(p_text);
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
                }
            }
        }
    }
}
