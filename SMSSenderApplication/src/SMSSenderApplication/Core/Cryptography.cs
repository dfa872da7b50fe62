/*
 * Turns strings and 32-bit integers into Base64 text by passing their bytes through
 * RC4CryptoServiceProvider with a fixed key, and turns that text back. Integers go through
 * ConvertToByteArray before encryption and ConvertToInt after decryption, so output of the int
 * overload of EncryptValue pairs with DecryptIntValue.
 */
using System;
using System.Text;

namespace SMSSenderApplication.Core
{
    public class Cryptography
    {
        /// <summary>
        /// Writes the low byte first: 0x01020304 gives {0x04, 0x03, 0x02, 0x01}; for negative n the
        /// arithmetic shift still leaves the top 8 bits in B[3].
        /// </summary>
        public static byte[] ConvertToByteArray(Int32 n)
        {
            byte[] B = new byte[4];
            B[3] = (byte)(n >> 24);
            B[2] = (byte)((n >> 16) & 0xff);
            B[1] = (byte)((n >> 8) & 0xff);
            B[0] = (byte)(n & 0xff);
            return B;
        }

        public static int ConvertToInt(byte[] b)
        {
            if (b.Length != 4)
            {
                throw new ArgumentException("b deve essere lungo 4", "b");
            }
            // Reads the order ConvertToByteArray writes, so {0x04, 0x03, 0x02, 0x01} returns
            // 0x01020304; b[3] << 24 restores the sign bit.
            int n = (b[3] << 24) | (b[2] << 16) | (b[1] << 8) | b[0];
            return n;
        }

        public static string DecryptStringValue(string V)
        {
            RC4CryptoServiceProvider RC4 = new RC4CryptoServiceProvider();
            // Convert.FromBase64String throws FormatException if V is not valid Base64, before any
            // decryption.
            Byte[] toBeDecrypted = Convert.FromBase64String(V);
            Byte[] decrypted = RC4.Decrypt(toBeDecrypted, System.Text.ASCIIEncoding.Default.GetBytes("ENCRYPTION_KEY_PLACEHOLDER"));
            return System.Text.ASCIIEncoding.Default.GetString(decrypted);
        }

        public static Int32 DecryptIntValue(string V)
        {
            RC4CryptoServiceProvider RC4 = new RC4CryptoServiceProvider();
            Byte[] toBeDecrypted = Convert.FromBase64String(V);
            Byte[] decrypted = RC4.Decrypt(toBeDecrypted, System.Text.ASCIIEncoding.Default.GetBytes("ENCRYPTION_KEY_PLACEHOLDER"));

            // Throws ArgumentException unless the decrypted result is exactly 4 bytes long.
            return ConvertToInt(decrypted);
        }

        public static string EncryptValue(string V)
        {
            RC4CryptoServiceProvider RC4 = new RC4CryptoServiceProvider();
            Byte[] toBeEncrypted = System.Text.ASCIIEncoding.Default.GetBytes(V);
            Byte[] encrypted = RC4.Encrypt(toBeEncrypted, ASCIIEncoding.Default.GetBytes("ENCRYPTION_KEY_PLACEHOLDER"));
            // Base64 turns the encrypted bytes into text; the Decrypt methods undo it first.
            return Convert.ToBase64String(encrypted);
        }

        public static string EncryptValue(Int32 N)
        {
            RC4CryptoServiceProvider RC4 = new RC4CryptoServiceProvider();
            Byte[] toBeEncrypted = ConvertToByteArray(N);
            Byte[] encrypted = RC4.Encrypt(toBeEncrypted, ASCIIEncoding.Default.GetBytes("ENCRYPTION_KEY_PLACEHOLDER"));
            return Convert.ToBase64String(encrypted);
        }
    }
}
