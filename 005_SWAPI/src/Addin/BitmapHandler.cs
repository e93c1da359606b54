/*
 * Thin wrapper over the SolidWorksTools bitmap handler, which writes a named resource bitmap from
 * an assembly to a file and returns the resulting path string.
 */
using System;
using System.IO;
using System.Reflection;

namespace SW_API.Addin
{
    public class BitmapHandler : IDisposable
    {
        internal SolidWorksTools.File.BitmapHandler _bitmapHandler;

        internal BitmapHandler(SolidWorksTools.File.BitmapHandler bitmapHandler)
        {
            _bitmapHandler = bitmapHandler;
        }

        public void Dispose()
        {
            // Disposes the inner handler and drops the reference, after which this wrapper holds
            // null.
            _bitmapHandler.Dispose();
            _bitmapHandler = null;
        }

        public BitmapHandler()
        {
            _bitmapHandler = new SolidWorksTools.File.BitmapHandler();
        }

        public string CreateFileFromResourceBitmap(string bitmapName, Assembly callingAssembly)
        {
            return _bitmapHandler.CreateFileFromResourceBitmap(bitmapName, callingAssembly);
        }
    }
}
