/*
 * Wraps a native display-state setting and translates between wrapper Entity objects and the typed
 * native arrays its Entities property takes. SetOneEntity writes a single entity. The Entities
 * setter first checks that the whole list shares one entity type, then passes it to the matching
 * Set method, which filters entries with an Is check and writes a typed array. Assemblies and
 * parts are not stored themselves but replaced by the root component of their active
 * configuration. Reading wraps each native object back into an Entity together with the stored
 * SldWorks instance.
 */
using SolidWorks.Interop.sldworks;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SW_API
{
    public class DisplayStateSetting
    {
        #region Member Variables

        internal SolidWorks.Interop.sldworks.DisplayStateSetting _dss;

        /// <summary>
        /// Passed to every Entity built when native entities are read back.
        /// </summary>
        private SldWorks _swInstance;

        #endregion

        #region Constructor

        internal DisplayStateSetting(SolidWorks.Interop.sldworks.DisplayStateSetting dss, SldWorks instance)
        {
            _dss = dss;
            _swInstance = instance;
        }

        #endregion

        /// <summary>
        /// The setter silently ignores null, empty or mixed-type lists and leaves the native
        /// entities unchanged; the getter can return null instead of an empty list.
        /// </summary>
        public List<Entity> Entities
        {
            set
            {
                SetEntities(value);
            }
            get
            {
                return GetEntities();
            }
        }

        public string[] Names
        {
            get
            {
                // If the native value is not a string array, the cast gives null rather than
                // throwing.
                return _dss.Names as string[];
            }
            set
            {
                _dss.Names = value;
            }
        }

        public int Option
        {
            get
            {
                return _dss.Option;
            }
            set
            {
                _dss.Option = value;
            }
        }

        public bool PartLevel
        {
            get
            {
                return _dss.PartLevel;
            }
            set
            {
                _dss.PartLevel = value;
            }
        }

        public bool RemoveAppearance
        {
            get
            {
                return _dss.RemoveAppearance;
            }
            set
            {
                _dss.RemoveAppearance = value;
            }
        }

        /// <summary>
        /// Returns false without touching the native setting for a null entity, an entity with no
        /// native object, or an unhandled type; otherwise it replaces the setting's entities with a
        /// one-element array.
        /// </summary>
        public bool SetOneEntity(Entity entity)
        {
            if (entity == null)
            {
                return false;
            }
            if (entity.AsNativeObject() == null)
            {
                return false;
            }
            Entity.EntityType entityType = entity.GetEntityType();
            if (entityType == Entity.EntityType.Assembly)
            {
                // An assembly document is represented by the root component of its active
                // configuration, so the native array holds a Component2 rather than the document.
                Entity rootEntity = entity.AsAssembly().GetActiveConfiguration().GetRootComponent().AsEntity();
                _dss.Entities = new SolidWorks.Interop.sldworks.Component2[] { rootEntity.AsNativeObject() as SolidWorks.Interop.sldworks.Component2 };
            }
            else if (entityType == Entity.EntityType.Part)
            {
                Entity rootEntity = entity.AsPart().GetActiveConfiguration().GetRootComponent().AsEntity();
                _dss.Entities = new SolidWorks.Interop.sldworks.Component2[] { rootEntity.AsNativeObject() as SolidWorks.Interop.sldworks.Component2 };
            }
            else if (entityType == Entity.EntityType.Component)
            {
                _dss.Entities = new SolidWorks.Interop.sldworks.Component2[] { entity.AsNativeObject() as SolidWorks.Interop.sldworks.Component2 };
            }
            else if (entityType == Entity.EntityType.Body)
            {
                _dss.Entities = new SolidWorks.Interop.sldworks.Body2[] { entity.AsNativeObject() as SolidWorks.Interop.sldworks.Body2 };
            }
            else if (entityType == Entity.EntityType.Feature)
            {
                _dss.Entities = new SolidWorks.Interop.sldworks.Feature[] { entity.AsNativeObject() as SolidWorks.Interop.sldworks.Feature };
            }
            else if (entityType == Entity.EntityType.Surface)
            {
                // Surfaces are written as Body2, the same array type used for solid bodies.
                _dss.Entities = new SolidWorks.Interop.sldworks.Body2[] { entity.AsNativeObject() as SolidWorks.Interop.sldworks.Body2 };
            }
            else if (entityType == Entity.EntityType.Face)
            {
                _dss.Entities = new SolidWorks.Interop.sldworks.Face2[] { entity.AsNativeObject() as SolidWorks.Interop.sldworks.Face2 };
            }
            else
            {
                return false;
            }
            return true;
        }

        public Entity GetOneEntity()
        {
            // Only the first native entity is wrapped; null is returned when there are none or the
            // value is not an object array.
            var entities = _dss.Entities as object[];
            if (entities != null && entities.Count() > 0)
            {
                return new Entity(entities[0], _swInstance);
            }
            return null;
        }

        public int GetEntityCount()
        {
            return _dss.GetEntityCount();
        }

        public List<Entity> GetEntities()
        {
            var entities = new List<Entity>();
            // Gives null, not an empty list, when the native entities are not an object array; an
            // empty native array yields an empty list.
            var ents = _dss.Entities as object[];
            if (ents == null)
            {
                return null;
            }
            foreach (object ent in ents)
            {
                entities.Add(new Entity(ent, _swInstance));
            }
            return entities;
        }

        private void SetEntities(List<SW_API.Entity> entities)
        {
            if (entities == null)
            {
                return;
            }
            if (entities.Count == 0)
            {
                return;
            }
            //check if all same type
            Entity.EntityType entityType = entities[0].GetEntityType();
            // For example, a list of two faces followed by one body stops at the body, and nothing
            // is written.
            foreach (var ent in entities)
            {
                if (entityType != ent.GetEntityType())
                {
                    return;
                }
            }
            // Each entity type goes to one writer, with Surface sharing SetBodies with Body. Types
            // with no branch fall through with no effect, and SetModelDocs is reached only by a
            // direct call.
            if (entityType == Entity.EntityType.Assembly)
            {
                SetAssemblies(entities);
                return;
            }
            else if (entityType == Entity.EntityType.Part)
            {
                SetParts(entities);
                return;
            }
            else if (entityType == Entity.EntityType.Component)
            {
                SetComponents(entities);
                return;
            }
            else if (entityType == Entity.EntityType.Body)
            {
                SetBodies(entities);
                return;
            }
            else if (entityType == Entity.EntityType.Feature)
            {
                SetFeatures(entities);
                return;
            }
            else if (entityType == Entity.EntityType.Surface)
            {
                SetBodies(entities);
                return;
            }
            else if (entityType == Entity.EntityType.Face)
            {
                SetFaces(entities);
                return;
            }
        }

        /// <summary>
        /// Each public writer replaces the whole native entity list, with an empty array when no
        /// entry passes its check.
        /// </summary>
        public void SetAssemblies(List<SW_API.Entity> entities)
        {
            var list = new List<Component2>();
            foreach (var ent in entities)
            {
                //cannot relay on type, then go back compatible check it
                if (ent.IsAssembly())
                {
                    // The IsAssembly check is repeated because direct callers may pass mixed
                    // lists; entries that fail it are dropped without notice.
                    Entity rootEntity = ent.AsAssembly().GetActiveConfiguration().GetRootComponent().AsEntity();
                    list.Add(rootEntity.AsNativeObject() as Component2);
                }
            }
            _dss.Entities = list.ToArray();
        }

        public void SetParts(List<SW_API.Entity> entities)
        {
            var list = new List<Component2>();
            foreach (var ent in entities)
            {
                //cannot relay on type, then go back compatible check it
                if (ent.IsPart())
                {
                    // Unlike SetAssemblies, this reaches the active configuration through
                    // AsModelDoc rather than AsAssembly.
                    Entity rootEntity = ent.AsModelDoc().GetActiveConfiguration().GetRootComponent().AsEntity();
                    list.Add(rootEntity.AsNativeObject() as Component2);
                }
            }
            _dss.Entities = list.ToArray();
        }

        public void SetModelDocs(List<SW_API.Entity> entities)
        {
            var list = new List<ModelDoc2>();
            foreach (var ent in entities)
            {
                //cannot relay on type, then go back compatible check it
                if (ent.IsModelDoc())
                {
                    // Model documents are written directly as ModelDoc2 objects, not converted to
                    // root components as assemblies and parts are.
                    list.Add(ent.AsNativeObject() as ModelDoc2);
                }
            }
            _dss.Entities = list.ToArray();
        }

        public void SetComponents(List<SW_API.Entity> entities)
        {
            var list = new List<Component2>();
            foreach (var ent in entities)
            {
                //cannot relay on type, then go back compatible check it
                if (ent.IsComponent())
                {
                    list.Add(ent.AsNativeObject() as Component2);
                }
            }
            _dss.Entities = list.ToArray();
        }

        public void SetFaces(List<SW_API.Entity> entities)
        {
            var list = new List<Face2>();
            foreach (var ent in entities)
            {
                //cannot relay on type, then go back compatible check it
                if (ent.IsFace())
                {
                    list.Add(ent.AsNativeObject() as Face2);
                }
            }
            _dss.Entities = list.ToArray();
        }

        public void SetFeatures(List<SW_API.Entity> entities)
        {
            var list = new List<SolidWorks.Interop.sldworks.Feature>();
            foreach (var ent in entities)
            {
                //cannot relay on type, then go back compatible check it
                if (ent.IsFeature())
                {
                    list.Add(ent.AsNativeObject() as SolidWorks.Interop.sldworks.Feature);
                }
            }
            _dss.Entities = list.ToArray();
        }

        public void SetBodies(List<SW_API.Entity> entities)
        {
            var list = new List<Body2>();
            foreach (var ent in entities)
            {
                //cannot relay on type, then go back compatible check it
                if (ent.IsBody())
                {
                    // Surface entities routed here from SetEntities are kept only if IsBody also
                    // returns true for them.
                    list.Add(ent.AsNativeObject() as Body2);
                }
            }
            _dss.Entities = list.ToArray();
        }

        public int GetNameCount()
        {
            return _dss.GetNameCount();
        }
    }
}
