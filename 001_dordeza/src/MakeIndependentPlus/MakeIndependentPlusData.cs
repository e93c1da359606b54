/*
 * Holds one component's target name, extension, folder and original paths, plus its component
 * reference and tree depth, and derives the target path and two status flags from them.
 */
using System.IO;
using System.Windows.Controls;

namespace dordeza.MakeIndependentPlus
{
    class MakeIndependentPlusData
    {
        public string NewFileName { get; set; }

        public string Extension { get; set; }

        public string CustomPropertyValue { get; set; }

        public string NewDirPath { get; set; }

        public string FullPath { get { return Path.Combine(NewDirPath, NewFileName + Extension); } }

        public string OrigFullPath { get; set; }

        public string OrigReferencePath { get; set; }

        internal SW_API.Component ComponentRef;
        internal int FeatureTreeLevel;

        public bool HasError
        {
            // True when combining or normalising FullPath throws, such as for illegal characters
            // or an unset NewDirPath.
            get
            {
                try
                {
                    Path.GetFullPath(FullPath);
                    return false;
                }
                catch
                {
                    return true;
                }
            }
        }

        public bool HasWarning
        {
            // True when a file already sits at the target path.
            get
            {
                return File.Exists(FullPath);
            }
        }
    }
}
