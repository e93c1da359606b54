using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace dordeza.Resources.Icons
{
    /// <summary>
    /// Writes embedded icons to temporary files for the host; Dispose deletes them.
    /// </summary>
    public class ResourceIconsHelper : IDisposable
    {
        private readonly List<string> ExtractedFiles = new List<string>();

        /// <summary>
        /// Extracts every resource the format names for {0} = 0, 1, 2... (the icon strip, one file per image index)
        /// from the assembly given, or this one, and returns the path of the files with the same {0} in place.
        /// </summary>
        public string ExtractWithParameterSpecifier(string format, Assembly assembly)
        {
            assembly = assembly ?? Assembly.GetExecutingAssembly();
            var dir = Path.Combine(Path.GetTempPath(), "dordeza-icons-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            for (int i = 0; ; i++)
            {
                using (var stream = assembly.GetManifestResourceStream(string.Format(format, i)))
                {
                    if (stream == null)
                        break;
                    var path = Path.Combine(dir, string.Format(format, i));
                    using (var file = File.Create(path))
                        stream.CopyTo(file);
                    ExtractedFiles.Add(path);
                }
            }
            ExtractedFiles.Add(dir);
            return Path.Combine(dir, format);
        }

        public void Dispose()
        {
            foreach (var path in ExtractedFiles)
            {
                if (File.Exists(path))
                    File.Delete(path);
                else if (Directory.Exists(path))
                    Directory.Delete(path);
            }
            ExtractedFiles.Clear();
        }
    }
}
