/*
 * AES string encryption: both methods configure Rijndael with a 256-bit key, a 128-bit block, CBC
 * and PKCS7, and take the IV and key from Keys.cipher in the same way, so Decrypt can turn text
 * from Encrypt back. Encrypt turns UTF-8 bytes into Base64 ciphertext, and Decrypt reverses each
 * step.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Altelor.Core.Functions
{
    public static class SecurityFunctions
    {
        public static string Decrypt(string encryptedMessage)
        {
            var aes = new RijndaelManaged() {KeySize = 256, BlockSize = 128, Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7};

            // Keys.cipher is Base64 text that decodes to UTF-8 text of two comma-separated Base64
            // parts, the IV first and the key second.
            var vectorBytesArray = Encoding.UTF8.GetString(Convert.FromBase64String(Keys.cipher)).Split(',');
            aes.IV = Convert.FromBase64String(vectorBytesArray[0]);
            aes.Key = Convert.FromBase64String(vectorBytesArray[1]);

            var decrypto = aes.CreateDecryptor();
            var encBytes = Convert.FromBase64CharArray(encryptedMessage.ToCharArray(), 0, encryptedMessage.Length);
            // Invalid Base64 throws FormatException on the line above; ciphertext that does not
            // fit this key, for example one with wrong padding, throws CryptographicException
            // here.
            var resultBytes = decrypto.TransformFinalBlock(encBytes, 0, encBytes.Length);

            return Encoding.UTF8.GetString(resultBytes);
        }

        public static string Encrypt(string message)
        {
            var aes = new RijndaelManaged() {KeySize = 256, BlockSize = 128, Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7};

            var vectorBytesArray = Encoding.UTF8.GetString(Convert.FromBase64String(Keys.cipher)).Split(',');
            aes.IV = Convert.FromBase64String(vectorBytesArray[0]);
            aes.Key = Convert.FromBase64String(vectorBytesArray[1]);

            var encryto = aes.CreateEncryptor();
            var MesBytes = Encoding.UTF8.GetBytes(message);
            var resultBytes = encryto.TransformFinalBlock(MesBytes, 0, MesBytes.Length);

            return Convert.ToBase64String(resultBytes);
        }
    }
}
