/*
 * Encrypts and decrypts text with Triple DES, using the MD5 hash of a passphrase as the key.
 * cifrar turns a UTF-8 string into Base64 ciphertext and descifrar reverses it, so both sides need
 * the same passphrase, ECB mode and PKCS7 padding to round-trip.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace Ralrolio.Evolution.Domain.Business.Helpers
{
    public class CifradoHelper
    {
        /// <summary>
        /// Returns null when clave is null. MD5 yields 16 bytes, which Triple DES takes as a
        /// two-key key. PKCS7 pads the data to whole 8-byte blocks, so the 4-byte input "hola"
        /// becomes one 8-byte block and 12 Base64 characters.
        /// </summary>
        public string cifrar(string clave,string cadena)
        {
            if(clave==null)return null;

            byte[] key;
            byte[] data = System.Text.Encoding.UTF8.GetBytes(cadena);

            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            key = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(clave));
            md5.Clear();

            TripleDESCryptoServiceProvider tripleDes = new TripleDESCryptoServiceProvider();

            tripleDes.Key = key;
            tripleDes.Mode = CipherMode.ECB;
            tripleDes.Padding = PaddingMode.PKCS7;
            ICryptoTransform desEnc = tripleDes.CreateEncryptor();

            byte[] cifrado = desEnc.TransformFinalBlock(data, 0, data.Length);
            tripleDes.Clear();
            string cripted = Convert.ToBase64String(cifrado, 0, cifrado.Length);
            return cripted;

        }



        /// <summary>
        /// Mirrors cifrar step by step. Any exception, such as text that is not Base64, a key
        /// mismatch that breaks the padding check, or a null argument, is caught, and the input
        /// string is returned unchanged instead.
        /// </summary>
        public string descifrar(string clave, string cadena)
        {
            try
            {
                byte[] key;
                byte[] data = Convert.FromBase64String(cadena);

                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                key = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(clave));
                md5.Clear();

                TripleDESCryptoServiceProvider tripleDes = new TripleDESCryptoServiceProvider();

                tripleDes.Key = key;
                tripleDes.Mode = CipherMode.ECB;
                tripleDes.Padding = PaddingMode.PKCS7;

                ICryptoTransform desDesc = tripleDes.CreateDecryptor();

                byte[] descifrado = desDesc.TransformFinalBlock(data, 0, data.Length);

                tripleDes.Clear();
                string decripted = Encoding.UTF8.GetString(descifrado);
                return decripted;
            }
            catch (Exception)
            {
                return cadena;
            }
        }
    }
}
