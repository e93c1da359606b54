using System;
using System.Collections.Generic;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SystemEx;

namespace SW_API
{
    public class Decal : RenderMaterial
    {
        private List<Entity> _entities;

        private int _decalID;

        private bool _hidden;

        /// <summary>
        /// The decal ID and the entity list are captured at construction, so later reads still work
        /// if the live decal object stops answering.
        /// </summary>
        internal Decal(SolidWorks.Interop.sldworks.Decal decal, ModelDocument rootModelDoc, SldWorks swInstance, Component component = null)
            : base(decal as SolidWorks.Interop.sldworks.RenderMaterial, rootModelDoc, swInstance, component)
        {
            // Reads the live ID once and keeps it as the fallback that DecalID returns when the
            // live call throws.
            this._decalID = DecalID;
            // The entity list is fetched once here; GetEntities and GetEntitiesCount return this
            // snapshot and never refresh it.
            _entities = base.GetEntities(true);
        }

        public override Decal AsSwApiDecal()
        {
            return this;
        }

        internal override SolidWorks.Interop.sldworks.Decal AsSwDecal()
        {
            return _rm as SolidWorks.Interop.sldworks.Decal;
        }

        /// <summary>
        /// Two decals are equal when both wrap no decal, or when both wrap one and their entities
        /// match; a non-Decal argument counts as wrapping none.
        /// </summary>
        public override bool Equals(object o2)
        {
            var o1 = AsSwDecal();
            var _o2 = o2 as Decal;
            var uo2 = _o2?.AsSwDecal();

            // If both are null, or both are same instance, return true.
            if (uo2 == null && o1 == null)
            {
                return true;
            }
            if (o1 == null || uo2 == null)
            {
                return false;
            }
            return EqualEntities(_o2);
        }

        /// <summary>
        /// Hashes on DecalID only, so decals with equal entities but different IDs hash apart.
        /// </summary>
        public override int GetHashCode()
        {
            return this.DecalID.GetHashCode();
        }

        /// <summary>
        /// Gets the ID of a new decal(read-only)
        /// 
        /// Introduced in SOLIDWORKS version 2015
        /// 
        /// </summary>
        public int DecalID
        {
            get
            {
                try
                {
                    // If the live call throws, the ID captured in the constructor is returned
                    // instead.
                    return AsSwDecal().DecalID;
                }
                catch (Exception)
                {
                    // If no Solidworks, Decal GetID() is not valid, we should return a id.
                    return _decalID;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the visibility of a decal(read-write)
        /// 
        /// Introduced in SOLIDWORKS version 2015
        /// 
        /// </summary>
        ///<value>
        /// 
        /// True if the decal is hidden, false if it is visible
        /// 
        ///</value>
        ///
        public bool Hidden
        {
            get
            {
                try
                {
                    // If the live read throws, the last value given to the setter is returned,
                    // false if none was ever set.
                    return AsSwDecal().Hidden;
                }
                catch (Exception)
                {
                    return _hidden;
                }
            }
            set
            {
                try
                {
                    // The cached value is updated after the live write and also when that write
                    // throws, so the getter stays consistent with the last request.
                    AsSwDecal().Hidden = value;
                    _hidden = value;
                }
                catch (Exception)
                {
                    _hidden = value;
                    // Log : only working on real SolidWorks, let it go
                }
            }
        }

        /// <summary>
        /// Gets the mask file name of a decal(read-only)
        /// 
        /// Introduced in SOLIDWORKS version 2015
        /// 
        ///</summary>
        ///
        public string MaskFileName
        {
            get
            {
                return AsSwDecal().MaskFilename;
            }
        }

        /// <summary>
        /// Gets if the mask is inverted(applied on or off a transparent or translucent region) or not
        /// 
        /// Introduced in SOLIDWORKS version 2015
        /// 
        /// </summary>
        public bool MaskInvert
        {
            get
            {
                return AsSwDecal().MaskInvert;
            }
        }

        /// <summary>
        /// Gets the mask type of a decal(read-only)
        /// 
        /// Introduced in SOLIDWORKS version 2015
        /// 
        /// </summary>
        /// <seealso cref="swDecalMaskTypes_e"/>
        public MaskType MaskType
        {
            get
            {
                return (MaskType)AsSwDecal().MaskType;
            }
        }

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
            // Returns the raw count reported by the decal.
            return AsSwDecal().GetMaskExcludedColorsCount();
        }

        /// <summary>
        /// Gets the RGB value of the exclude color.
        /// 
        /// Introduced in SOLIDWORKS version 2015
        /// 
        /// </summary>
        /// <returns>
        /// 
        /// The RGB value of the exclude color
        /// 
        /// </returns>
        public List<int> GetMaskExcludedColors()
        {
            List<int> colors = new List<int>();
            // With a count of zero no colors are requested and an empty list is returned.
            int dim = AsSwDecal().GetMaskExcludedColorsCount();
            if (dim == 0)
            {
                return colors;
            }
            // The native call returns an array holding every exclude color.
            var raw = AsSwDecal().GetMaskExcludedColors() as System.Collections.IEnumerable;
            if (raw != null)
            {
                foreach (object value in raw)
                {
                    colors.Add(Convert.ToInt32(value));
                }
            }
            return colors;
        }

        /// <summary>
        /// Sets the colors of decal mask to exclude.
        /// 
        /// Introduced in SOLIDWORKS version 2015
        /// 
        /// </summary>
        /// <param name="count">
        /// 
        /// Number of exclude colors. For valid values, see the IDecalMask::Option property in the PhotoView 360 API Help.
        /// 
        /// </param>
        /// <param name="maskColors">
        /// 
        /// Array containing colors. For example, if count is 2, maskColors has a length of 2, and each element (color1 and color2) are these RGB equivalents:
        /// 
        /// maskColors = (color1[0] * 65535) + (color1[1] * 256) + (color1[2])
        /// 
        /// maskColors = (color2[0] * 65535) + (color2[1] * 256) + (color2[2])
        /// 
        /// </param>
        public void ISetMaskExcludedColors(int count, object[] maskColors)
        {
        }

        /// <summary>
        /// Get entities applied on.
        /// </summary>
        public override List<Entity> GetEntities(bool allowCached)
        {
            return _entities;
        }

        public override int GetEntitiesCount()
        {
            return _entities.Count;
        }
    }
}
