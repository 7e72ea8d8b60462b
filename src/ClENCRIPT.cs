/*
 * Provides AES helpers in ECB mode with PKCS7 padding and no IV, so equal 16-byte input blocks
 * under one key produce equal output blocks.
 */
using System.Data;
using System.Text;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Utility
{
    public static class ClENCRIPT
    {
        private static string getString(byte[] b)
        {
            return System.Text.Encoding.UTF8.GetString(b);
        }

        /// <summary>
        /// TransformFinalBlock handles the whole array in a single call; PKCS7 always adds 1 to 16
        /// bytes, so 20 input bytes give 32 output bytes and 32 give 48.
        /// </summary>
        public static byte[] Encrypt(byte[] data, byte[] key)
        {
            using (var rm = new RijndaelManaged())
            {
                rm.KeySize = 256;
                rm.BlockSize = 128;
                rm.Key = key;
                rm.Padding = PaddingMode.PKCS7;
                rm.Mode = CipherMode.ECB;
                var transformer = rm.CreateEncryptor();
                return transformer.TransformFinalBlock(data, 0, data.Length);
            }
        }

        static byte[] Decrypt(byte[] data, byte[] key)
        {

            using (var rm = new RijndaelManaged())
            {
                rm.KeySize = 256;
                rm.BlockSize = 128;
                rm.Key = key;
                rm.Padding = PaddingMode.PKCS7;
                rm.Mode = CipherMode.ECB;
                var transformer = rm.CreateDecryptor();
                return transformer.TransformFinalBlock(data, 0, data.Length);
            }
        }
    }
}
