/*
 * Searches directories for file paths: by one or more file-name endings with the exceptions
 * swallowed, or by a search pattern through a whole tree, walked without recursion.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SystemEx
{
    public static class DirectoryEx
    {
        /// <summary>
        /// Concatenates one search per extension in list order; a file whose name ends with two of
        /// the listed extensions appears twice.
        /// </summary>
        public static List<string> GetFiles(string directory, List<string> fileExtensions, SearchOption searchOption = SearchOption.TopDirectoryOnly)
        {
            return fileExtensions.SelectMany(ext => GetFiles(directory, ext, searchOption)).ToList();
        }

        public static List<string> GetFiles(string directory, string fileExtension, SearchOption searchOption = SearchOption.TopDirectoryOnly)
        {
            try
            {
                // Lists every file and keeps those whose full path ends with the extension,
                // ignoring case; ".txt" matches "A.TXT", and "txt" with no dot matches any path
                // ending in those letters.
                return Directory.GetFiles(directory, "*", searchOption).Where(f => f.ToLower().EndsWith(fileExtension.ToLower())).ToList();
            }
            catch (System.Exception)
            {
                // One unreadable subdirectory anywhere in a recursive search throws here, and the
                // whole result becomes empty.
                return new List<string>(); // Couldn't read some of files. Just return empty list.
            }
        }

        /// <summary>
        /// Walks the tree depth-first with an explicit stack and yields files lazily as the caller
        /// enumerates. A directory that cannot be read is skipped silently. Because the stack pops
        /// the last pushed subdirectory first, subdirectories are visited in reverse listing order.
        /// </summary>
        public static IEnumerable<string> GetFiles(string root, string searchPattern)
        {
            Stack<string> pending = new Stack<string>();
            pending.Push(root);
            while (pending.Count != 0)
            {
                var path = pending.Pop();
                string[] next = null;
                try
                {
                    // Both calls sit in the same try, so if listing subdirectories fails, the
                    // files already found in this directory are still yielded.
                    next = Directory.GetFiles(path, searchPattern);
                    string[] dirs = Directory.GetDirectories(path);
                    foreach (string subdir in dirs)
                    {
                        pending.Push(subdir);
                    }
                }
                catch (System.Exception)
                {
                }
                if (next != null && next.Length != 0)
                    foreach (string file in next) yield return file;
            }
        }

    }
}
