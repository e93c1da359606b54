// Stands in for the CAD host's appearances (SolidWorks.Interop.sldworks): render materials, decals, textures
// and display states. None is modelled: the members do nothing and return defaults.
using System;
using System.Collections.Generic;

// Members the tree calls whose results no job reads: they do nothing and return the default.
namespace SolidWorks.Interop.sldworks
{
    public partial class AppearanceSetting
    {
        public bool BlurryReflection { get; set; }
        public int Color { get; set; }
        public double Diffuse { get; set; }
        public bool DoubleSided { get; set; }
        public double Luminous { get; set; }
        public double Reflection { get; set; }
        public double RoundSharpEdges { get; set; }
        public double Specular { get; set; }
        public int SpecularColor { get; set; }
        public double SpecularSpread { get; set; }
        public double Transparent { get; set; }
    }
    public partial class Decal : IDecal
    {
        public int DecalID { get; set; }
        public bool Hidden { get; set; }
        public object GetMaskExcludedColors() => default;
        public string MaskFilename { get; set; }
        public bool MaskInvert { get; set; }
        public int MaskType { get; set; }
    }
    public partial class DisplayStateSetting
    {
        public dynamic Entities { get; set; }
        public int GetEntityCount() => default;
        public int GetNameCount() => default;
        public dynamic Names { get; set; }
        public int Option { get; set; }
        public bool PartLevel { get; set; }
        public bool RemoveAppearance { get; set; }
    }
    public partial class FaceDecalProperties
    {
    }
    public partial class IDecal : RenderMaterial
    {
        public int GetMaskExcludedColorsCount() => default;
    }
    public partial class RenderMaterial
    {
        /// <summary>
        /// AddEntity stores nothing and always reports false here, whereas SolidWorks applies the
        /// render material to the entity and reports success. GetEntities and GetEntitiesCount
        /// likewise always give null and 0.
        /// </summary>
        public bool AddEntity(object obj) => default;
        public double Ambient { get; set; }
        public double AnisotropicBias { get; set; }
        public double AnisotropicCylinderDistance { get; set; }
        public double AnisotropicFloorHeight { get; set; }
        public double Brightness { get; set; }
        public double BumpAmplitude { get; set; }
        public double BumpBlend { get; set; }
        public int BumpDetail { get; set; }
        public int BumpMap { get; set; }
        public double BumpRadius { get; set; }
        public double BumpRoughHigh { get; set; }
        public double BumpRoughLow { get; set; }
        public double BumpScale { get; set; }
        public double BumpSharpness { get; set; }
        public string BumpTextureFilename { get; set; }
        public bool BumpUseMappingScale { get; set; }
        public bool CausticsCast { get; set; }
        public bool CausticsReceive { get; set; }
        public int ColorForm { get; set; }
        public double DensityOfHoles { get; set; }
        public double Diffuse { get; set; }
        public double Direction1RotationAngle { get; set; }
        public double Direction2RotationAngle { get; set; }
        public bool DoubleSided { get; set; }
        public double Emission { get; set; }
        public string FileName { get; set; }
        public bool FitHeight { get; set; }
        public bool FitWidth { get; set; }
        public bool FixedAspectRatio { get; set; }
        /// <summary>
        /// GetCenterPoint2 and the U and V direction getters always give zeros, and
        /// SetCenterPoint2, SetUDirection2 and SetVDirection2 ignore their arguments, so a value
        /// that is set is never read back. SolidWorks keeps this mapping geometry and returns it.
        /// </summary>
        public void GetCenterPoint2(out double x, out double y, out double z) { x = default; y = default; z = default; }
        public dynamic GetEntities() => default;
        public int GetEntitiesCount() => default;
        public object GetLinkedDisplayStates() => default;
        public void GetMaterialIds(out int r1, out int r2) { r1 = default; r2 = default; }
        public void GetUDirection2(out double x, out double y, out double z) { x = default; y = default; z = default; }
        public void GetVDirection2(out double x, out double y, out double z) { x = default; y = default; z = default; }
        public bool GlobalIlluminationCast { get; set; }
        public bool GlobalIlluminationReceive { get; set; }
        public double Glossy { get; set; }
        public double Height { get; set; }
        public bool HeightMirror { get; set; }
        public bool IgnoreMissingFile { get; set; }
        public int IlluminationShaderType { get; set; }
        public double IndexOfRefraction { get; set; }
        public bool LinkToFile { get; set; }
        public int MappingType { get; set; }
        public int MaterialID { get; set; }
        public double MetallicAmplitude { get; set; }
        public int MetallicFlakeMaterial { get; set; }
        public double MetallicMix { get; set; }
        public double MetallicRoughness { get; set; }
        public double MetallicScale { get; set; }
        public double NSamples { get; set; }
        public int ObjectAreaLight { get; set; }
        public double PatternScale { get; set; }
        public int PrimaryColor { get; set; }
        public int ProjectionReference { get; set; }
        public double Reflectivity { get; set; }
        public void RemoveAllEntities() { }
        public double RotationAngle { get; set; }
        public double Roughness { get; set; }
        public double RoundSharpEdges { get; set; }
        public int SecondaryColor { get; set; }
        public void SetCenterPoint2(double cX, double cY, double cZ) { }
        public void SetUDirection2(double uX, double uY, double uZ) { }
        public void SetVDirection2(double vX, double vY, double vZ) { }
        public double Specular { get; set; }
        public int SpecularColor { get; set; }
        public int TertiaryColor { get; set; }
        public string TextureFilename { get; set; }
        public string ToonShaderTextureFilename { get; set; }
        public double Translucency { get; set; }
        public double Transparency { get; set; }
        public int TransparencyMappingShaderType { get; set; }
        public double Width { get; set; }
        public bool WidthMirror { get; set; }
        public double XPosition { get; set; }
        public double YPosition { get; set; }
    }
    public partial class Texture
    {
    }
}
