/*
 * Wraps one SOLIDWORKS configuration of a model document. Names, marks and display-state calls
 * pass straight through, while parameter and custom property work goes through SWExtension helpers
 * whose failures are rewrapped as SWAPIException. The owning ModelDocument is used to build
 * property link expressions from its file name. The SldWorks instance is handed on to the
 * Component and Scene wrappers this class returns. Disposing drops the document reference without
 * closing the document.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SolidWorksTools;

namespace SW_API
{
    public class Configuration : SWComObject
    {
        private ModelDocument _modelDoc;
        private SldWorks _swInstance;
        /// <summary>
        /// Typed view of the COM object held by the base class; it yields null if that object is
        /// not a configuration.
        /// </summary>
        internal SolidWorks.Interop.sldworks.Configuration _configuration { get { return ComObject as SolidWorks.Interop.sldworks.Configuration; } }

        internal Configuration(SolidWorks.Interop.sldworks.Configuration configuration, ModelDocument modelDoc, SldWorks swInstance) : base(configuration, ReleaseMode.RM_RELEASE)
        {
            _modelDoc = modelDoc;
            _swInstance = swInstance;
        }

        public bool IsDerived
        {
            get
            {
                return _configuration.IsDerived();
            }
        }

        public string Name
        {
            get { return _configuration.Name; }
            set { _configuration.Name = value;  }
        }

        public bool AddRebuildSaveMark
        {
            get { return _configuration.AddRebuildSaveMark; }
            set { _configuration.AddRebuildSaveMark = value; }
        }

        public bool DisplayMark
        {
            // The public name differs from the underlying one: DisplayMark reads and writes
            // LargeDesignReviewMark.
            get { return _configuration.LargeDesignReviewMark; }
            set { _configuration.LargeDesignReviewMark = value; }
        }

        public int ChildComponentDisplayInBOM
        {
            get { return _configuration.ChildComponentDisplayInBOM; }
            set { _configuration.ChildComponentDisplayInBOM = value; }
        }

        public bool RenameDisplayState(string oldDS, string newDS)
        {
            return _configuration.RenameDisplayState(oldDS, newDS);
        }

        public bool ApplyDisplayState(string name)
        {
            return _configuration.ApplyDisplayState(name);
        }

        public bool CreateDisplayState(string name)
        {
            return _configuration.CreateDisplayState(name);
        }

        public bool ContainsDisplayState(string name)
        {
            return GetDisplayStateNames().Contains(name);
        }

        public bool DeleteDisplayState(string name)
        {
            // The name is checked first, so an unknown display state returns false without calling
            // delete. The check itself throws if the state list cannot be read.
            return ContainsDisplayState(name) ? _configuration.DeleteDisplayState(name) : false;
        }

        public double[] GetDisplayStateProperties(string dsName)
        {
            if (ContainsDisplayState(dsName))
            {
                return _configuration.GetDisplayStateProperties(dsName);
            }
            else
            {
                // An unknown display state yields an empty array rather than null.
                return new double[0];
            }
        }

        public string[] GetDisplayStateNames()
        {
            // A null here covers both a missing result and one that is not a sequence of strings,
            // and both cases throw.
            var dsObjs = _configuration.GetDisplayStates() as IEnumerable<string>;

            if (dsObjs == null)
            {
                throw new SWAPIException("Failed to retrieve display state name for configuration " + _configuration.Name);
            }

            return dsObjs.ToArray();
        }

        public Dictionary<string, string> GetParameters()
        {
            try
            {
                // Keys and values come back as parallel object arrays matched by index. A null key
                // array, a shorter value array or a duplicate key throws inside the try and
                // surfaces as SWAPIException.
                SWExtension.SW_GetParameters(_configuration, out object keys, out object values);

                var keysArray = keys as object[];
                var valuesArray = values as object[];

                var dict = new Dictionary<string, string>();

                for (int i = 0; i < keysArray.Count(); i++)
                {
                    var key = keysArray[i] as string;
                    // Values are converted with the invariant culture, so a double 2.5 becomes
                    // "2.5" whatever the user's locale is.
                    var value = Convert.ToString(valuesArray[i], CultureInfo.InvariantCulture);
                    dict.Add(key, value);
                }

                return dict;
            }
            catch (System.Exception exception)
            {
                throw new SWAPIException("GetParameters failed!", exception);
            }
        }



        public void SetParameters(string[] keys, string[] values)
        {
            try
            {
                SWExtension.SW_SetParameters(_configuration, keys, ref values);
            }
            catch (System.Exception exception)
            {
                throw new SWAPIException("SetParameters failed!", exception);
            }
        }


        public void addMassToCustomPropertiesIfNecessary()
        {
            string massSW = @"""SW-Mass@@" + _configuration.Name + "@" + Path.GetFileName(_modelDoc.PathNameSafe) + "\"";
            AddCustomProperty("Masa", CustomInfoType.Text, massSW, CustomPropertyAddOption.OnlyIfNew);
        }

        public void addMaterialToCustomPropertiesIfNecessary()
        {
            // Uses the same link pattern as the mass property, but for SW-Material, and stores it
            // under Material.
            string massSW = @"""SW-Material@@" + _configuration.Name + "@" + Path.GetFileName(_modelDoc.PathNameSafe) + "\"";
            AddCustomProperty("Material", CustomInfoType.Text, massSW, CustomPropertyAddOption.OnlyIfNew);
        }

        /// <summary>
        /// Get all the config specific properties
        /// </summary>
        public Dictionary<string, object> GetAllCustomProperties()
        {
            var cpm = new Dictionary<string, object>();
            // Collect custom properties
            object vNameArr = null;
            object vTypeArr = null;
            object vValueArr = null;
            object vResValArr = null;

            _configuration.CustomPropertyManager.GetAll2(ref vNameArr, ref vTypeArr, ref vValueArr, ref vResValArr);
            return cpm;
        }

        public void AddCustomProperty(string fieldName, CustomInfoType fieldType, string fieldValue, CustomPropertyAddOption overwrite)
        {
            try
            {
                SWExtension.SW_AddCustomProperty(_configuration, fieldName, fieldType, fieldValue, overwrite);
            }
            catch (System.Exception exception)
            {
                throw new SWAPIException("SetParameters failed!", exception);
            }
        }

        public Component GetRootComponent()
        {
            // Returns null instead of a wrapper when there is no root component, so callers must
            // check for null.
            var component = _configuration.GetRootComponent3(false);
            if(component == null)
            {
                return null;
            }
            else
            {
                return new Component(component, _swInstance);
            }
        }

        public Scene GetScene()
        {
            // Follows the same null rule as GetRootComponent: when there is no scene, this returns
            // null rather than a wrapper.
            var scene = _configuration.GetScene();
            if(scene == null)
            {
                return null;
            }
            else
            {
                return new Scene(scene, _swInstance);
            }
        }

        public override void Dispose()
        {
            //we are not the owner, don't close whole document just because configuration is released!
            _modelDoc = null;

            // Because _modelDoc is cleared before the base release, later calls that build links
            // from the document path would fail on this object.
            base.Dispose();
        }
}
}
