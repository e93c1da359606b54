/*
 * Wraps a SolidWorks annotation COM object, and every member forwards to it through _annotation.
 * Name, visibility and selection pass straight through. The text format and position methods catch
 * any exception and rethrow it as SWAPIException, with the original as the inner exception. Text
 * format changes read format index 0, edit it, then write it back.
 */
using SolidWorks.Interop.sldworks;
using System;

namespace SW_API
{
    public class Annotation : SWSelectableObject
    {
        internal Annotation(SolidWorks.Interop.sldworks.Annotation annotation) : base(annotation, ReleaseMode.RM_RELEASE)
        {

        }
        /// <summary>
        /// Recomputed on every use. The as cast gives null if ComObject is not an annotation, and
        /// members then throw NullReferenceException, which is wrapped only inside the try blocks.
        /// </summary>
        internal SolidWorks.Interop.sldworks.Annotation _annotation => ComObject as SolidWorks.Interop.sldworks.Annotation;
        public string Name
        {
            get => _annotation.GetName();
            set => _annotation.SetName(value);
        }
        public bool IsDangling => _annotation.IsDangling();
        /// <summary>
        /// Writes the raw value 3 rather than an enum member, so Visible afterwards reports
        /// whatever AnnotationVisibilityState holds for 3.
        /// </summary>
        public void Hide() => _annotation.Visible = 3;
        public AnnotationVisibilityState Visible
        {
            get => (AnnotationVisibilityState)_annotation.Visible;
            set => _annotation.Visible = (int)value;
        }
        public override bool Select(bool append, SelectData selectData)
        {
            // A null selectData reaches Select3 as null through the null-conditional access
            // instead of throwing.
            return _annotation.Select3(append, selectData?._selectData);
        }
        public void SetTextFormat(bool? BackWards = null, bool? Bold = null, double? CharHeight = null, int? CharHeightInPts = null, double? CharSpacingFactor = null, double? Escapement = null,
               bool? Italic = null, double? LineLength = null, double? LineSpacing = null, double? ObliqueAngle = null, bool? Strikeout = null, string TypeFaceName = "", bool? Underline = null,
               bool? UpsideDown = null, bool? Vertical = null, double? WidthFactor = null)
        {
            try
            {
                // The current format is fetched first so that any argument left null keeps its
                // present value. If the result is not a TextFormat, tf is null and the first
                // assignment throws, ending up as SWAPIException.
                var tf = _annotation.GetTextFormat(0) as SolidWorks.Interop.sldworks.TextFormat;

                tf.BackWards = BackWards.HasValue ? BackWards.Value : tf.BackWards;
                tf.Bold = Bold.HasValue ? Bold.Value : tf.Bold;
                tf.CharHeight = CharHeight.HasValue ? CharHeight.Value : tf.CharHeight;
                tf.CharHeightInPts = CharHeightInPts.HasValue ? CharHeightInPts.Value : tf.CharHeightInPts;
                tf.CharSpacingFactor = CharSpacingFactor.HasValue ? CharSpacingFactor.Value : tf.CharSpacingFactor;
                tf.Escapement = Escapement.HasValue ? Escapement.Value : tf.Escapement;
                tf.Italic = Italic.HasValue ? Italic.Value : tf.Italic;
                tf.LineLength = LineLength.HasValue ? LineLength.Value : tf.LineLength;
                tf.LineSpacing = LineSpacing.HasValue ? LineSpacing.Value : tf.LineSpacing;
                tf.ObliqueAngle = ObliqueAngle.HasValue ? ObliqueAngle.Value : tf.ObliqueAngle;
                tf.Strikeout = Strikeout.HasValue ? Strikeout.Value : tf.Strikeout;
                // The typeface signals keep-current with an empty or null string rather than a
                // nullable, so a face name cannot be cleared this way.
                tf.TypeFaceName = (!String.IsNullOrEmpty(TypeFaceName)) ? TypeFaceName : tf.TypeFaceName;
                tf.Underline = Underline.HasValue ? Underline.Value : tf.Underline;
                tf.UpsideDown = UpsideDown.HasValue ? UpsideDown.Value : tf.UpsideDown;
                tf.Vertical = Vertical.HasValue ? Vertical.Value : tf.Vertical;
                tf.WidthFactor = WidthFactor.HasValue ? WidthFactor.Value : tf.WidthFactor;
                 
                // No change reaches the annotation until this call writes the edited TextFormat
                // back to format index 0.
                _annotation.SetTextFormat(0, false, tf);
            }
            catch (Exception e) { throw new SWAPIException(ExceptionEx.FunctionFailedError, e); }
        }
        public void SetPosition(double x, double y, double z)
        {
            try
            {
                _annotation.SetPosition2(x, y, z);
            }
            catch (Exception e) { throw new SWAPIException(ExceptionEx.FunctionFailedError, e); }
        }
        public double[] GetPosition()
        {
            try
            {
                // Returns null rather than throwing when the result is not a double array.
                return _annotation.GetPosition() as double[];
            }
            catch (Exception e) { throw new SWAPIException(ExceptionEx.FunctionFailedError, e); }
        }
}
}
