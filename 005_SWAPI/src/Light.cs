/*
 * Wraps a SolidWorks light feature and keeps its settings in plain properties that can be edited
 * and written back. SetProperties reads the 19-value light property array, the sun position values
 * and the advanced sun values from a model document, using the light's ID. ApplyProperties writes
 * the same fields back in the same slot order. Clone copies the cached values onto a new wrapper
 * around the same COM light, and Equals compares the underlying COM objects rather than the cached
 * values.
 */
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using SystemEx;

namespace SW_API
{
    public class Light : Feature, ICloneable
    {
        /// <summary>
        /// Yields null when the wrapped COM object is not a light; ID and Equals both go through
        /// this cast.
        /// </summary>
        protected SolidWorks.Interop.sldworks.Light _light => ComObject as SolidWorks.Interop.sldworks.Light;

        public int ID
        {
            // Every light-source call on the model document in SetProperties and ApplyProperties
            // addresses the light by this ID.
            get => _light.GetID();
        }

        public string SourceName { get; set; } = null;

        public string UserName { get; set; } = null;

        public int FeatureID { get; internal set; }

        public LightType Type { get; set; }
        public double Intensity { get; set; } = 0d;
        /// <summary>
        /// Packed RGB with red in the low byte, then green, then blue; SetProperties also fills the
        /// top byte with 0xff.
        /// </summary>
        public int Color { get; set; } = 0;
        public Vector3 Position { get; set; } = null;
        public Vector3 Direction { get; set; } = null;
        public double ConeAngle { get; set; } = 0d;
        /// <summary>
        /// Holds slots 12 to 14 of the property array, so at least three entries are expected.
        /// </summary>
        public double[] Falloff { get; set; } = null;
        public double Ambient { get; set; } = 0d;
        public double Specular { get; set; } = 0d;
        public bool Disabled { get; set; } = false;
        public double SpotExponent { get; set; } = 0d;
        public bool EnabledInPV { get; set; } = false;
        public double PVBrightness { get; set; } = 0d;
        public bool PVShadowEnabled { get; set; } = false;
        public double PVShadowQuality { get; set; } = 0d;
        public double PVShadowSoftness { get; set; } = 0d;
        public double PVSoftEdge { get; set; } = 0d;
        public double PVSpotLightRadius { get; set; } = 0d;
        public double PVPointLightRadius { get; set; } = 0d;

        public Vector3 NorthDirection;
        public string DateTime;
        public double NorthLatitude = 0d;
        public double EastLongitude = 0d;
        public double TimeZone = 0d;

        public double Haze;
        public double SunDiameter;
        public int GroundAlbedo;
        public double SkyGamma;


        internal Light(SolidWorks.Interop.sldworks.Light light, SldWorks swInstance)
            : base(light as SolidWorks.Interop.sldworks.Feature, swInstance, ReleaseMode.RM_RELEASE)
        {
        }

        /// <summary>
        /// Position, Direction and Falloff start out null and must be set first, for example by
        /// SetProperties. The array slots must stay in the order SetProperties reads them.
        /// </summary>
        public void ApplyProperties(ModelDocument modelDoc)
        {
            double[] dis = new double[19];
            ((int)Type).Pack(0, out double ltype);
            dis[0] = ltype;
            dis[1] = Intensity;
            // Each channel is scaled to 0..1, so Color 0x0000FF gives red 1.0, green 0 and blue 0;
            // the top byte is dropped.
            dis[2] = (Color & 0xff) / 255.0;
            dis[3] = ((Color>>8) & 0xff) / 255.0;
            dis[4] = ((Color>>16) & 0xff) / 255.0;
            dis[5] = Position.X;
            dis[6] = Position.Y;
            dis[7] = Position.Z;
            dis[8] = Direction.X;
            dis[9] = Direction.Y;
            dis[10] = Direction.Z;
            dis[11] = ConeAngle;
            dis[12] = Falloff[0];
            dis[13] = Falloff[1];
            dis[14] = Falloff[2];
            dis[15] = Ambient;
            dis[16] = Specular;
            (Disabled ? 1 : 0).Pack(0, out double disabled);
            dis[17] = disabled;
            dis[18] = SpotExponent;
            modelDoc._modelDoc.set_LightSourcePropertyValues(ID, dis);

            // A missing north direction is sent as a zero vector.
            var nd = NorthDirection != null ? _swInstance.MathUtility.CreateVector(new double[] { NorthDirection.X, NorthDirection.Y, NorthDirection.Z }) : _swInstance.MathUtility.CreateVector(new double[3]);
            modelDoc._modelDoc.Extension.SetSunLightSourcePropertyValues(nd._mathVector, NorthLatitude, EastLongitude, TimeZone, DateTime);
            modelDoc._modelDoc.Extension.SetSunLightAdvancedPropertyValues(Haze, SunDiameter, GroundAlbedo, SkyGamma);
        }

