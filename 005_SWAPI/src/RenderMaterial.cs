using SystemEx;
using SolidWorks.Interop.sldworks;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SW_API
{
    /// <summary>
    /// Equivalent of <see cref="SolidWorks.Interop.sldworks.RenderMaterial"/>.
    /// </summary>
    public class RenderMaterial
    {
        /// <summary>
        /// The level of the material: root of an assembly, part level material in an assembly, component level material.
        /// </summary>
        public enum MaterialLevel
        {
            /// <summary>
            /// A "part level" material in an assembly: the root node of the assembly.
            /// </summary>
            ML_ASSEMBLY_ROOT,

            /// <summary>
            /// A "part level" material in an assembly: the component node of the assembly.
            /// </summary>
            ML_ASSEMBLY_COMPONENT,

            /// <summary>
            /// A "part level" material in an assembly: a part-level node of the assembly.
            /// </summary>
            ML_ASSEMBLY_PART_LEVEL,

            /// <summary>
            /// A "part level" material in an assembly: a subassembly-level node of the assembly.
            /// </summary>
            ML_ASSEMBLY_ASSEMBLY_LEVEL,

            /// <summary>
            /// A material in a part.
            /// </summary>
            ML_PART,

            /// <summary>
            /// Unknown or failed to identify.
            /// </summary>
            ML_UNKNOWN,
        };

        /// <summary>
        /// The hierarchy level of the entities in this material.
        /// </summary>
        public enum HierarchyLevel
        {
            /// <summary>
            /// The root node of the model.
            /// </summary>
            HL_ASSEMBLY_ROOT,

            /// <summary>
            /// A component node of an assembly model.
            /// </summary>
            HL_COMPONENT,

            /// <summary>
            /// A face entity.
            /// </summary>
            HL_FACE,

            /// <summary>
            /// A feature entity.
            /// </summary>
            HL_FEATURE,

            /// <summary>
            /// A body entity.
            /// </summary>
            HL_BODY,

            /// <summary>
            /// A part or subassembly document.
            /// </summary>
            HL_PART,

            /// <summary>
            /// For backwards source compatiblity
            /// </summary>
            HL_SUBASSEMBLY = HL_PART,

            /// <summary>
            /// Unknown level.
            /// </summary>
            HL_UNKNOWN,
        };

        /// <summary>
        /// The texture mapping types.
        /// </summary>
        public enum TextureMappingType
        {
            /// <summary>
            /// On surface.
            /// </summary>
            MT_SURFACE,

            /// <summary>
            /// Projected onto sketch plane.
            /// </summary>
            MT_PROJECTION,

            /// <summary>
            /// Wrapped spherically.
            /// </summary>
            MT_SPHERICAL,

            /// <summary>
            /// Wrapped cylindrically.
            /// </summary>
            MT_CYLINDRICAL,

            /// <summary>
            /// Automatic.
            /// </summary>
            MT_AUTOMATIC,
        };

        internal SolidWorks.Interop.sldworks.RenderMaterial _rm;
        private SldWorks _swInstance;
        public bool IsComponentLevelMaterial { get; private set; } = false;
        /// <summary>
        /// Return an equivalent <see cref="Decal"/> object, in case the material is a decal.
        /// </summary>
        /// <returns></returns>
        public virtual Decal AsSwApiDecal()
        {
            // The base material is not a decal; a decal type can return itself here.
            return null;
        }

        /// <summary>
        /// Return an equivalent <see cref="SolidWorks.Interop.sldworks.Decal"/> object, in case the material is a decal.
        /// </summary>
        /// <returns></returns>
        internal virtual SolidWorks.Interop.sldworks.Decal AsSwDecal()
        {
            // Returns null for non-decal materials, matching AsSwApiDecal.
            return null;
        }

        /// <summary>
        /// In an assembly, associates this material to a component.
        /// </summary>
        public Component Component { get; set; }

        /// <summary>
        /// In an assembly, if set it will load the corresponding referenced configuration of the component before using this material.
        /// </summary>
        public string ReferencedConfiguration;
        /// <summary>
        /// This flag is only stored here and is not read anywhere in this class.
        /// </summary>
        public bool IsComponentChildMaterial { get; set; }

        /// <summary>
        /// Root model document.
        /// </summary>
        public ModelDocument RootModelDocument { get; set; }

        /// <summary>
        /// The material level.
        /// </summary>
        public MaterialLevel Level { get; private set; }

        /// <summary>
        /// The hierarchy level.
        /// </summary>
        public HierarchyLevel Hierarchy { get; private set; }

        /// <summary>
        /// Display name of the material.
        /// </summary>
        public string DisplayName { get; private set; }
        /// <summary>
        /// This is a fallback copy of the colour form, used when the native property cannot be read
        /// or written.
        /// </summary>
        private int _colorForm;
        /// <summary>
        /// Underlying material interface.
        /// </summary>
        /// <param name="renderMaterial"></param>
        /// <param name="rootModelDoc"></param>
        /// <param name="swInstance"></param>
        /// <param name="component"></param>
        internal RenderMaterial(SolidWorks.Interop.sldworks.RenderMaterial renderMaterial, ModelDocument rootModelDoc, SldWorks swInstance, Component component = null)
        {
            _swInstance = swInstance;
            _rm = renderMaterial;
            RootModelDocument = rootModelDoc;
            Component = component;
            DisplayName = GetDisplayName();

            // Level and Hierarchy are decided by the first attached entity only; later entities
            // are not inspected. When the Entities cache is already set, that cached list is used
            // instead of a fresh read.
            var entites = GetEntitiesPrivate(true);
            // In an assembly without a component, the material is treated as sitting on the
            // assembly root, whatever entities it carries.
            if (rootModelDoc.IsAssembly)
            {
                if (component == null)
                {
                    Level = MaterialLevel.ML_ASSEMBLY_ROOT;
                    Hierarchy = HierarchyLevel.HL_ASSEMBLY_ROOT;
                }
                else
                {
                    // When a component is given but no entities are attached, the level cannot be
                    // determined and both values stay unknown.
                    if (entites.Count == 0)
                    {
                        Level = MaterialLevel.ML_UNKNOWN;
                        Hierarchy = HierarchyLevel.HL_UNKNOWN;
                    }
                    else
                    {
                        // The component test comes first, so an entity that is a component is
                        // never classified by the assembly, face, feature, body or part tests
                        // below.
                        if (entites[0].IsComponent())
                        {
                            Level = MaterialLevel.ML_ASSEMBLY_COMPONENT;
                            Hierarchy = HierarchyLevel.HL_COMPONENT;
                        }
                        else if (entites[0].IsAssembly())
                        {
                            Level = MaterialLevel.ML_ASSEMBLY_ASSEMBLY_LEVEL;
                            // A subassembly-level material reports HL_PART because HL_SUBASSEMBLY
                            // shares the same value.
                            Hierarchy = HierarchyLevel.HL_PART;
                        }
                        else
                        {
                            Level = MaterialLevel.ML_ASSEMBLY_PART_LEVEL;
                            if (entites[0].IsFace())
                            {
                                Hierarchy = HierarchyLevel.HL_FACE;
                            }
                            else if (entites[0].IsFeature())
                            {
                                Hierarchy = HierarchyLevel.HL_FEATURE;
                            }
                            else if (entites[0].IsBody())
                            {
                                Hierarchy = HierarchyLevel.HL_BODY;
                            }
                            else if (entites[0].IsPart())
                            {
                                Hierarchy = HierarchyLevel.HL_PART;
                            }
                            else
                            {
                                Hierarchy = HierarchyLevel.HL_UNKNOWN;
                            }
                        }
                    }
                }
            }
            else
            {
                // Outside an assembly, every material is ML_PART and only the hierarchy depends on
                // the first entity.
                Level = MaterialLevel.ML_PART;
                if (entites.Count == 0)
                {
                    Hierarchy = HierarchyLevel.HL_UNKNOWN;
                }
                else if (entites[0].IsFace())
                {
                    Hierarchy = HierarchyLevel.HL_FACE;
                }
                else if (entites[0].IsFeature())
                {
                    Hierarchy = HierarchyLevel.HL_FEATURE;
                }
                else if (entites[0].IsBody())
                {
                    Hierarchy = HierarchyLevel.HL_BODY;
                }
                else if (entites[0].IsPart())
                {
                    Hierarchy = HierarchyLevel.HL_PART;
                }
                else
                {
                    Hierarchy = HierarchyLevel.HL_UNKNOWN;
                }
            }
            if (entites.Count > 0)
            {
                // IsComponentLevelMaterial keeps its default of false when no entity is attached.
                IsComponentLevelMaterial = entites[0].IsComponentLevel();
            }
            if (component != null)
            {
                // The referenced configuration is copied from the component when the material is
                // built, so later changes to the component are not reflected here.
                ReferencedConfiguration = component.ReferencedConfiguration;
            }
            
            // The ID is computed last, after the other fields are set. DeleteMaterial and the hash
            // code both rely on it.
            ID = GetID();
        }

        /// <summary>
        /// Delete the material.
        /// </summary>
        /// <returns></returns>
        public bool DeleteMaterial()
        {
            if (Component != null && Level != MaterialLevel.ML_ASSEMBLY_COMPONENT)
            {
                // A part-level material is deleted through the component's own document, and any
                // other material, component-level included, through the root document, matching
                // the document that owns it.
                return Component.ModelDocument.DeleteRenderMaterial(ID);
            }
            else
            {
                return RootModelDocument.DeleteRenderMaterial(ID);
            }
        }
        private string GetDisplayName()
        {            
            // The "<SystemTexture>" placeholder is replaced with the application's data folder
            // before the folder and extension are stripped, so the display name is only the bare
            // file name. A path like "<SystemTexture>\metal\steel.p2m" gives "steel".
            return Path.GetFileNameWithoutExtension(_rm.FileName.Replace("<SystemTexture>", _swInstance.GetDataFolder()));
        }
        
        /// <summary>
        /// Shortened version of <see cref="GetFileName(ulong)"/>, which will not include the material ID number.
        /// </summary>
        /// <returns></returns>
        public string GetPartialFileName()
        {            
            return GetFileNameWoExt() + "@";
        }
        private string GetFileNameWoExt()
        {
            // Component and part-level names start with Component.IDString, so Component must be
            // set for these two levels.
            if (Level == MaterialLevel.ML_ASSEMBLY_COMPONENT)
            {
                return Component.IDString;
            }
            if (Level == MaterialLevel.ML_ASSEMBLY_PART_LEVEL)
            {
                return Component.IDString + "@part";
            }
            // Root, assembly-level, part and unknown levels all share the "@root" prefix.
            return "@root";
        }
        public string GetFileName(ulong id)
        {
            var middleTag = "@" + id.ToString() + ".osgt";
            return GetFileNameWoExt() + middleTag;
        }
        public bool EqualEntities(object o2)
        {
            var rm2 = o2 as RenderMaterial;
            if (rm2 == null)
                return false;
            // The counts come from the live native list, while the entities compared below may
            // come from the cache.
            if (GetEntitiesCount() != rm2.GetEntitiesCount())
                return false;
            if (GetEntitiesCount() == 0)
                return true;
            var e1 = GetEntities(true);
            var e2 = rm2.GetEntities(true);
            // The comparison is order-sensitive: the same entities attached in a different order
            // compare as unequal.
            for (var i=0; i<e1.Count(); ++i)
            {
                if (!_swInstance.IsSame(e1[i].AsNativeObject(), e2[i].AsNativeObject()))
                {
                    return false;
                }
            }
            // Entities alone are not enough; both materials must also belong to the same
            // component, or both have none.
            return _swInstance.IsSame(Component?._component, rm2?.Component?._component);
        }

        public bool EqualCorrespondingEntities(object o2)
        {
            // A material with no component has no context for mapping entities, so it never
            // matches here.
            if (Component == null)
                return false;
            var rm2 = o2 as RenderMaterial;
            if (rm2 == null)
                return false;

            if (GetEntitiesCount() != rm2.GetEntitiesCount())
                return false;
            if (GetEntitiesCount() == 0)
                return true;
            var e1 = GetEntities(true);
            var e2 = rm2.GetEntities(true);
            for (var i = 0; i < e1.Count(); ++i)
            {
                var c = e2[i];
                // Each entity of the other material is mapped into this material's component
                // context. When no corresponding entity exists, the entity itself is compared.
                var cc = Component.GetCorrespondingEntity(c);
                if (!_swInstance.IsSame(e1[i].AsNativeObject(), cc?.AsNativeObject() ?? c.AsNativeObject()))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Compares to another material.
        /// </summary>
        /// <param name="o2"></param>
        /// <returns></returns>
        public override bool Equals(object o2)
        {
            SolidWorks.Interop.sldworks.RenderMaterial rm1 = _rm,
                rm2 = (o2 as RenderMaterial)?._rm;
            if (rm1 == null && rm2 == null)
                return true;
            if (rm1 == null || rm2 == null)
                return false;
            // A direct match of the native objects short-circuits the check. Otherwise the ID must
            // match and the attached entities must be the same, in the same order.
            if (rm1.Equals(rm2))
                return true;
            if (ID != (o2 as RenderMaterial).ID)
                return false;
            return EqualEntities(o2);
        }
        public override int GetHashCode()
        {
            // The hash uses only the ID, so materials with different IDs always fall into
            // different buckets.
            return ID.GetHashCode();
        }

        public AppearanceSetting CreateAppearanceSettingFromShader()
        {
            var app = RootModelDocument.GetAppearanceSetting();
            // Colour forms 1 and 4 take the secondary colour, and forms 2 and 3 take the primary
            // colour. Any other form keeps the colour already in the setting returned by the
            // document.
            if (_rm.ColorForm == 1)
            {
                app.Color = _rm.SecondaryColor;
            } 
            else if (_rm.ColorForm == 2)
            {
                app.Color = _rm.PrimaryColor;
            }
            else if (_rm.ColorForm == 3)
            {
                app.Color = _rm.PrimaryColor;
            }
            else if (_rm.ColorForm == 4)
            {
                app.Color = _rm.SecondaryColor;
            }
            // Blurry reflection, double-sided and edge rounding are fixed values here and are not
            // read from the shader.
            app.BlurryReflection = false;
            app.Luminous = _rm.Emission;
            app.Reflection = _rm.Reflectivity;
            app.DoubleSided = true;
            app.RoundSharpEdges = 0;
            app.Diffuse = _rm.Diffuse;
            app.Specular = _rm.Specular;
            app.SpecularColor = _rm.SpecularColor;
            // The shader's roughness is used as the specular spread.
            app.SpecularSpread = _rm.Roughness;
            app.Transparent = _rm.Transparency;
            return app;
        }
        public DisplayStateSetting GetThisDisplayStateSettings()
        {
            Entity e = null;
            
            // Without an attached entity there is nothing to scope a display-state setting to, so
            // null is returned.
            if (_rm.GetEntitiesCount() > 0)
            {
                dynamic entities = _rm.GetEntities();
                e = new Entity(entities[0], _swInstance);
            }
            else
            {
                return null;
            }
            var m = RootModelDocument;
            // A part-level entity inside an assembly is addressed through the component's
            // document, not the root document.
            if (e.IsPartLevel() && RootModelDocument is AssemblyDocument)
            {
                m = Component.ModelDocument;
            }
            var d = m.GetThisDisplayStateSetting();
            if (d == null)
                return null;
            d.SetOneEntity(e);
            // Names is left as a one-slot array with no name filled in.
            d.Option = 1; // override
            d.Names = new string[1];
            d.PartLevel = e.IsPartLevel();
            return d;
        }
        public ModelDocument GetOwnerModelDoc()
        {
            Entity e = null;

            // This uses the same owner rule as GetThisDisplayStateSettings: the component document
            // for part-level entities in an assembly, otherwise the root. With no entities it
            // returns null.
            if (_rm.GetEntitiesCount() > 0)
            {
                dynamic entities = _rm.GetEntities();
                e = new Entity(entities[0], _swInstance);
            }
            else
            {
                return null;
            }
            var m = RootModelDocument;
            if (e.IsPartLevel() && RootModelDocument is AssemblyDocument)
            {
                m = Component.ModelDocument;
            }
            return m;
        }
        /// <summary>
        /// If this material is already attached to a display state, then this will update it.
        /// Returns true if it succeeds.
        /// </summary>
        /// <param name="pw1">Not used</param>
        /// <param name="pw2">Not used</param>
        /// <returns></returns>
        public bool Update(out int pw1, out int pw2)
        {
            pw1 = 0; pw2 = 0;
            var m = GetOwnerModelDoc();
            if (m == null)
                return false;
            // The material is re-added in append mode to the display states it is already linked
            // to, so the set of display states does not change.
            var mds = GetLinkedDisplayStates().ToArray();
            var b = m._modelDoc.Extension.AddDisplayStateSpecificRenderMaterial(_rm, 3 /* append */ , mds, out pw1, out pw2);
            return b;
        }

        public bool SetThisAppearanceSetting(AppearanceSetting asettings, DisplayStateSetting dss)
        {
            // A setting with no entity has no target, so nothing is written.
            if (dss.GetOneEntity() == null)
                return false;
            string configName = "";
            string displayName = "";
            var m = RootModelDocument;
            if (dss.PartLevel && RootModelDocument is AssemblyDocument)
            {
                // Since the part has been loaded (as suppressed), show the original configuration
                RootModelDocument.ActiveView.EnableGraphicsUpdate = false;
                // The currently active configuration and its first display state are recorded
                // before switching, so they can be restored afterwards.
                configName = Component.ModelDocument.GetActiveConfiguration().Name;
                displayName = Component.ModelDocument.GetActiveConfiguration().GetDisplayStateNames()[0];
                m = Component.ModelDocument;
                // The component document is switched to the configuration and display state the
                // assembly references, so values are written for the state actually in use.
                m.ShowConfiguration(Component.ReferencedConfiguration);
                m.GetActiveConfiguration().ApplyDisplayState(Component.ReferencedDisplayState);
            }
            m.setDisplayStateSpecMaterialPropertyValues(dss, new List<AppearanceSetting>() { asettings });
            // Restoring uses the same condition as the switch, so graphics updates are turned back
            // on only when they were turned off.
            if (dss.PartLevel && RootModelDocument is AssemblyDocument)
            {
                // Show configuration and display state back to original
                m.ShowConfiguration(configName);
                // The first display state of the original configuration is restored, which may not
                // be the one that was active if there were several.
                m.GetActiveConfiguration().ApplyDisplayState(displayName);
                RootModelDocument.ActiveView.EnableGraphicsUpdate = true;
            }
            return true;
        }
        public AppearanceSetting GetThisAppearanceSetting(out DisplayStateSetting dss)
        {
            dss = GetThisDisplayStateSettings();
            if (dss == null)
                return null;
            if (dss.GetOneEntity() == null)
                return null;
            string configName = "";
            string displayName = "";
            var m = RootModelDocument;
            if (dss.PartLevel && RootModelDocument is AssemblyDocument)
            {
                // Since the part has been loaded (as suppressed), show the original configuration
                RootModelDocument.ActiveView.EnableGraphicsUpdate = false;
                configName = Component.ModelDocument.GetActiveConfiguration().Name;
                displayName = Component.ModelDocument.GetActiveConfiguration().GetDisplayStateNames()[0];
                m = Component.ModelDocument;
                m.ShowConfiguration(Component.ReferencedConfiguration);
                m.GetActiveConfiguration().ApplyDisplayState(Component.ReferencedDisplayState);
            }
            var list = m.getDisplayStateSpecMaterialPropertyValues(dss);
            if (dss.PartLevel && RootModelDocument is AssemblyDocument)
            {
                // Show configuration and display state back to original
                m.ShowConfiguration(configName);
                m.GetActiveConfiguration().ApplyDisplayState(displayName);
                RootModelDocument.ActiveView.EnableGraphicsUpdate = true;
            }
            // Anything other than exactly one result is treated as unavailable.
            if (list.Count != 1)
                return null;
            var app = list[0];
            // A colour of -1 marks a setting with no stored appearance, and this method reports it
            // as null.
            if (app.Color == -1)
                return null;
            return app;
        }
        public AppearanceSetting GetAppearanceSetting(Entity entity = null, string[] displayStateNames = null)
        {
            // With no entity given, the first attached entity is used. A material with no entities
            // falls back to values derived from the shader.
            if (entity == null)
            {
                if (_rm.GetEntitiesCount() > 0)
                {
                    dynamic entities = _rm.GetEntities();
                    entity = new Entity(entities[0], _swInstance);
                }
                else
                {
                    return CreateAppearanceSettingFromShader();
                }
            }
            string configName = "";
            string displayName = "";
            var m = RootModelDocument;
            if (entity.IsPartLevel() && RootModelDocument is AssemblyDocument)
            {
                // Since the part has been loaded (as suppressed), show the original configuration
                RootModelDocument.ActiveView.EnableGraphicsUpdate = false;
                configName = Component.ModelDocument.GetActiveConfiguration().Name;
                displayName = Component.ModelDocument.GetActiveConfiguration().GetDisplayStateNames()[0];
                m = Component.ModelDocument;
                m.ShowConfiguration(Component.ReferencedConfiguration);
                m.GetActiveConfiguration().ApplyDisplayState(Component.ReferencedDisplayState);
            }
            var dss = m.GetThisDisplayStateSetting();
            dss.Entities = new List<Entity>() { entity };
            // With display-state names given, the lookup is limited to those states; otherwise the
            // document's default option applies.
            if (displayStateNames != null)
            {
                dss.Option = 3;
                dss.Names = displayStateNames;
            }
            var list = m.getDisplayStateSpecMaterialPropertyValues(dss);
            if (entity.IsPartLevel() && RootModelDocument is AssemblyDocument) 
            {
                // Show configuration and display state back to original
                m.ShowConfiguration(configName);
                m.GetActiveConfiguration().ApplyDisplayState(displayName);
                RootModelDocument.ActiveView.EnableGraphicsUpdate = true;
            }
            if (list.Count != 1)
                return null;
            var app = list[0];
            // Unlike GetThisAppearanceSetting, a colour of -1 here falls back to the
            // shader-derived values instead of null.
            if (app.Color == -1)
                return CreateAppearanceSettingFromShader();
            
            return app;
        }

        /// <summary>
        /// The amount of ambient reflected light. Valid input: 0.0 to 1.0 
        /// </summary>
        public double Ambient
        {
            get { return _rm.Ambient; }
            set { _rm.Ambient = value; }
        }

        /// <summary>
        ///  The degree of anisotropy (ratio of the x-axis dimension of the highlight to the y axis dimension). 
        /// Valid input: 1.0 to 10.0, where 1 indicates isotropic (equal)
        /// </summary>
        public double AnisotropicBias
        {
            get { return _rm.AnisotropicBias; }
            set { _rm.AnisotropicBias = value; }
        }

        /// <summary>
        /// The diameter (in meters) of the cylinder formed by the model for anisotropic textures. Valid input: 0.0 to 1.0 
        /// </summary>
        public double AnisotropicCylinderDistance
        {
            get { return _rm.AnisotropicCylinderDistance; }
            set { _rm.AnisotropicCylinderDistance = value; }
        }

        /// <summary>
        /// The distance (in meters) between the floor and the longitudinal axis of the anisotropic texture. Valid input: 0.0 to 1.0 
        /// </summary>
        public double AnisotropicFloorHeight
        {
            get { return _rm.AnisotropicFloorHeight; }
            set { _rm.AnisotropicFloorHeight = value; }
        }

        /// <summary>
        /// Brightness of self-illuminated color. Valid input: 0.0 to 1.0 
        /// </summary>
        public double Brightness
        {
            get { return _rm.Brightness; }
            set { _rm.Brightness = value; }
        }

        /// <summary>
        /// Amplitude of bump texture on this rendered material.
        /// Valid input: 0.0 to 1.0
        /// </summary>
        public double BumpAmplitude
        {
            get { return _rm.BumpAmplitude; }
            set { _rm.BumpAmplitude = value; }
        }

        /// <summary>
        /// The degree of blending the bump-mapped normals (sharp bump edges) with the original normals (smooth bump edges). Valid input: 0.0 to 1.0
        /// </summary>
        public double BumpBlend
        {
            get { return _rm.BumpBlend; }
            set { _rm.BumpBlend = value; }
        }

        /// <summary>
        ///  Interpolation level for the bump noise function. This must be an integer between 0 and 10. 
        /// </summary>
        public int BumpDetail
        {
            get { return _rm.BumpDetail; }
            set { _rm.BumpDetail = value; }
        }

        /// <summary>
        /// int BumpMap ( 
        /// The type of bump map:REFL_DISABLE_BUMP = 0REFL_IMAGE_BUMP = 1REFL_BUMP_NOISE = 2
        /// ) 
        /// </summary>
        public int BumpMap
        {
            get { return _rm.BumpMap; }
            set { _rm.BumpMap = value; }
        }

        /// <summary>
        /// The radius of each peak for the bump texture.Valid range: 0.0(sharp) to 1.0 (smooth)
        /// </summary>
        public double BumpRadius
        {
            get { return _rm.BumpRadius; }
            set { _rm.BumpRadius = value; }
        }

        /// <summary>
        ///  Relative high point (peak) of the bump noise function over its overall height. Valid input: 0.0 to 1.0, where 0.0 indicates high points at the lowest level.
        /// </summary>
        public double BumpRoughHigh
        {
            get { return _rm.BumpRoughHigh; }
            set { _rm.BumpRoughHigh = value; }
        }

        /// <summary>
        ///  Relative valley height of the bump noise function. Valid input: 0.0 to 1.0 
        /// </summary>
        public double BumpRoughLow
        {
            get { return _rm.BumpRoughLow; }
            set { _rm.BumpRoughLow = value; }
        }

        /// <summary>
        /// Scaling of image noise for bump noise types. Valid input: .001 to 1000 
        /// </summary>
        public double BumpScale
        {
            get { return _rm.BumpScale; }
            set { _rm.BumpScale = value; }
        }

        /// <summary>
        /// Sharpness of bump noise peaks. This controls the size of the gaps between the peaks. For example, with a setting of 1.0, the peaks form a flat plane. Valid input: 0.0 to 1.0 
        /// </summary>
        public double BumpSharpness
        {
            get { return _rm.BumpSharpness; }
            set { _rm.BumpSharpness = value; }
        }

        /// <summary>
        /// The filename for the texture.
        ///
        /// For bump images
        /// </summary>
        public string BumpTextureFilename
        {
            get { return _rm.BumpTextureFilename; }
            set { _rm.BumpTextureFilename = value; }
        }

        /// <summary>
        /// Binary flag indicating whether bump mapping is relative to reference geometry size. Valid input: 1 or 0
        /// </summary>
        public bool BumpUseMappingScale
        {
            get { return _rm.BumpUseMappingScale; }
            set { _rm.BumpUseMappingScale = value; }
        }

        /// <summary>
        /// Binary flag indicating whether the model casts caustics. Valid input: 1-true 0-false
        /// </summary>
        public bool CausticsCast
        {
            get { return _rm.CausticsCast; }
            set { _rm.CausticsCast = value; }
        }

        /// <summary>
        /// Binary flag indicating whether the model receives caustics. Valid input: 1-true 0-false
        /// </summary>
        public bool CausticsReceive
        {
            get { return _rm.CausticsReceive; }
            set { _rm.CausticsReceive = value; }
        }

        /// <summary>
        /// Samples per volume of holes. Valid input: 0.0 to 1000.0 
        /// </summary>
        public double DensityOfHoles
        {
            get { return _rm.DensityOfHoles; }
            set { _rm.DensityOfHoles = value; }
        }

        /// <summary>
        /// The diffuse reflection coefficient for the material. Valid inputs: 0.0 to 1.0
        /// </summary>
        public double Diffuse
        {
            get { return _rm.Diffuse; }
            set { _rm.Diffuse = value; }
        }

        /// <summary>
        /// The first direction vector for anisotropic reflection in degrees. Valid input: 0.0 to 360.0 
        /// </summary>
        public double Direction1RotationAngle
        {
            get { return _rm.Direction1RotationAngle; }
            set { _rm.Direction1RotationAngle = value; }
        }

        /// <summary>
        /// The second direction vector for anisotropic reflection.Valid input: 0.0 to 360.0 
        /// </summary>
        public double Direction2RotationAngle
        {
            get { return _rm.Direction2RotationAngle; }
            set { _rm.Direction2RotationAngle = value; }
        }

        /// <summary>
        /// Double-sided material flag: True if the model is double sided
        /// </summary>
        public bool DoubleSided
        {
            get { return _rm.DoubleSided; }
            set { _rm.DoubleSided = value; }
        }

        /// <summary>
        /// The emissive parameter of the rendered material. Valid input: 0.0 to 1.0 
        /// </summary>
        public double Emission
        {
            get { return _rm.Emission; }
            set { _rm.Emission = value; }
        }

        /// <summary>
        ///  The filename of the texture applied to this rendered material。For decals only: Corresponds to Path m_mbRender.file
        /// </summary>
        public string FileName
        {
            get { return _rm.FileName; }
            set { _rm.FileName = value; }
        }

        /// <summary>
        ///  Fit texture to height of model True: Scales the texture vertically so that it fits the bounding box of the model.
        /// </summary>
        public bool FitHeight
        {
            get { return _rm.FitHeight; }
            set { _rm.FitHeight = value; }
        }

        /// <summary>
        /// Fit texture to width of model True: Scales the texture horizontally so that it fits the bounding box of the model.
        /// </summary>
        public bool FitWidth
        {
            get { return _rm.FitWidth; }
            set { _rm.FitWidth = value; }
        }
        /// <summary>
        /// Preserve original aspect ratio when scaling and rotating a decal
        /// </summary>

        public bool FixedAspectRatio
        {
            get { return _rm.FixedAspectRatio; }
            set { _rm.FixedAspectRatio = value; }
        }
        /// <summary>
        /// Binary flag indicating whether the model provides global illumination at 2D caustics.Valid input: 1-true 0-false
        /// </summary>
        public bool GlobalIlluminationCast
        {
            get { return _rm.GlobalIlluminationCast; }
            set { _rm.GlobalIlluminationCast = value; }
        }

        /// <summary>
        ///  Binary flag indicating whether the model receives global illumination at 2D caustics. Valid input: 1-true 0-false
        /// </summary>
        public bool GlobalIlluminationReceive
        {
            get { return _rm.GlobalIlluminationReceive; }
            set { _rm.GlobalIlluminationReceive = value; }
        }

        /// <summary>
        /// The glossiness of the shader, where the higher setting represents greater glossiness.Valid input: 0.0 to 1.0
        /// </summary>
        public double Glossy
        {
            get { return _rm.Glossy; }
            set { _rm.Glossy = value; }
        }

        /// <summary>
        /// Height of decals.
        /// </summary>
        public double Height
        {
            get { return _rm.Height; }
            set { _rm.Height = value; }
        }

        /// <summary>
        /// Binary flag indicating whether the height is mirrored (i.e. flipped or reversed). True: The height is mirrored. 
        /// </summary>
        public bool HeightMirror
        {
            get { return _rm.HeightMirror; }
            set { _rm.HeightMirror = value; }
        }

        /// <summary>
        /// Binary flag indicating if SolidWorks ignores the specified texture if the file is missing.
        /// </summary>
        public bool IgnoreMissingFile
        {
            get { return _rm.IgnoreMissingFile; }
            set { _rm.IgnoreMissingFile = value; }
        }

        /// <summary>
        /// The reflection type of the model:
        /// <para>0: Lambertian reflection model (diffuse reflection with no specularity) </para>
        /// <para>1: Phong reflection model (diffuse and specular reflection) </para>
        /// <para>2: Oren-Nayar reflection model (diffuse reflection with no specularity) </para>
        /// <para>3: Blinn reflection model (modified Phong with different highlight controls)</para>
        /// </summary>
        public int IlluminationShaderType
        {
            get { return _rm.IlluminationShaderType; }
            set { _rm.IlluminationShaderType = value; }
        }

        /// <summary>
        /// The index of refraction (density) of a material through which the light passes.Valid input: 0.0 to 1.0
        /// </summary>
        public double IndexOfRefraction
        {
            get { return _rm.IndexOfRefraction; }
            set { _rm.IndexOfRefraction = value; }
        }

        /// <summary>
        /// Binary flag indicating whether the image is linked.True: The image is linked
        /// </summary>
        public bool LinkToFile
        {
            get { return _rm.LinkToFile; }
            set { _rm.LinkToFile = value; }
        }
        /// <summary>
        /// Texture mapping types: workable when texture mapping ia available
        /// </summary>
        public TextureMappingType MappingType
        {
            get { return (TextureMappingType)_rm.MappingType; }
            set { _rm.MappingType = (int)value; }
        }

        /// <summary>
        /// The ID of the matrial. An integer that identifies the library that the material is from. Blank if from a document
        /// </summary>
        public int MaterialID
        {
            get { return _rm.MaterialID; }
        }

        /// <summary>
        /// The color form of the material. Valid input: -1, 0, 1, 2, 3, 4
        /// </summary>
        public int ColorForm
        {
            get 
            {
                try
                {
                    // Reading the colour form from the native material may throw; the last value
                    // assigned through this property is returned instead.
                    return _rm.ColorForm;
                }
                catch (Exception)
                {
                    return _colorForm;
                }
            }
            set 
            {
                // The local copy is updated even when the native call throws, so the getter still
                // returns the requested value.
                try
                {
                    _rm.ColorForm = value;
                    _colorForm = value;
                }
                catch (Exception)
                {
                    _colorForm = value;
                }
            }
        }

        /// <summary>
        /// ID identifying uniquely the material in parent model document.
        /// </summary>
        public ulong ID { get; set; }

        /// <summary>
        /// Strength of Metallic 'glitter' within the shader (how much reflection).The valid input: 0.0 to 1.0
        /// </summary>
        public double MetallicAmplitude
        {
            get { return _rm.MetallicAmplitude; }
            set { _rm.MetallicAmplitude = value; }
        }

        /// <summary>
        /// Metallic flake type of shading. Valid input: 0, 1, 2, or 3
        /// </summary>
        public int MetallicFlakeMaterial
        {
            get { return _rm.MetallicFlakeMaterial; }
            set { _rm.MetallicFlakeMaterial = value; }
        }

        /// <summary>
        /// Degree of mixing between the Metallic and base reflection model.Valid input : 0.0 (no Metallic) to 1.0 (pure Metallic)
        /// </summary>
        public double MetallicMix
        {
            get { return _rm.MetallicMix; }
            set { _rm.MetallicMix = value; }
        }

        /// <summary>
        /// Average roughness of Metallic glitter, which is similar to glossiness.Valid input : 0.0 (glossy) to 1.0 (rough)
        /// </summary>
        public double MetallicRoughness
        {
            get { return _rm.MetallicRoughness; }
            set { _rm.MetallicRoughness = value; }
        }

        /// <summary>
        /// Size of the Metallic glitter.Valid input : 0.1 (larger) to 1.0 (smaller)
        /// </summary>
        public double MetallicScale
        {
            get { return _rm.MetallicScale; }
            set { _rm.MetallicScale = value; }
        }

        /// <summary>
        /// Number of samples.
        /// </summary>
        public double NSamples
        {
            get { return _rm.NSamples; }
            set { _rm.NSamples = value; }
        }

        /// <summary>
        /// Object area light setting of the material.
        /// </summary>
        public int ObjectAreaLight
        {
            get { return _rm.ObjectAreaLight; }
            set { _rm.ObjectAreaLight = value; }
        }


        /// <summary>
        /// Scaling factor for height and width. Valid input: 0.01 to 100.0
        ///値の範囲が　0.01 から 100.0 まで
        /// </summary>
        public double PatternScale
        {
            get { return _rm.PatternScale; }
            set { _rm.PatternScale = value; }
        }

        /// <summary>
        /// Primary color of the model. COLORREF color for colorform 2, the diffuse color for colorform 3
        /// </summary>
        public int PrimaryColor
        {
            get { return _rm.PrimaryColor; }
            set { _rm.PrimaryColor = value; }
        }

        /// <summary>
        /// Reference for projection type images.
        /// </summary>
        public int ProjectionReference
        {
            get { return _rm.ProjectionReference; }
            set { _rm.ProjectionReference = value; }
        }


        /// <summary>
        /// The rate (between 0.0 and 1.0 ) at which light is perceptually reflecting off the surface Valid input: 0.0 to 1.0 
        /// </summary>
        public double Reflectivity
        {
            get { return _rm.Reflectivity; }
            set { _rm.Reflectivity = value; }
        }

        /// <summary>
        /// The angle that the texture is wrapped on the model 
        /// </summary>
        public double RotationAngle
        {
            get { return _rm.RotationAngle; }
            set { _rm.RotationAngle = value; }
        }

        /// <summary>
        /// The amount of roughness of the shader for different problems. Valid input: 0.0 to 1.0 
        /// </summary>
        public double Roughness
        {
            get { return _rm.Roughness; }
            set { _rm.Roughness = value; }
        }

        /// <summary>
        /// Amount of smoothing.
        /// </summary>
        public double RoundSharpEdges
        {
            get { return _rm.RoundSharpEdges; }
            set { _rm.RoundSharpEdges = value; }
        }

        /// <summary>
        /// Secondary color of the model.
        /// </summary>
        public int SecondaryColor
        {
            get { return _rm.SecondaryColor; }
            set { _rm.SecondaryColor = value; }
        }

        /// <summary>
        /// Amount of secondary color reflected in a non directional manner when no specular light is hitting the surface.
        /// </summary>
        public double Specular
        {
            get { return _rm.Specular; }
            set { _rm.Specular = value; }
        }

        /// <summary>
        /// Color of secondary reflective color.
        /// <para>Valid inputs: a COLORREF</para>.
        /// </summary>
        public int SpecularColor
        {
            get { return _rm.SpecularColor; }
            set { _rm.SpecularColor = value; }
        }

        /// <summary>
        /// Tertiary color of the model.
        /// </summary>
        public int TertiaryColor
        {
            get { return _rm.TertiaryColor; }
            set { _rm.TertiaryColor = value; }
        }

        /// <summary>
        /// Texture source.
        /// <para>Path m_mbRender.texture</para>
        /// <para>" For decals only: Corresponds to Decal1U1TextureFile, Decal2U2TextureFil, Decal3V1TextureFile, Decal4V2TextureFile</para>
        /// </summary>
        public string TextureFilename
        {
            get { return _rm.TextureFilename; }
            set { _rm.TextureFilename = value; }
        }

        /// <summary>
        /// Name of the toon shader edge color texture file.
        /// Corresponds to Path m_mbRender.aOutlineTextureFile
        /// </summary>
        public string ToonShaderTextureFilename
        {
            get { return _rm.ToonShaderTextureFilename; }
            set { _rm.ToonShaderTextureFilename = value; }
        }

        /// <summary>
        /// The rate (between 0.0 and 1.0 ) at which light is allowed to travel through the surface Valid input: 0.0 to 1.0 
        /// </summary>
        public double Translucency
        {
            get { return _rm.Translucency; }
            set { _rm.Translucency = value; }
        }

        /// <summary>
        /// Transparency level.
        /// <para>0.0 = completely opaque ; 1.0 = completely transparent </para>
        /// <para>Corresponds to Double m_mbRender.alpha</para>
        /// </summary>
        public double Transparency
        {
            get { return _rm.Transparency; }
            set { _rm.Transparency = value; }
        }

        /// <summary>
        /// The type of the specular reflection model:
        /// </summary>
        public int TransparencyMappingShaderType
        {
            get { return _rm.TransparencyMappingShaderType; }
            set { _rm.TransparencyMappingShaderType = value; }
        }

        /// <summary>
        /// Width of decals.
        /// </summary>
        public double Width
        {
            get { return _rm.Width; }
            set { _rm.Width = value; }
        }

        /// <summary>
        /// Binary flag indicating whether the width is mirrored (i.e. flipped or reversed). 
        /// True: The width is mirrored.
        /// False: The width is not mirrored.
        /// </summary>
        public bool WidthMirror
        {
            get { return _rm.WidthMirror; }
            set { _rm.WidthMirror = value; }
        }

        /// <summary>
        /// X center position of decals. Valid input: -3.0 to10.0 
        /// -1.0=left
        /// 0.0=center
        /// 1.0=right
        /// </summary>
        public double XPosition
        {
            get { return _rm.XPosition; }
            set { _rm.XPosition = value; }
        }

        /// <summary>
        /// Y center position of decals. Valid input: -3.0 to 10.0 
        /// -1.0=bottom
        /// 0.0 -center
        /// 1.0 =top
        /// </summary>
        public double YPosition
        {
            get { return _rm.YPosition; }
            set { _rm.YPosition = value; }
        }

        /// <summary>
        /// Returns two unique IDs which identify the appearance definition of render material.
        /// If the material properties are same, returns identical material IDs.
        /// </summary>
        /// <returns></returns>
        public ulong GetID()
        {
            if (_rm == null)
                return 0xffffffffffffffff;
            int r1, r2;
            SolidWorks.Interop.sldworks.RenderMaterial renderMaterial1;
            renderMaterial1 = _rm;
            renderMaterial1.GetMaterialIds(out r1, out r2);
            // The ID packs both material IDs into one 64-bit value, with r2 in the high 32 bits
            // and r1 in the low 32 bits. r1 is cast to uint so a negative value adds its raw bits
            // instead of sign-extending into the high half. For example, r1 = -1 and r2 = 1 give
            // 0x00000001FFFFFFFF.
            ulong ret = (ulong) r2;
            ret = ret << 32;
            ret += (uint)(r1);
            return ret;
        }
        /// <summary>
        /// Enables you to attach material properties to a geometric entity.
        /// </summary>
        /// <param name="entity"></param>
        /// <returns>True if successful. Used to added a component/part to a render material node</returns>
        public bool AddEntity(Entity entity)
        {
            // The component-level flag follows the last entity added, even if the native add
            // fails.
            IsComponentLevelMaterial = entity.IsComponentLevel();
            return _rm.AddEntity(entity.AsNativeObject());
        }

        /// <summary>
        /// Returns the entities attached to the node, as an array of SolidWorks dynamic objects (thus not SW_API calls).
        /// </summary>
        /// <returns></returns>
        public object[] GetEntitiesNative()
        {
            // The native list is returned as is; a value that is not an object array comes back as
            // null.
            return _rm.GetEntities() as object[];
        }

        /// <summary>
        /// Same as <see cref="AddEntity(Entity)"/>, but takes a dynamic as parameter, not a <see cref="Entity"/>
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public object AddEntityNative(object obj)
        {
            return _rm.AddEntity(obj);
        }
        public virtual List<Entity> GetEntities(bool allowCached = true)
        {
            return GetEntitiesPrivate(allowCached);
        }
        internal List<Entity> Entities { get; set; }
        internal HashSet<Entity> KnownEntities { get; private set; } = new HashSet<Entity>();
        /// <summary>
        /// Cache the current list of entities known (from GetEntities input).
        /// <para>Useful for creating very quickly a corresponding character string</para>
        /// </summary>
        public void CacheKnowEntities()
        {
            var ent = GetEntitiesPrivate(false);
            // Known entities only accumulate here; entities that are no longer attached stay in
            // the set.
            KnownEntities.UnionWith(ent);
        }

        /// <summary>
        /// Returns all the entities to which this material is attached.
        /// Returns an empty list if there is an error or no entities.
        /// </summary>
        /// <returns></returns>
        private List<Entity> GetEntitiesPrivate(bool allowCached)
        {
            if (allowCached)
            {
                // When allowCached is set and the cache is filled, the cached list is returned
                // without reading the native material.
                if (Entities != null)
                {
                    return Entities;
                }
            }
            List<Entity> retval = new List<Entity>();
            // An absent native material or a null entity list both give an empty list, never null.
            if (_rm == null) return retval;
            object[] entities = _rm.GetEntities() as object[];
            if (entities is null) return retval;
            foreach (object e in entities)
            {
                // The component is passed on to each entity so entity checks and lookups work in
                // the component's context.
                retval.Add(new Entity(e, _swInstance, Component /* forward component */));
            }
            return retval;
        }

        /// <summary>
        /// Selects all the entities to which this material is attached in the same way as a command macro
        /// that selects a face, and selects apply to a different visual state.
        /// Returns false if there is an issue.
        /// </summary>
        /// <param name="append"></param>
        /// <returns></returns>
        public bool Select(bool append)
        {
            ModelDocument m = RootModelDocument;
            if (m == null)
                return false;
            var entities = GetEntitiesPrivate(true);
            if (entities.Count == 0)
                return false;
            // The selection is cleared once up front, and each entity is then added with append
            // set, so all entities end up selected together.
            if (!append)
                m.ClearSelection();
            bool b = true;
            foreach (var e in entities)
            {
                // A failed selection does not stop the loop; the remaining entities are still
                // selected and the result becomes false.
                if (!e.Select(true, m.SelectionManager.CreateSelectData()))
                    b = false;
            }
            return b;
        }

        /// <summary>
        /// Returns the first entity.
        /// </summary>
        /// <returns></returns>
        public Entity GetFirstEntity()
        {
            // This reads the live entity list and bypasses the cache.
            var l = GetEntities(false);
            if (l.Count == 0)
                return null;
            return l[0];
        }
        /// <summary>
        /// Returns the number of entities attached to the node for which it returns the value.
        /// </summary>
        /// <returns></returns>
        public virtual int GetEntitiesCount()
        {
            // This always reads the live count from the native material and ignores the cache.
            int n = _rm.GetEntitiesCount();
            return n;
        }

        /// <summary>
        /// Returns the first entity as a SolidWorks face (instead of a SolidWorks body, or edge, or feature etc.)
        /// </summary>
        /// <param name="et"></param>
        /// <returns></returns>
        public object GetFirstEntitySwFace(out Entity.EntityType et)
        {
            // The type stays Part whenever no face is returned, including when there is no entity.
            et = Entity.EntityType.Part;
            var e = GetFirstEntity();
            if (e == null)
                return null;
            if (e.IsFace())
            {
                et = Entity.EntityType.Face;
                return e.AsNativeObject();
            }
            // For a body or feature, its first face stands in for the whole entity. If it has no
            // face, null is returned.
            if (e.IsBody())
            {
                var f = e.AsBody().GetFirstFace();
                if (f != null)
                {
                    et = Entity.EntityType.Body;
                    return f.AsObject();
                }
            }
            else if (e.IsFeature())
            {
                var f = e.AsFeature().GetFirstFace();
                if (f != null)
                {
                    et = Entity.EntityType.Feature;
                    return f.AsObject();
                }
            }
            return null;
        }

        /// <summary>
        /// Returns two unique IDs which identify the appearance definition of render material.
        /// If the material properties are same, returns identical material IDs.
        /// </summary>
        /// <param name="mId1"></param>
        /// <param name="mId2"></param>
        public void GetMaterialIds(out int mId1, out int mId2)
        {
            _rm.GetMaterialIds(out mId1, out mId2);
        }
        /// <summary>
        /// Returns the underlying SolidWorks render material.
        /// </summary>
        /// <returns></returns>
        public object AsNative()
        {
            return _rm;
        }

        /// <summary>
        /// Returns the center point of a decal, or the origin of sphere, cylinder, or plane decals.
        /// </summary>
        /// <returns></returns>
        public Vector3 GetCenterPoint()
        {
            double x, y, z;
            // The native call returns three coordinates, which are packed into one vector here.
            _rm.GetCenterPoint2(out x, out y, out z);
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// Returns the u axis direction of a decal, the x axis direction of sphere, cylinder and plane decals.
        /// </summary>
        /// <returns></returns>
        public Vector3 GetUDirection()
        {
            double x, y, z;
            _rm.GetUDirection2(out x, out y, out z);
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// Returns the v axis direction of a decal, the y axis direction of sphere, cylinder, and plane decals.
        /// </summary>
        /// <returns></returns>
        public Vector3 GetVDirection()
        {
            double x, y, z;
            _rm.GetVDirection2(out x, out y, out z);
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// Removes all entities attached to the node
        /// </summary>
        public void RemoveAllEntities()
        {
            _rm.RemoveAllEntities();
        }

        /// <summary>
        /// Sets the center point of a decal, or the origin of a sphere, cylinder, or plane decal.
        /// </summary>
        /// <param name="cX"></param>
        /// <param name="cY"></param>
        /// <param name="cZ"></param>
        public void SetCenterPoint(double cX, double cY, double cZ)
        {
            _rm.SetCenterPoint2(cX, cY, cZ);
        }
        public void SetCenterPoint(Vector3 c)
        {
            _rm.SetCenterPoint2(c.X, c.Y, c.Z);
        }
        /// <summary>
        /// Sets the u axis direction of a decal, the x axis direction of a sphere, cylinder, and plane decals.
        /// </summary>
        /// <param name="uX"></param>
        /// <param name="uY"></param>
        /// <param name="uZ"></param>
        public void SetUDirection(double uX, double uY, double uZ)
        {
            _rm.SetUDirection2(uX, uY, uZ);
        }
        public void SetUDirection(Vector3 udir)
        {
            _rm.SetUDirection2(udir.X, udir.Y, udir.Z);
        }
        /// <summary>
        /// Sets the v axis direction of a decal, the y axis direction of a sphere, cylinder, and plane decals.
        /// </summary>
        /// <param name="vX"></param>
        /// <param name="vY"></param>
        /// <param name="vZ"></param>
        public void SetVDirection(double vX, double vY, double vZ)
        {
            _rm.SetVDirection2(vX, vY, vZ);
        }
        public void SetVDirection(Vector3 vdir)
        {
            _rm.SetVDirection2(vdir.X, vdir.Y, vdir.Z);
        }

        public bool RemoveAppearance()
        {
            // Part-level and assembly-level materials are removed through the component's
            // document; everything else goes through the root document.
            var m = Level == MaterialLevel.ML_ASSEMBLY_PART_LEVEL || Level == MaterialLevel.ML_ASSEMBLY_ASSEMBLY_LEVEL ? Component.ModelDocument : RootModelDocument;
            var allEntities = GetEntities();
            var options = m.GetThisDisplayStateSetting();
            options.RemoveAppearance = true;
            options.PartLevel = Level == MaterialLevel.ML_ASSEMBLY_PART_LEVEL || Level == MaterialLevel.ML_PART;
            // Appearance is removed one entity at a time, reading the current values and writing
            // them back with RemoveAppearance set. The result is true regardless of each call's
            // outcome.
            foreach (var e in allEntities)
            {
                options.Entities = new List<Entity>() { e };
                var a = m.getDisplayStateSpecMaterialPropertyValues(options);
                m.setDisplayStateSpecMaterialPropertyValues(options, a);
            }
            return true;
        }

        /// <summary>
        /// Copies properties from another node, except for the name.
        /// It is possible to copy only part of the properties using the parameters.
        /// Note: The file names given to the color textures are still the ones of the source.
        /// </summary>
        /// <param name="rm"></param>
        public void setPropertiesFrom(RenderMaterial rm)
        {
            Ambient = rm.Ambient;
            AnisotropicBias = rm.AnisotropicBias;
            AnisotropicCylinderDistance = rm.AnisotropicCylinderDistance;
            AnisotropicFloorHeight = rm.AnisotropicFloorHeight;
            Brightness = rm.Brightness;
            BumpAmplitude = rm.BumpAmplitude;
            BumpBlend = rm.BumpBlend;
            BumpDetail = rm.BumpDetail;
            BumpMap = rm.BumpMap;
            BumpRadius = rm.BumpRadius;
            BumpRoughHigh = rm.BumpRoughHigh;
            BumpRoughLow = rm.BumpRoughLow;
            BumpScale = rm.BumpScale;
            BumpSharpness = rm.BumpSharpness;
            BumpTextureFilename = rm.BumpTextureFilename;
            BumpUseMappingScale = rm.BumpUseMappingScale;
            CausticsCast = rm.CausticsCast;
            CausticsReceive = rm.CausticsReceive;
            // The colour form is copied before the primary, secondary and tertiary colours, which
            // it governs.
            ColorForm = rm.ColorForm;
            DensityOfHoles = rm.DensityOfHoles;
            Diffuse = rm.Diffuse;
            Direction1RotationAngle = rm.Direction1RotationAngle;
            Direction2RotationAngle = rm.Direction2RotationAngle;
            DoubleSided = rm.DoubleSided;
            Emission = rm.Emission;
            FitHeight = rm.FitHeight;
            FitWidth = rm.FitWidth;
            FixedAspectRatio = rm.FixedAspectRatio;
            GlobalIlluminationCast = rm.GlobalIlluminationCast;
            GlobalIlluminationReceive = rm.GlobalIlluminationReceive;
            Glossy = rm.Glossy;
            HeightMirror = rm.HeightMirror;
            IgnoreMissingFile = rm.IgnoreMissingFile;
            IlluminationShaderType = rm.IlluminationShaderType;
            IndexOfRefraction = rm.IndexOfRefraction;
            LinkToFile = rm.LinkToFile;
            MappingType = rm.MappingType;
            MetallicAmplitude = rm.MetallicAmplitude;
            MetallicFlakeMaterial = rm.MetallicFlakeMaterial;
            MetallicMix = rm.MetallicMix;
            MetallicRoughness = rm.MetallicRoughness;
            MetallicScale = rm.MetallicScale;
            NSamples = rm.NSamples;
            ObjectAreaLight = rm.ObjectAreaLight;
            PatternScale = rm.PatternScale;
            PrimaryColor = rm.PrimaryColor;
            ProjectionReference = rm.ProjectionReference;
            Reflectivity = rm.Reflectivity;
            RotationAngle = rm.RotationAngle;
            Roughness = rm.Roughness;
            RoundSharpEdges = rm.RoundSharpEdges;
            SecondaryColor = rm.SecondaryColor;
            Specular = rm.Specular;
            SpecularColor = rm.SpecularColor;
            TertiaryColor = rm.TertiaryColor;
            TextureFilename = rm.TextureFilename;
            ToonShaderTextureFilename = rm.ToonShaderTextureFilename;
            Translucency = rm.Translucency;
            Transparency = rm.Transparency;
            TransparencyMappingShaderType = rm.TransparencyMappingShaderType;
            Width = rm.Width;
            WidthMirror = rm.WidthMirror;
            XPosition = rm.XPosition;
            YPosition = rm.YPosition;
            // The U and V directions and the center point are set through their vector overloads
            // after the scalar properties.
            SetUDirection(rm.GetUDirection());
            SetVDirection(rm.GetVDirection());
            SetCenterPoint(rm.GetCenterPoint());
            // Entities are appended to those already attached, not replaced.
            setEntitiesFrom(rm);
        }
        /// <summary>
        /// Copies the entities from another node.
        /// </summary>
        /// <param name="rm"></param>
        public void setEntitiesFrom(RenderMaterial rm)
        {
            // Native entities are added directly and IsComponentLevelMaterial is left unchanged.
            foreach (var e in rm.GetEntitiesNative() ?? new object[0])
            {
                AddEntityNative(e);
            }
        }

        /// <summary>
        /// Loads the display states that the material is attached to.
        /// </summary>
        /// <returns></returns>
        public List<string> GetLinkedDisplayStates()
        {
            object result = _rm.GetLinkedDisplayStates();
            string[] strList = result as string[] ?? new string[0];
            var vs = new List<string>();
            // The native string array is copied into a new list, so the caller can change it
            // without affecting the material.
            foreach(var s in strList)
            {
                vs.Add(s);
            }
            return vs;
        }
    }
}
