/*
 * Text encryption for the player's save: AES-256-CBC with a key derived from the password by
 * PBKDF2 (SHA-256) over a random salt. The result is Base64 of salt + IV + ciphertext. Decrypt
 * throws on text that is not in this form or was made with another password.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Common.Cryptography
{
    public static class AES
    {
        private const int SaltSize = 16;
        private const int KeySize = 32;
        private const int Iterations = 10000;

        public static string Encrypt(string text, string password)
        {
            byte[] salt = RandomNumberGenerator.GetBytes(SaltSize);

            using (Aes aes = Aes.Create())
            {
                aes.Key = DeriveKey(password, salt);
                aes.GenerateIV();

                using (MemoryStream output = new MemoryStream())
                {
                    output.Write(salt, 0, salt.Length);
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream cryptoStream = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] plain = Encoding.UTF8.GetBytes(text);
                        cryptoStream.Write(plain, 0, plain.Length);
                    }
                    return Convert.ToBase64String(output.ToArray());
                }
            }
        }

        public static string Decrypt(string text, string password)
        {
            byte[] data = Convert.FromBase64String(text);

            using (Aes aes = Aes.Create())
            {
                int ivSize = aes.BlockSize / 8;
                byte[] salt = new byte[SaltSize];
                byte[] iv = new byte[ivSize];
                Array.Copy(data, 0, salt, 0, SaltSize);
                Array.Copy(data, SaltSize, iv, 0, ivSize);

                aes.Key = DeriveKey(password, salt);
                aes.IV = iv;

                int offset = SaltSize + ivSize;
                byte[] plain = aes.CreateDecryptor().TransformFinalBlock(data, offset, data.Length - offset);
                return Encoding.UTF8.GetString(plain);
            }
        }

        private static byte[] DeriveKey(string password, byte[] salt)
        {
            return Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(password), salt, Iterations, HashAlgorithmName.SHA256, KeySize);
        }
    }
}
