using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Brivevio.Gestor.Forms
{
   public static class CryptHelper
    {
        private const string SENHA_USO = "REPLACE_ME_16CHR";
   
        public static string CreateSha(string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                throw new Exception("Não é possível criptografar uma string vazia");
            }

            using (SHA1 sha = SHA1.Create())
            {
                byte[] data = Encoding.UTF8.GetBytes(source);
                return BitConverter.ToString(sha.ComputeHash(data)).Replace("-", string.Empty).ToLower();
            }
        }

        public static string AESCrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                throw new Exception("Não é possível criptografar uma string vazia");
            }

            string Encoded = "";
            byte[] Data = System.Text.Encoding.UTF8.GetBytes(text);
            using (Aes AESService = Aes.Create())
            {
                AESService.Mode = CipherMode.ECB;
                AESService.Padding = PaddingMode.PKCS7;
                AESService.Key = System.Text.Encoding.UTF8.GetBytes(SENHA_USO);
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream Encryptor = new CryptoStream(ms, AESService.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        Encryptor.Write(Data, 0, Data.Length);
                        Encryptor.Close();
                    }
                    Encoded = Convert.ToBase64String(ms.ToArray());
                }
            }
            return Encoded;
        }
    }
}
