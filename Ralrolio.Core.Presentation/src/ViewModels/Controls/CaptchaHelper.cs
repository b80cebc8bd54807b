using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Ralrolio.Core.Presentation.ViewModels.Controls
{
    internal class CaptchaHelper
    {
        internal static Random Random = new Random();
        private static readonly RandomNumberGenerator Rng = RandomNumberGenerator.Create();

        private static int NextInt(int minValue, int maxValue)
        {
            uint range = (uint)(maxValue - minValue);
            if (range <= 1) return minValue;
            uint limit = uint.MaxValue - (uint.MaxValue % range);
            byte[] buffer = new byte[4];
            uint value;
            do
            {
                Rng.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            } while (value >= limit);
            return (int)(minValue + value % range);
        }

        internal static char GetChar(CharSets charSet)
        {
            int type = 0;

            switch (charSet)
            {
                case CharSets.NumberAndLetters:
                    type = NextInt(0, 3);
                    break;
                case CharSets.NumberAndAllLowerCaseLetters:
                    type = NextInt(0, 2);
                    break;
                case CharSets.AllLowerCaseLetters:
                    type = 1;
                    break;
                case CharSets.Letters:
                    type = NextInt(1, 2);
                    break;
                default:
                    type = 0;
                    break;
            }
            return GetChar(type);
        }

        internal static char GetChar(int charSet)
        {
            int charCode = 48;
            switch (charSet)
            {
                case 0:
                    charCode = NextInt(48, 58);
                    break;
                case 1:
                    charCode = NextInt(97, 123);
                    break;
                case 2:
                    charCode = NextInt(65, 91);
                    break;
            }
            return Convert.ToChar(charCode);
        }

        internal static string GetCode(int charCount, CharSets charSet)
        {
            string imagetext = String.Empty;

            for (int i = 0; i < charCount; ++i)
            {
                char ch = GetChar(charSet);
                imagetext = String.Concat(imagetext, ch);
            }

            return imagetext;
        }

        internal static string EncryptString(string Message, string Passphrase)
        {
            byte[] results;
            UTF8Encoding UTF8 = new UTF8Encoding();

            // Step 1. We derive the keys from the passphrase with PBKDF2 and a new random salt:
            // 256 bits for the AES encoder we use below and 256 bits for the HMAC that seals the result

            Rfc2898DeriveBytes HashProvider = new Rfc2898DeriveBytes(Passphrase, 16, 100000, HashAlgorithmName.SHA256);
            byte[] AESKey = HashProvider.GetBytes(32);
            byte[] MACKey = HashProvider.GetBytes(32);

            // Step 2. Create a new Aes object (it comes with a new random IV)
            Aes AESAlgorithm;
            AESAlgorithm = Aes.Create();

            // Step 3. Setup the encoder
            AESAlgorithm.Key = AESKey;
            AESAlgorithm.Mode = CipherMode.CBC;
            AESAlgorithm.Padding = PaddingMode.PKCS7;

            // Step 4. Convert the input string to a byte[]
            byte[] DataToEncrypt = UTF8.GetBytes(Message);
            try
            {
                // Step 5. Attempt to encrypt the string, after the salt and the IV, and seal the three with the HMAC
                ICryptoTransform Encryptor = AESAlgorithm.CreateEncryptor();
                results = HashProvider.Salt.Concat(AESAlgorithm.IV).Concat(Encryptor.TransformFinalBlock(DataToEncrypt, 0, DataToEncrypt.Length)).ToArray();
                using (HMACSHA256 MAC = new HMACSHA256(MACKey))
                    results = results.Concat(MAC.ComputeHash(results)).ToArray();
            }
            finally
            {
                // Clear the Aes and Hashprovider services of any sensitive information
                AESAlgorithm.Clear();
                HashProvider.Dispose();
            }
            // Step 6. Return the salt, IV, encrypted string and HMAC as a base64 encoded string
            return Convert.ToBase64String(results);
        }

        internal static string DecryptString(string Message, string Passphrase)
        {
            byte[] results;
            UTF8Encoding UTF8 = new UTF8Encoding();

            // Step 1. Convert the input string to a byte[] and derive the keys from the passphrase with PBKDF2 and
            // the salt the message starts with, as EncryptString does: 256 bits for the AES decoder we use below
            // and 256 bits for the HMAC

            byte[] DataToDecrypt = Convert.FromBase64String(Message);
            Rfc2898DeriveBytes HashProvider = new Rfc2898DeriveBytes(Passphrase, DataToDecrypt.Take(16).ToArray(), 100000, HashAlgorithmName.SHA256);
            byte[] AESKey = HashProvider.GetBytes(32);
            byte[] MACKey = HashProvider.GetBytes(32);

            // Step 2. Create a new Aes object
            Aes AESAlgorithm;
            AESAlgorithm = Aes.Create();

            // Step 3. Setup the decoder, with the IV that follows the salt
            AESAlgorithm.Key = AESKey;
            AESAlgorithm.Mode = CipherMode.CBC;
            AESAlgorithm.Padding = PaddingMode.PKCS7;
            AESAlgorithm.IV = DataToDecrypt.Skip(16).Take(16).ToArray();

            // Step 4. Check the HMAC that ends the message
            // Step 5. Attempt to decrypt the string between the IV and it
            try
            {
                using (HMACSHA256 MAC = new HMACSHA256(MACKey))
                    if (!MAC.ComputeHash(DataToDecrypt, 0, DataToDecrypt.Length - 32).SequenceEqual(DataToDecrypt.Skip(DataToDecrypt.Length - 32)))
                        throw new CryptographicException("The message was not encrypted with this passphrase or has been altered.");
                ICryptoTransform Decryptor = AESAlgorithm.CreateDecryptor();
                results = Decryptor.TransformFinalBlock(DataToDecrypt, 32, DataToDecrypt.Length - 64);
            }
            finally
            {
                // Clear the Aes and Hashprovider services of any sensitive information
                AESAlgorithm.Clear();
                HashProvider.Dispose();
            }
            // Step 6. Return the decrypted string in UTF8 format
            return UTF8.GetString(results);
        }

    }
}
