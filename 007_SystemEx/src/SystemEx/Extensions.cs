/*
 * Adds extension helpers for reading command-line options, comparing doubles within an absolute
 * tolerance, hashing bytes, path handling, copying and comparing files, wildcard matching, joining
 * sequences and parsing integers.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SystemEx
{
    public static class Extensions
    {
        #region args

        /// <summary>
        /// Needs an exact, case-sensitive match of a whole argument.
        /// </summary>
        public static bool HasFlag(this string[] args, string flag)
        {
            return Array.Exists(args, a => a == flag);
        }

        /// <summary>
        /// Returns the argument right after the first occurrence of option; for args {"-i",
        /// "a.txt"}, GetOption("-i") gives "a.txt". Returns null when the option is absent and
        /// throws when it is the last argument.
        /// </summary>
        public static string GetOption(this string[] args, string option)
        {
            int index = Array.FindIndex(args, a => a == option);
            if (index == -1)
                return null;
            if (index + 1 >= args.Count())
                throw new IndexOutOfRangeException(string.Format("Invalid args string. {0} is out of range!", index));
            return args[index + 1];
        }
        /// <summary>
        /// Same as GetOption, then by default throws FileNotFoundException when the named file does
        /// not exist; an absent option still returns null.
        /// </summary>
        public static string GetOptionFile(this string[] args, string option, bool checkExisting = true)
        {
            string result = GetOption(args, option);

            if (result == null)
                return null;

            if (checkExisting && !File.Exists(result))
                throw new FileNotFoundException(result);

            return result;
        }
        /// <summary>
        /// Directory counterpart of GetOptionFile; throws DirectoryNotFoundException when checking
        /// is on and the directory is missing.
        /// </summary>
        public static string GetOptionDir(this string[] args, string option, bool checkExisting = true)
        {
            string result = GetOption(args, option);

            if (result == null)
                return null;

            if (checkExisting && !Directory.Exists(result))
                throw new DirectoryNotFoundException(result);

            return result;
        }

        #endregion args

        /// <summary>
        /// Absolute tolerance, not relative: it does not grow or shrink with the size of the
        /// numbers compared.
        /// </summary>
        private const double eps = 1E-8;

        public static bool isZero(this double val)
        {
            return val.eqEps(0);
        }

        /// <summary>
        /// True when the absolute difference is below 1E-8; 1.0 and 1.000000005 compare equal, 1.0
        /// and 1.00000002 do not.
        /// </summary>
        public static bool eqEps(this double val, double val1)
        {
            if (val > val1)
            {
                return val - val1 < eps;
            }
            else
            {
                return val1 - val < eps;
            }
        }

        /// <summary>
        /// Walks only array1's length and stops at the first differing element.
        /// </summary>
        public static bool AreSame(this int[] array1, int[] array2)
        {
            for (int i = 0; i < array1.Length; i++)
            {
                if (array1[i] != array2[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the uppercase hex of the MD5 hash of the bytes, not the hex of the bytes
        /// themselves; the result is always 32 characters.
        /// </summary>
        public static string getHexString(this byte[] hashInput)
        {
            string s1 = string.Concat(hashInput.getHash().Select(x => x.ToString("X2")));
            return s1;
        }

        public static byte[] getHash(this byte[] hashInput)
        {
            return System.Security.Cryptography.MD5.Create().ComputeHash(hashInput);
        }

        public static string CombineToFullPath(this string leftPath, string rightPath)
        {
            return Path.Combine(leftPath, rightPath).ToFullPath();
        }
        /// <summary>
        /// A null or empty path gives null instead of an exception; any other path is made absolute
        /// against the current working directory.
        /// </summary>
        public static string ToFullPath(this string path)
        {
            return string.IsNullOrEmpty(path) ? null : Path.GetFullPath(path);
        }

        public static double ToRadians(this double degrees)
        {
            // 180 degrees gives π and 90 gives π/2.
            return (System.Math.PI / 180) * degrees;
        }

        /// <summary>
        /// Checks in order: the source must exist, and the destination must be absent unless
        /// overwrite is set. The destination folder is then created if missing, and the file is
        /// copied.
        /// </summary>
        public static void SafeCopyTo(this string sourcePath, string destinationPath, bool overwrite = false)
        {
            if (!File.Exists(sourcePath))
                throw new FileNotFoundException("Source path " + sourcePath + " does not exist!");

            if (!overwrite && File.Exists(destinationPath))
                throw new System.Exception("Destination path " + destinationPath + " already exists!");

            string destinationDir = Path.GetDirectoryName(destinationPath);
            // A bare file name has an empty directory part, so nothing is created and the copy
            // goes to the working directory.
            if (!string.IsNullOrEmpty(destinationDir) && !Directory.Exists(destinationDir))
                Directory.CreateDirectory(destinationDir);

            File.Copy(sourcePath, destinationPath, overwrite);
        }

        public static bool WildcardMatch(this string sourceString, string wildcardPattern)
        {
            // Converts the wildcard pattern to regular expression by escaping any of the regex command chars
            // then changes back the wildcard symolls into regex equivalents  the '?' -> '.' and '*' -> '.*'
            // Regex pattern is preceded with ^ and succeeded with $  to require entire source string to match
            string wildCardToRegex = "^" + Regex.Escape(wildcardPattern).Replace("\\?", ".").Replace("\\*", ".*") + "$";
            // Matching is case-sensitive; "*.txt" matches "a.txt" but not "a.txt.bak" or "a.TXT".
            return Regex.IsMatch(sourceString, wildCardToRegex);
        }

        /// <summary>
        /// Loads both files fully into memory, returns false at once on a length difference, and
        /// otherwise compares byte by byte.
        /// </summary>
        public static bool IsFileEqualTo(this string fromFile, string toFile)
        {
            var fromBytes = File.ReadAllBytes(fromFile);
            var toBytes   = File.ReadAllBytes(toFile);
            if (fromBytes.Length != toBytes.Length) return false;
            for (int i = 0; i < fromBytes.Length; i++)
                if (fromBytes[i] != toBytes[i])
                    return false;
            return true;
        }

        /// <summary>
        /// Writes each element's ToString with the delimiter between elements and none at the end,
        /// so {1, 2, 3} becomes "1,2,3" and an empty sequence becomes "".
        /// </summary>
        public static string Linearize<T>(this System.Collections.Generic.IEnumerable<T> collection, char delim = ',')
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            // Count and ElementAt are called again on every step, so the sequence is enumerated
            // several times; it must give the same items each time.
            for (int i = 0; i < collection.Count<T>(); i++)
            {
                result.Append(collection.ElementAt<T>(i));
                if (i < collection.Count<T>() - 1)
                    result.Append(delim);
            }
            return result.ToString();
        }

        public static int toInt(this string s)
        {
            // Surrounding whitespace is removed and the invariant culture is used, so " 42 "
            // parses to 42; text that is not a number throws FormatException.
            return int.Parse(s.Trim(), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
