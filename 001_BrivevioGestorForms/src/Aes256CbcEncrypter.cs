using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Brivevio.Gestor.Forms
{
    public class Aes256CbcEncrypter
    {
        private const string KEY_SECRET = "REPLACE_ME_WITH_32_CHAR_SECRET__";

        static readonly Encoding encoding = UTF8Encoding.UTF8;

        public static string Encrypt(string plainText)
        {
            try
            {
                var aesEncryption = new RijndaelManaged();
                aesEncryption.KeySize = 256;
                aesEncryption.BlockSize = 128;
                aesEncryption.Padding = PaddingMode.PKCS7;
                aesEncryption.Mode = CipherMode.CBC;

                aesEncryption.Key = encoding.GetBytes(KEY_SECRET);
                aesEncryption.GenerateIV();
                var cryptoTransform = aesEncryption.CreateEncryptor(aesEncryption.Key, aesEncryption.IV);
                var plainTextBytes = encoding.GetBytes(plainText);
                var cipherText = Convert.ToBase64String(cryptoTransform.TransformFinalBlock(plainTextBytes, 0, plainTextBytes.Length));

                string mac = "";
                mac = BitConverter.ToString(HmacSHA256(Convert.ToBase64String(aesEncryption.IV) + cipherText, KEY_SECRET)).Replace("-", "").ToLower();

                var base64Params = new Dictionary<string, object>
           {
              { "iv", Convert.ToBase64String(aesEncryption.IV) },
              { "value", cipherText },
              { "mac", mac }
           };

                return Convert.ToBase64String(encoding.GetBytes(JsonConvert.SerializeObject(base64Params)));
            }
            catch (Exception e)
            {
                throw new Exception("Error encrypting: " + e.Message);
            }
        }

        public static string Decrypt(string plainText)
        {
            try
            {
                var aesDecryption = new RijndaelManaged();
                aesDecryption.KeySize = 256;
                aesDecryption.BlockSize = 128;
                aesDecryption.Padding = PaddingMode.PKCS7;
                aesDecryption.Mode = CipherMode.CBC;

                aesDecryption.Key = encoding.GetBytes(KEY_SECRET);
                var encryptedBytes = Convert.FromBase64String(plainText);
                var responseParams = JsonConvert.DeserializeObject<Dictionary<string, string>>(encoding.GetString(encryptedBytes));
                aesDecryption.IV = Convert.FromBase64String(responseParams["iv"]);
                var cryptoTransform = aesDecryption.CreateDecryptor(aesDecryption.Key, aesDecryption.IV);
                var encryptedTextBytes = Convert.FromBase64String(responseParams["value"]);
                return encoding.GetString(cryptoTransform.TransformFinalBlock(encryptedTextBytes, 0, encryptedTextBytes.Length));
            }
            catch (Exception e)
            {
                throw new Exception("Error decrypting: " + e.Message);
            }
        }

        private static byte[] HmacSHA256(String data, String key)
        {
            using (HMACSHA256 hmac = new HMACSHA256(encoding.GetBytes(key)))
            {
                return hmac.ComputeHash(encoding.GetBytes(data));
            }
        }
    }
}
