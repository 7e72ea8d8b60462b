/*
 * Checks the three encodings the upload screens rely on. BSEApi.AES256Encrypt turns a login text
 * and passcode into Base64 of zero-padded blocks. PaswordGenrator.Encrypt gives raw AES-256 ECB
 * output with PKCS7 padding, which a standard Aes decryptor must reverse.
 * ApiData.CompressStringToFile writes a gzip file that gzCompress.Decompress must turn back into
 * the exact text.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Utility.Tests
{
    public class EncryptionTests
    {
        [Fact]
        public void BseLoginPasswordIsStableAndZeroPaddedToBlocks()
        {
            // The same input and passcode must give the same text, so nothing random, such as a
            // fresh IV, may enter the result.
            string first = BSEApi.AES256Encrypt("abc", "passcode1");

            Assert.Equal(first, BSEApi.AES256Encrypt("abc", "passcode1"));
            Assert.NotEqual(first, BSEApi.AES256Encrypt("abc", "passcode2"));
            // "abc" is 6 bytes in UTF-16, one zero-padded block; 9 characters are 18 bytes, two.
            Assert.Equal(16, Convert.FromBase64String(first).Length);
            Assert.Equal(32, Convert.FromBase64String(BSEApi.AES256Encrypt("abcdefghi", "passcode1")).Length);
        }

        [Fact]
        public void NseLoginPasswordIsAes256EcbWithPkcs7()
        {
            // Bytes 0 to 31 make a 32-byte key, which selects AES-256.
            byte[] key = new byte[32];
            for (int i = 0; i < key.Length; i++) key[i] = (byte)i;
            // Exactly 16 UTF-8 bytes, one full block.
            byte[] plain = Encoding.UTF8.GetBytes("Secret@123456789");

            byte[] cipher = PaswordGenrator.Encrypt(plain, key);

            // 16 bytes of input take a whole extra block of PKCS7 padding.
            Assert.Equal(32, cipher.Length);
            using (var aes = Aes.Create())
            {
                aes.Key = key;
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.PKCS7;
                byte[] back = aes.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length);
                Assert.Equal(plain, back);
            }
        }

        [Fact]
        public void CashFileIsGzippedToADecompressibleCopy()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string source = Path.Combine(dir, "cash.csv");
            // Longer than the 1 KB buffer, so several chunks are written.
            string text = string.Join("\n", new string[300].Select((s, i) => "A" + i + ",100.50,CASH"));
            File.WriteAllText(source, text);
            // GetUninitializedObject builds the ApiData without running any constructor, so no
            // form controls are created and only the compression method's own code runs.
            var form = (ApiData)FormatterServices.GetUninitializedObject(typeof(ApiData));

            form.CompressStringToFile(source, source + ".gz");

            // Round trip: decompressing the .gz bytes must give back the original text byte for
            // byte.
            byte[] back = gzCompress.Decompress(File.ReadAllBytes(source + ".gz"));
            Assert.Equal(text, Encoding.UTF8.GetString(back));
        }
    }
}
