/*
 * Gives the file path, or its directory, of the assembly defining any object's runtime type.
 */
using System.IO;

namespace SW_API
{
    public static class AssemblyObjectExtensions
    {
        public static string AssemblyPath(this object self) => Path.GetDirectoryName(AssemblyFilePath(self));
        public static string AssemblyFilePath(this object self) => self.GetType().Assembly.Location;
    }
}
