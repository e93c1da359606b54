using EPDM.Interop.epdm;

namespace PDM_API
{
    public class PdmFolder
    {
        internal IEdmFolder5 _folder;

        public PdmFolder(IEdmFolder5 folder)
        {
            _folder = folder;
        }

        public int ID
        {
            get { return _folder.ID; }
        }

        /// <summary>
        /// Adds a copy of the file's latest version to this folder, under destName when given.
        /// </summary>
        public PdmFile Copy(PdmFile file, string destName)
        {
            return new PdmFile(_folder.AddFile(file.GetLocalPath(), destName));
        }

        public void RenameTo(string newName)
        {
            _folder.Rename(newName);
        }
    }
}
