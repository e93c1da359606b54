/*
 * Wraps SolidWorks notes, pack-and-go settings and parameters in managed classes. Note reads its
 * size from the note's extent array and sends formatting and positioning through its Annotation
 * wrapper. SimulateSetNoteOrigin moves the note to a chosen origin and returns that shift, and
 * RotateAroundCenter takes the shift to rotate about the earlier anchor. PackAndGo forwards each
 * property to the COM object it holds. Parameter picks a getter or setter from the type code the
 * COM parameter reports, and ParameterBase defines that contract and its codes.
 */
using System.Collections;
using System.Collections.Generic;
using SystemEx;
using static SW_API.Lib;

namespace SW_API
{

    public class Note : SWComObject
    {
        /// <summary>
        /// The `as` cast yields null if the held object is not a Note, so every member below would
        /// then throw NullReferenceException.
        /// </summary>
        internal SolidWorks.Interop.sldworks.Note _note { get { return ComObject as SolidWorks.Interop.sldworks.Note; } }

        internal Note(SolidWorks.Interop.sldworks.Note note) : base(note, ReleaseMode.RM_RELEASE)
        { }

        public int LineCount { get { return _note.GetLineCount(); } }

        public double TextHeight
        {
            get { return _note.GetHeight(); }
            set { _note.SetHeight(value); }
        }
        /// <summary>
        /// Each read is a fresh COM call. Width uses indices 3 and 0 and Height uses 4 and 1, so
        /// each of them reads the extent twice. An extent of {0, 0, 0, 0.05, 0.01, 0} gives width
        /// 0.05 and height 0.01.
        /// </summary>
        public double[] Extent { get { return _note.GetExtent(); } }
        public double Width { get { return Extent[3] - Extent[0]; } }
        public double Height { get { return Extent[4] - Extent[1]; } }
        public double Angle { get { return _note.Angle; } set { _note.Angle = value; } }


        /// <summary>
        /// Builds a new Annotation wrapper on every access, so SetTextFormat and SetPosition each
        /// get their own.
        /// </summary>
        public Annotation NoteAnnotation { get { return new Annotation(_note.GetAnnotation()); } }

        /// <summary>
        /// Null arguments are passed through unchanged, and Annotation.SetTextFormat decides what
        /// they mean.
        /// </summary>
        public void SetTextFormat(bool? BackWards = null, bool? Bold = null, double? CharHeight = null,
            int? CharHeightInPts = null, double? CharSpacingFactor = null, double? Escapement = null,
            bool? Italic = null, double? LineLength = null, double? LineSpacing = null,
            double? ObliqueAngle = null, bool? Strikeout = null, string TypeFaceName = "",
            bool? Underline = null, bool? UpsideDown = null, bool? Vertical = null, double? WidthFactor = null)
        {
            NoteAnnotation.SetTextFormat(BackWards, Bold, CharHeight, CharHeightInPts, CharSpacingFactor,
                Escapement, Italic, LineLength, LineSpacing, ObliqueAngle, Strikeout, TypeFaceName,
                Underline, UpsideDown, Vertical, WidthFactor);
        }

        public void SetPosition(double x, double y, double z)
        {
            try
            {
                NoteAnnotation.SetPosition(x, y, z);
            }
            catch (System.Exception ex)
            {
                // Any failure is rethrown as SWAPIException with FunctionFailedError, and the
                // original exception is kept as the inner one.
                throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
            }
        }

        /// <summary>
        /// translates calculates the origin. should be done before Rotation
        /// </summary>
        /// <returns>translation vector</returns>
        public Vector2 SimulateSetNoteOrigin(NoteOriginPositino orgPosition)
        {
            // Uses the raw COM annotation so that SetPosition2 can be called directly.
            var ann = _note.GetAnnotation() as SolidWorks.Interop.sldworks.Annotation;
            var pos = ann.GetPosition() as double[];

            double translationX = 0;
            double translationY = 0;

            switch (orgPosition)
            {
                case NoteOriginPositino.BOTTOM_LEFT:
                    translationY = this.Height;
                    break;

                case NoteOriginPositino.CENTER_LEFT:
                    translationY = this.Height / 2;
                    break;

                case NoteOriginPositino.CENTER_CENTER:
                    translationX = -this.Width / 2;
                    translationY = this.Height / 2;
                    break;

                default:
                    return Vector2.Zero;
            }

            // The z coordinate is kept as it was.
            ann.SetPosition2(pos[0] + translationX, pos[1] + translationY, pos[2]);
            return new Vector2(translationX, translationY);
        }

        /// <summary>
        /// t1 is the vector returned by SimulateSetNoteOrigin. en (-t1) points from the current
        /// anchor back to the earlier one. The note is then shifted by en minus en rotated, which
        /// puts the rotated earlier anchor back where it was. For a 180° turn, en rotated is -en,
        /// so the shift is 2·en: t1 of (-0.02, 0.005) gives (0.04, -0.01).
        /// </summary>
        public void RotateAroundCenter(double degreesAngle, Vector2 t1)
        {
            var angleSWCompatible = (degreesAngle * System.Math.PI) / 180;
            // Angle takes radians, while Rotate below is given the degree value.
            this.Angle = angleSWCompatible;

            // The position is read after the angle is set, and the correction is added to it.
            var pos = this.NoteAnnotation.GetPosition();
            var en = Vector2.Zero - t1;
            var en2 = en.Rotate(degreesAngle);
            var tr2 = (Vector2.Zero - en2) + en;

            NoteAnnotation.SetPosition(pos[0] + tr2.X, pos[1] + tr2.Y, pos[2]);
        }
    }

