using System;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SW_API;

namespace SW_API
{
    /// <summary>
    /// 
    /// Defines Decal attributes or properties that apply to Decal objects.
    /// 
    /// </summary>
    [Clsid("263f0ff6-4c7e-477a-b0ae-49ee41e43351")]
    public class ComDecal : ComObject
    {
        public ComDecal() { }

        /// <summary>
        /// Gets the number of exclude colors for a decal mask
        /// 
        /// Introduced in SOLIDWORKS version 2015
        /// 
        /// </summary>
        /// <returns>
        /// 
        /// The number of exclude colors
        /// 
        /// </returns>
        /// 
        /// <remarks>
        /// 
        /// For the valid range of number of exclude colors, refer to IDecalMask::Option property in PhotoView 360 API Help
        /// 
        /// </remarks>
        public int GetMaskExcludedColorsCount()
        {
            // The cast is tried once and reused; the null check guards against the wrapped COM
            // object not exposing IDecal.
            IDecal @interface = Unknown as IDecal;
            if ((Unknown as IDecal) == null)
            {
                // A wrong interface is reported as an ApplicationException rather than surfacing
                // later as a NullReferenceException.
                throw new ApplicationException("ComDecal doesn't support interface IDecal");
            }           
            return @interface.GetMaskExcludedColorsCount();
        }
    }
}
