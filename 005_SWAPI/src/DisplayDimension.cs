using System.Linq;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SW_API
{
    public class DisplayDimension
    {
        #region Member Variables

        private SolidWorks.Interop.sldworks.DisplayDimension _dimension;

        #endregion

        #region Properties

        public double Scale
        {
            get
            {
                return _dimension.Scale2;
            }
            set
            {
                _dimension.Scale2 = value;
            }
        }

        #endregion

        #region Constructor

        internal DisplayDimension(SolidWorks.Interop.sldworks.DisplayDimension dimension)
        {
            _dimension = dimension;
        }

        #endregion

        /// <summary>
        /// Sets the display dimension text to the specified string, or resets it to internal.
        /// </summary>
        /// <remarks>Dynamic reference geometry feature dimensions are read-only, and cannot be further modified.</remarks>
        public void SetText(string text)
        {
            // Text slot 0 is the only one written.
            _dimension.SetText(0, text);
        }

        public bool ShowDimensionValue
        {
            set
            {
                _dimension.ShowDimensionValue = value;
            }
            get
            {
                return _dimension.ShowDimensionValue;
            }
        }

        public bool OffsetText
        {
            set
            {
                _dimension.OffsetText = value;
            }
            get
            {
                return _dimension.OffsetText;
            }
        }

        public bool CenterText
        {
            get { return _dimension.CenterText; }

            set { _dimension.CenterText = value; }
        }

        public string GetNameForSelection()
        {
            return _dimension.GetNameForSelection();
        }

        public Annotation GetAnnotation()
        {
            return new Annotation(_dimension.GetAnnotation());
        }

        /// <summary>
        /// Gets this dimension's Dimension object. Not valid if this display dimension lies on a drawing
        /// or if you get a display dimension associated with an external feature.
        /// </summary>
        /// <param name="chamferIx">current chamfer dimension either 0 or 1 (see remarks)</param>
        /// <returns>
        /// This dimension's Dimension object. Returns NULL if:
        /// 
        ///  the current model is a drawing
        /// 
        ///  the currently referencing model is the part and this display dimension is associated with an external feature (in the assembly)
        ///  
        ///  the currently referencing model is the assembly and this display dimension is associated with an external to component feature. 
        ///  In this case, the caller must pass in the display dimension from GetDisplayDimension2.
        /// 
        /// This API supports tracing hole wizard fasteners. If the caller passes in a hole wizard fastener display dimension from a valid model,
        /// then it can call SolidWorks.Interop.sldworks.IDisplayDimension::GetDimension2. chamferIx indicates the state of a chamfer when used
        /// </returns>
        /// <remarks>
        /// Dimensions of hole wizard fasteners have two sides that can be viewed: by default, they are formatted as X/X. 
        /// Each side is set differently depending on the chamfer. For example, if you select a chamfer in the  Add Hole PropertyManager, 
        /// sides 0 and 1 of the hole depth dimension will be different. 
        /// </remarks>
        public Dimension GetDimension(int chamferIx = 0)
        {
            // The native result is wrapped even when it is null, for example on a drawing, so the
            // failure shows only when the Dimension is used.
            return new Dimension(_dimension.GetDimension2(chamferIx));
        }

        public override string ToString()
        {
            return GetNameForSelection();
        }
    }
}
