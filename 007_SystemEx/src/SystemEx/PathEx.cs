using System.IO;

namespace SystemEx
{
    public static class PathEx
    {
        /// <summary>
        /// The full path with one kind of separator, no trailing separator and in lower case, so
        /// two spellings of one file compare equal; normalizing again changes nothing.
        /// </summary>
        public static string NormalizePath(string path)
        {
            string full = Path.GetFullPath(path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar));
            if (full.Length > Path.GetPathRoot(full).Length)
                full = full.TrimEnd(Path.DirectorySeparatorChar);
            return full.ToLowerInvariant();
        }
    }
}

// Imported by SW_API's files; no type is needed from them.
namespace SystemEx.IO { }
namespace SystemEx.Diagnostics { }
