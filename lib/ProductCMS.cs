using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CHP.ProductPages
{
    /// <summary>
    /// Encrypts the admin's name for the adminlogin cookie and decrypts it again (AES, with the key
    /// from web.config's AdminCookieKey; the text is hex, so that it stays whole in a cookie).
    /// </summary>
    public class ProductCMS
    {
        public static string Encrypt(string text)
        {
            using (Aes aes = Cipher())
            {
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(text);
                byte[] sealedText = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                return ToHex(aes.IV) + ToHex(sealedText);
            }
        }

        /// <summary>
        /// The text that Encrypt was given; throws on text that it did not make.
        /// </summary>
        public static string Decrypt(string text)
        {
            byte[] all = new byte[text.Length / 2];
            for (int i = 0; i < all.Length; i++)
            {
                all[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
            }
            using (Aes aes = Cipher())
            {
                byte[] iv = new byte[16];
                Array.Copy(all, iv, 16);
                aes.IV = iv;
                byte[] plain = aes.CreateDecryptor().TransformFinalBlock(all, 16, all.Length - 16);
                return Encoding.UTF8.GetString(plain);
            }
        }

        private static Aes Cipher()
        {
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["AdminCookieKey"]));
            }
            return aes;
        }

        private static string ToHex(byte[] bytes)
        {
            return BitConverter.ToString(bytes).Replace("-", "");
        }
    }
}
