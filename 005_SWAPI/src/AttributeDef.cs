/*
 * Wraps a native attribute definition: it adds double-valued parameters, registers the definition
 * and creates attribute instances in a document, optionally owned by an entity.
 * GetOrCreateAttribute tries creation first and, when that yields null, looks for an existing
 * attribute instead: on the owner entity if one is given, otherwise through a feature named like
 * the attribute.
 */
using System;

namespace SW_API
{
    public class AttributeDef
    {
        internal SolidWorks.Interop.sldworks.AttributeDef _attributeDef;
        private SldWorks _swInstance;

        internal AttributeDef(SolidWorks.Interop.sldworks.AttributeDef attributeDef, SldWorks instance)
        {
            _attributeDef = attributeDef;
            _swInstance = instance;
        }

        public bool AddParameter(string nameIn, int type, double defaultValue)
        {
            // The fourth native argument is always passed as 0.
            return _attributeDef.AddParameter(nameIn, type, defaultValue, 0);
        }

        public bool Register()
        {
            return _attributeDef.Register();
        }

        public Attribute CreateAttribute(ModelDocument ownerDoc, Entity ownerObj, string nameIn, int options, int configurationOption)
        {
            SolidWorks.Interop.sldworks.Attribute attributeInterface = _attributeDef.CreateInstance5(
                ownerDoc._modelDoc,
                ownerObj != null ? ownerObj.AsNativeObject() : null,
                nameIn, options, configurationOption) as SolidWorks.Interop.sldworks.Attribute;

            if (attributeInterface == null)  return null;

            return new Attribute(attributeInterface, _swInstance);
        }

        public Attribute GetOrCreateAttribute(ModelDocument ownerDoc, Entity ownerObj, string nameIn, int options, int configurationOption)
        {
            Attribute attribute = CreateAttribute(ownerDoc, ownerObj, nameIn, options, configurationOption);

            // Creation yielding null is taken as the cue to look for an existing attribute.
            if (attribute == null)
            {
                if (ownerObj != null)
                {
                    // This result is returned as it is, even if null.
                    return ownerObj.FindAttribute(this, 0);
                }
                else
                {
                    // With no owner, nameIn is used as a feature name, and that feature's specific
                    // feature is used only if it is an Attribute.
                    Feature feature = ownerDoc.FeatureByName(nameIn);

                    if (feature != null)
                    {
                        SolidWorks.Interop.sldworks.Attribute attributeInterface = feature._feature.GetSpecificFeature2() as SolidWorks.Interop.sldworks.Attribute;

                        if (attributeInterface != null)  return new Attribute(attributeInterface, _swInstance);
                    }
                }
            }
            // Reached with null when no owner was given and no matching attribute feature was
            // found.
            return attribute;
        }
    }
}