    /// <summary>
    /// Holds the COM object in a plain field and does not derive from SWComObject, unlike the other
    /// wrappers here.
    /// </summary>
    public class PackAndGo
    {
        internal SolidWorks.Interop.sldworks.PackAndGo _packAndGo;
        public PackAndGo(SolidWorks.Interop.sldworks.PackAndGo packAndGo)
        {
            _packAndGo = packAndGo;
        }

        public bool IncludeDrawings { get => _packAndGo.IncludeDrawings; set => _packAndGo.IncludeDrawings = value; }
        public bool FlattenToSingleFolder { get => _packAndGo.FlattenToSingleFolder; set => _packAndGo.FlattenToSingleFolder = value; }
        public bool IncludeSimulationResults { get => _packAndGo.IncludeSimulationResults; set => _packAndGo.IncludeSimulationResults = value; }
        public bool IncludeSuppressed { get => _packAndGo.IncludeSuppressed; set => _packAndGo.IncludeSuppressed = value; }
        public bool IncludeToolboxComponents { get => _packAndGo.IncludeToolboxComponents; set => _packAndGo.IncludeToolboxComponents = value; }
        public string AddPrefix { get => _packAndGo.AddPrefix; set => _packAndGo.AddPrefix = value; }
        public string AddSuffix { get => _packAndGo.AddSuffix; set => _packAndGo.AddSuffix = value; }
        public void SetSaveToName(string saveToPath, bool overrideNames = false)
        {
            // The COM call takes the flag first and the path second, the reverse of this method's
            // parameters.
            _packAndGo.SetSaveToName(overrideNames, saveToPath);
        }

        public IEnumerable<string> GetDocumentNames()
        {
            object names;
            _packAndGo.GetDocumentNames(out names);
            // Returns null if the out value is not a sequence of strings.
            return names as IEnumerable<string>;
        }
    }

    public class Parameter : ParameterBase
    {
        internal SolidWorks.Interop.sldworks.IParameter _parameter { get { return ComObject as SolidWorks.Interop.sldworks.IParameter; } }
        internal Parameter(SolidWorks.Interop.sldworks.IParameter parameter) : base(parameter)
        {

        }

        /// <summary>
        /// The name is read-only here, so assigning it throws NotSupportedException.
        /// </summary>
        public override string Name { get { return _parameter.GetName(); } set { throw new System.NotSupportedException(); } }
        /// <summary>
        /// The COM type code is cast straight to ValueType, so a code outside the enum reaches the
        /// default branches.
        /// </summary>
        public override ValueType Type { get { return (ValueType)_parameter.GetType(); } }

        public object getValue()
        {
            switch (Type)
            {
                // Integer parameters are also read with GetDoubleValue, so they come back boxed as
                // double.
                case ValueType.Double: case ValueType.Integer: return _parameter.GetDoubleValue();
                case ValueType.String: return _parameter.GetStringValue();
                case ValueType.DVector:
                    {
                        _parameter.GetVector(out double x, out double y, out double z);
                        return new Vector3(x, y, z);
                    }
                default: throw new SWAPIException($"Invalid parameter type - {Type} ");
            }
        }

        public override void SetValueFromString(string value)
        {
            switch (Type)
            {
                case ValueType.Double:
                case ValueType.Integer:
                    {
                        double val = System.Convert.ToDouble(value);
                        _parameter.SetDoubleValue(val);
                        break;
                    }
                case ValueType.String:
                {
                    _parameter.SetStringValue(value);
                    break;
                }
                case ValueType.DVector:
                    {
                        // The vector text is parsed by Ext.fromStringToVec3, and its format rules
                        // apply here.
                        Vector3 vec = Ext.fromStringToVec3(value);
                        _parameter.SetVector(vec.X, vec.Y, vec.Z);
                        break;
                    }
                default: throw new SWAPIException($"Invalid parameter type - {Type} ");
            }
        }
        /// <summary>
        /// Only numeric types can be written this way. String and vector parameters throw
        /// NotSupportedException and must be set through SetValueFromString. A null value converts
        /// to 0.
        /// </summary>
        public void setValue(object value)
        {
            switch (Type)
            {
                case ValueType.Double: case ValueType.Integer: 
                {
                    double val = System.Convert.ToDouble(value);
                    _parameter.SetDoubleValue(val);
                    break;
                }
                case ValueType.String: {
                        throw new System.NotSupportedException();
                    }
                case ValueType.DVector:
                    {
                        throw new System.NotSupportedException();
                    }
                default: throw new SWAPIException($"Invalid parameter type - {Type} ");
            }
        }

        /// <summary>
        /// Reading supports all three types, but writing through Value supports only numeric ones.
        /// </summary>
        public override object Value { get { return getValue(); } set { setValue(value); } }
    }

    public abstract class ParameterBase : SWComObject
    {

        public ParameterBase(object comObject) : base(comObject, ReleaseMode.RM_RELEASE)
        { }


        /// <summary>
        /// The numbers match the codes cast from the COM parameter's GetType.
        /// </summary>
        public enum ValueType
        {
            Unknown = -1,
            Double = 0,
            String = 1,
            Integer = 2,
            DVector = 3,
        }

        public abstract string Name { get; set; }
        public abstract ValueType Type { get; }
        public abstract object Value { get; set; }

        public abstract void SetValueFromString(string value);
    }


}
