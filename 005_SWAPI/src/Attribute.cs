/*
 * Wraps a native SolidWorks attribute and returns what it is attached to (entity, component or
 * body) or one of its named parameters, each in this library's own wrapper type. Every getter
 * returns null when the native call gives null instead of wrapping it, and the stored SldWorks
 * instance is passed on to each new Entity, Component and Body.
 */
using System;

namespace SW_API
{
    public class Attribute
    {
        /// <summary>
        /// Internal so other wrappers in this library can reach the native object.
        /// </summary>
        internal SolidWorks.Interop.sldworks.Attribute _attribute;
        private SldWorks _swInstance;

        internal Attribute(SolidWorks.Interop.sldworks.Attribute attribute, SldWorks instance)
        {
            _attribute = attribute;
            _swInstance = instance;
        }

        public string Name { get { return _attribute.GetName(); } }

        public bool Delete(bool buildTree)
        {
            return _attribute.Delete(buildTree);
        }
        public Entity GetEntity()
        {
            dynamic entityInterface = _attribute.GetEntity2();

            if (entityInterface == null)  return null;

            return new Entity(entityInterface, _swInstance);
        }
        public Component GetComponent()
        {
            SolidWorks.Interop.sldworks.Component2 componentInterface = _attribute.IGetComponent2();

            if (componentInterface == null)  return null;

            return new Component(componentInterface, _swInstance);
        }

        public Body GetBody()
        {
            SolidWorks.Interop.sldworks.Body2 body2Interface = _attribute.GetBody();

            if (body2Interface == null) return null;

            return new Body(body2Interface, _swInstance);
        }

        public Parameter GetParameter(string nameIn)
        {
            // The as cast gives null when the returned object is not a Parameter, so a missing
            // name and a wrong type both end in null.
            SolidWorks.Interop.sldworks.Parameter parameterInterface = _attribute.GetParameter(nameIn) as SolidWorks.Interop.sldworks.Parameter;

            if (parameterInterface == null) return null;

            return new Parameter(parameterInterface);
        }
    }
}
