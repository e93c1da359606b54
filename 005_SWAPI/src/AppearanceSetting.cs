/*
 * Wraps a SolidWorks appearance setting and forwards each property read and write directly to the
 * held COM object, with no caching. Two wrappers are equal only when they wrap the very same COM
 * object. setPropertiesFrom copies the eleven forwarded properties from another wrapper through
 * these setters.
 */
using System;
using System.Drawing;

namespace SW_API
{
    public class AppearanceSetting
    {
        /// <summary>
        /// Set only by the constructor here and stored as given, so it may be null.
        /// </summary>
        internal SolidWorks.Interop.sldworks.AppearanceSetting _asettings;
        internal AppearanceSetting(SolidWorks.Interop.sldworks.AppearanceSetting asettings)
        {
            _asettings = asettings;
        }

        public int Color
        {
            get => _asettings.Color;
            set => _asettings.Color = value;
        }

        public bool BlurryReflection
        {
            get => _asettings.BlurryReflection;
            set => _asettings.BlurryReflection = value;
        }

        public double Diffuse
        {
            get => _asettings.Diffuse;
            set => _asettings.Diffuse = value;
        }

        public bool DoubleSided
        {
            get => _asettings.DoubleSided;
            set => _asettings.DoubleSided = value;
        }

        public double Luminous
        {
            get => _asettings.Luminous;
            set => _asettings.Luminous = value;
        }

        public double Reflection
        {
            get => _asettings.Reflection;
            set => _asettings.Reflection = value;
        }

        public double RoundSharpEdges
        {
            get => _asettings.RoundSharpEdges;
            set => _asettings.RoundSharpEdges = value;
        }

        public double Specular
        {
            get => _asettings.Specular;
            set => _asettings.Specular = value;
        }

        public int SpecularColor
        {
            get => _asettings.SpecularColor;
            set => _asettings.SpecularColor = value;
        }
        public double SpecularSpread
        {
            get => _asettings.SpecularSpread;
            set => _asettings.SpecularSpread = value;
        }
        public double Transparent
        {
            get => _asettings.Transparent;
            set => _asettings.Transparent = value;
        }
        public override bool Equals(Object o2)
        {
            // Any argument that is not an AppearanceSetting yields null here, the same as a
            // wrapper holding null.
            var other = (o2 as AppearanceSetting)?._asettings;

            if (other == null && this._asettings == null)
                return true;
            if (this._asettings == null | other == null)
                return false;
            // Both sides are interface references, so this is a reference comparison. Two wrappers
            // match only when they hold the same COM object, not merely equal settings.
            if (this._asettings != other)
                return false;

            return true;
        }
        public override int GetHashCode()
        {
            // Equal wrappers hold the same object and so read the same Color, which keeps hash
            // codes consistent. With a null wrapped object this read throws.
            return Color.GetHashCode();
        }
        public void setPropertiesFrom(AppearanceSetting asettings) 
        {
            // Each line reads one property from the source and writes it at once, so a failure
            // partway leaves the earlier properties already copied. A null argument throws on the
            // first read.
            Color = asettings.Color;
            BlurryReflection = asettings.BlurryReflection;
            Diffuse = asettings.Diffuse;
            DoubleSided = asettings.DoubleSided;
            Luminous = asettings.Luminous;
            Reflection = asettings.Reflection;
            RoundSharpEdges = asettings.RoundSharpEdges;
            Specular = asettings.Specular;
            SpecularColor = asettings.SpecularColor;
            SpecularSpread = asettings.SpecularSpread;
            Transparent = asettings.Transparent;
        }
    }
}
