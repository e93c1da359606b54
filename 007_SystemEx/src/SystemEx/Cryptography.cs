/*
 * Computes hashes: MD5 of a file's contents, either as lowercase hex or as raw bytes, and SHA-1 of
 * a string's UTF-8 bytes as uppercase hex.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SystemEx
{
    public static class Cryptography
    {
        /// <summary>
        /// Reads the whole file into memory and returns 32 lowercase hex digits with no separators.
        /// </summary>
        public static string MD5ChecksumString(this string filename)
        {
            if (!File.Exists(filename))
                throw new FileNotFoundException(filename);

            using (var md5 = MD5.Create())
            {
                byte[] buffer = null;
                // FileShare.ReadWrite lets the file be opened even while another process holds it
                // open for writing.
                using (FileStream stream = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // Convert.ToInt32 throws OverflowException for a file longer than int.MaxValue
                    // bytes.
                    int size = System.Convert.ToInt32(stream.Length);
                    buffer = new byte[size];
                    stream.Read(buffer, 0, size);
                }

                return System.BitConverter.ToString(md5.ComputeHash(buffer)).Replace("-", "").ToLowerInvariant();
            }
        }
        /// <summary>
        /// Hashes the file as a stream and returns the raw 16-byte digest; a missing file throws
        /// from File.OpenRead.
        /// </summary>
        public static byte[] MD5Checksum(this string filePath)
        {
            using (var md5 = MD5.Create())
            {
                using (var stream = File.OpenRead(filePath))
                {
                    return md5.ComputeHash(stream);
                }
            }
        }
        /// <summary>
        /// Builds 40 uppercase hex digits, two for each of the 20 SHA-1 bytes.
        /// </summary>
        public static string GetHashString(string inputString)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in GetHash(inputString))
                sb.Append(b.ToString("X2"));

            return sb.ToString();
        }

        public static byte[] GetHash(string inputString)
        {
            SHA1 sha = SHA1.Create();
            return sha.ComputeHash(Encoding.UTF8.GetBytes(inputString));
        }
    }
}
