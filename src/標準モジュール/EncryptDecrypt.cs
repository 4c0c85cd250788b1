/*
 * Encrypts and decrypts whole streams with AES-128 in CBC mode with PKCS7 padding, using a 16-byte
 * key made directly from a password. Encrypt writes a fresh random 16-byte IV at the head of the
 * output and then the ciphertext. Decrypt reads that IV back from the head of its input before
 * decrypting the rest. Both copy data in 1024-byte chunks through a CryptoStream that writes to
 * the output stream.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PayCalcMigration.標準モジュール
{
    class EncryptDecrypt
    {
        public const int KeyLength = 16;

        // 文字列からKeyを作成する
        // 給与計算DX2024ProのDBファイルと同じ形式のため、鍵導出は行わない
        private static byte[] GenerateByteKey(string password)
        {
            // The key is the UTF-8 bytes of the password cut or padded to 16: "abc" gives its 3
            // bytes followed by 13 zero bytes, and anything past byte 16 is dropped, even in the
            // middle of a multi-byte character.
            byte[] byteKey = Encoding.UTF8.GetBytes(password);
            byte[] retKey = new byte[KeyLength];
            for (int i = 0; i < KeyLength; i++)
            {
                retKey[i] = i < byteKey.Length ? byteKey[i] : (byte)0x00;
            }
            return retKey;
        }

        /// <summary>
        ///  暗号化
        /// </summary>
        /// <param name="ifs">暗号化前の入力ストリーム</param>
        /// <param name="ofs">暗号化後の出力ストリーム</param>
        /// <param name="password">パスワード</param>
        public static void Encrypt(Stream ifs, Stream ofs, string password)
        {
            byte[] key = GenerateByteKey(password);

            AesCryptoServiceProvider rijndael = new AesCryptoServiceProvider
            {
                BlockSize = 128,
                KeySize = 128,
                Mode = CipherMode.CBC,
                Padding = PaddingMode.PKCS7,
                Key = key
            };

            // A new IV is drawn on every call, so encrypting the same input twice gives different
            // output.
            rijndael.GenerateIV();
            byte[] iv = rijndael.IV;
            // The IV goes out unencrypted before the CryptoStream is created, forming the first 16
            // bytes that Decrypt expects.
            ofs.Write(iv, 0, KeyLength);
            using (rijndael)
            using (ICryptoTransform encryptor = rijndael.CreateEncryptor())
            using (CryptoStream cs = new CryptoStream(ofs, encryptor, CryptoStreamMode.Write))
            {
                // Input is read until Read returns 0; the final padded block is only written when
                // cs is disposed, and disposing it also closes ofs by default.
                while (true)
                {
                    byte[] buff = new byte[1024];
                    int readSize = ifs.Read(buff, 0, buff.Length);
                    if (readSize <= 0)
                    {
                        break;
                    }

                    cs.Write(buff, 0, readSize);
                }
            }
        }

        /// <summary>
        /// 複合化
        /// </summary>
        /// <param name="ifs">複合化前の入力ストリーム</param>
        /// <param name="ofs">複合化後の出力ストリーム</param>
        /// <param name="password">パスワード</param>
        public static void Decrypt(Stream ifs, Stream ofs, string password)
        {
            byte[] key = GenerateByteKey(password);
            AesCryptoServiceProvider rijndael = new AesCryptoServiceProvider
            {
                BlockSize = 128,
                KeySize = 128,
                Mode = CipherMode.CBC,
                Padding = PaddingMode.PKCS7,
                Key = key
            };

            byte[] iv = new byte[KeyLength];
            // The first 16 bytes of the input are taken as the IV, so ifs must be positioned at
            // the start of data written by Encrypt.
            ifs.Read(iv, 0, KeyLength);
            rijndael.IV = iv;

            using (rijndael)
            using (ICryptoTransform decryptor = rijndael.CreateDecryptor())
            using (CryptoStream cs = new CryptoStream(ofs, decryptor, CryptoStreamMode.Write))
            {
                while (true)
                {
                    byte[] buff = new byte[1024];
                    int readSize = ifs.Read(buff, 0, buff.Length);
                    if (readSize <= 0)
                    {
                        break;
                    }

                    // Decrypted bytes reach ofs as the CryptoStream processes them, and the
                    // padding is removed from the last block when cs is disposed.
                    cs.Write(buff, 0, readSize);
                }
            }
        }
    }
}