        public void SetProperties(ModelDocument modelDoc, int featureId)
        {
            dynamic prop = modelDoc._modelDoc.get_LightSourcePropertyValues(ID);

            SourceName = modelDoc._modelDoc.GetLightSourceName(ID);
            UserName = modelDoc._modelDoc.get_LightSourceUserName(ID);
            FeatureID = featureId;

            // Slots 0 and 17 go through Unpack.AsInt, just as ApplyProperties writes them through
            // Pack.
            Type = (LightType)Unpack.AsInt(prop[0]);
            Intensity = prop[1];
            // Reverses the channel split and forces alpha to 0xff, so 1.0, 0, 0 gives 0xFF0000FF,
            // which is -16776961 as an int. Each channel is truncated, so 0.999 gives 254 rather
            // than 255.
            Color = (int)(((int)(prop[2] * 255)) + ((int)(prop[3] * 255) << 8) + ((int)(prop[4] * 255) << 16) + (0xff << 24));
            Position = new Vector3(prop[5], prop[6], prop[7]);
            Direction = new Vector3(prop[8], prop[9], prop[10]);
            ConeAngle = prop[11];
            Falloff = new double[3] { prop[12], prop[13], prop[14] };
            Ambient = prop[15];
            Specular = prop[16];
            Disabled = Unpack.AsInt(prop[17]) != 0;
            SpotExponent = prop[18];

            modelDoc._modelDoc.Extension.GetSunLightSourcePropertyValues(out SolidWorks.Interop.sldworks.MathVector nd, out NorthLatitude, out EastLongitude, out TimeZone, out DateTime);
            modelDoc._modelDoc.Extension.GetSunLightAdvancedPropertyValues(out Haze, out SunDiameter, out GroundAlbedo, out SkyGamma);

            // A null vector from the API leaves NorthDirection null, and ApplyProperties then
            // sends a zero vector.
            NorthDirection = nd != null ? nd.ToVector3() : null;
        }

        public override bool Equals(object o2)
        {
            var p1 = _light;
            var p2 = (o2 as Light)?._light;

            if (p1 == null && p2 == null) return true;
            // One null and one non-null COM object count as unequal, which includes the case where
            // o2 is not a Light.
            if (p1 == null | p2 == null) return false;

            // Identity is decided by IsSame on the COM objects, not by the cached property values.
            if (!_swInstance.IsSame(p1, p2)) return false;

            return true;
        }

        public override int GetHashCode()
        {
            // A constant keeps the hash consistent with Equals, which uses nothing that could be
            // hashed here; hashed collections then rely on Equals for every key.
            return 0;
        }

        public object Clone()
        {
            // The clone wraps the same COM light as this instance.
            Light ret = new Light(_light, _swInstance);
            ret.SourceName = SourceName;
            ret.UserName = UserName;
            ret.FeatureID = FeatureID;
            ret.Type = Type;
            ret.Intensity = Intensity;
            ret.Color = Color;
            ret.Position = Position;
            ret.Direction = Direction;
            ret.ConeAngle = ConeAngle;
            // Falloff gets a fresh three-element array and must not be null here, while the
            // Position, Direction and NorthDirection references are shared with the original.
            ret.Falloff = new double[3] { Falloff[0], Falloff[1], Falloff[2] };
            ret.Ambient = Ambient;
            ret.Specular = Specular;
            ret.Disabled = Disabled;
            ret.SpotExponent = SpotExponent;
            ret.EnabledInPV = EnabledInPV;
            ret.PVBrightness = PVBrightness;
            ret.PVShadowEnabled = PVShadowEnabled;
            ret.PVShadowQuality = PVShadowQuality;
            ret.PVShadowSoftness = PVShadowSoftness;
            ret.PVSoftEdge = PVSoftEdge;
            ret.PVSpotLightRadius = PVSpotLightRadius;
            ret.PVPointLightRadius = PVPointLightRadius;
            ret.NorthDirection = NorthDirection;
            ret.DateTime = DateTime;
            ret.NorthLatitude = NorthLatitude;
            ret.EastLongitude = EastLongitude;
            ret.TimeZone = TimeZone;
            ret.Haze = Haze;
            ret.SunDiameter = SunDiameter;
            ret.GroundAlbedo = GroundAlbedo;
            ret.SkyGamma = SkyGamma;
            return ret;
        }
    }
}
