using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SystemEx;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace SW_API
{
    public class DrawingView
    {
        internal View _view;
        internal DrawingDocument _drawingDoc;

        internal DrawingView(View view, DrawingDocument drawingDoc)
        {
            _drawingDoc = drawingDoc;
            _view = view;
        }

        /// <summary>
        /// Gets or sets the name of the view.
        /// </summary>
        public string Name
        {
            get
            {
                return _view.SW_GetViewName();
            }
            set
            {
                _view.SetName2(value);
            }
        }

        /// <summary>
        /// Gets the type of the view (e.g. projected, drawing, etc...)
        /// </summary>
        public DrawingViewTypes Type
        {
            get => (DrawingViewTypes)_view.Type;
        }

        /// <summary>
        /// Gets the path to the referenced part/assembly document.
        /// </summary>
        public string ReferencedDocument
        {
            get => _view.ReferencedDocument?.GetPathName();
        }

        /// <summary>
        /// Gets or sets the referenced configuration of the view.
        /// </summary>
        public string ReferencedConfiguration
        {
            get => _view.ReferencedConfiguration;
            set => _view.ReferencedConfiguration = value;
        }

        /// <summary>
        /// Gets or sets the position of this view of a sheet.
        /// </summary>
        public Vector2 Position
        {
            get
            {
                // The view position is read as a two-element array of x then y.
                double[] arr2 = _view.Position as double[];
                return new Vector2(arr2[0], arr2[1]);
            }
            set => _view.Position = value.ToArr2();
        }

        /// <summary>
        /// Get the width of this view [in meters].
        /// </summary>
        public double Width
        {
            get => _view.SW_GetViewWidth();
        }

        /// <summary>
        /// Get the height of this view [in meters].
        /// </summary>
        public double Height
        {
            get => _view.SW_GetViewHeight();
        }

        /// <summary>
        /// Gets or sets the scale of this view.
        /// </summary>
        public double Scale
        {
            get
            {
                return _view.ScaleDecimal;
            }
            set
            {
                _view.ScaleDecimal = value;
            }
        }

        /// <summary>
        /// Gets or sets whether to use the parent's scale or not.
        /// </summary>
        public bool UseParentScale
        {
            get
            {
                return _view.UseParentScale;
            }
            set
            {
                _view.UseParentScale = value;
            }
        }

        /// <summary>
        /// Gets or sets the UseSheetScale state.
        /// </summary>
        public int UseSheetScale
        {
            get
            {
                return _view.UseSheetScale;
            }
            set
            {
                _view.UseSheetScale = value;
            }
        }

        /// <summary>
        /// Gets or sets a pre-calculated double array containing the view scale.
        /// </summary>
        public double[] ScaleRatio
        {
            get
            {
                return _view.ScaleRatio;
            }
            set
            {
                _view.ScaleRatio = value;
            }
        }

        /// <summary>
        /// Gets the view's model to view transformation.
        /// </summary>
        public MathTransform ModelToViewTransform => new MathTransform(_view.ModelToViewTransform, _drawingDoc.SWInstance);

        /// <summary>
        /// Gets the orientation of this view.
        /// </summary>
        public string Orientation => _view.GetOrientationName();

        /// <summary>
        /// Returns true if this view has break lines.
        /// </summary>
        public bool HasBreakLines
        {
            get
            {
                // Any break line counts here, whether or not the view is currently shown broken,
                // which is what Broken reports.
                return _view.GetBreakLineCount2(out int _) > 0;
            }
        }

        /// <summary>
        /// Gets whether this view is actually broken or not.
        /// </summary>
        public bool Broken => _view.SW_IsBroken();

        /// <summary>
        /// Gets or sets whether the linked parent sketch block will update this view.
        /// </summary>
        public bool LinkParentConfiguration
        {
            get
            {
                return _view.LinkParentConfiguration;
            }
            set
            {
                _view.LinkParentConfiguration = value;
            }
        }

        /// <summary>
        /// Gets or sets the flip view state.
        /// </summary>
        public bool FlipView
        {
            get
            {
                return _view.FlipView;
            }
            set
            {
                _view.FlipView = value;
            }
        }

        /// <summary>
        /// Gets or sets whether this views should show the sheet metal bend notes.
        /// </summary>
        public bool ShowSheetMetalBendNotes
        {
            get
            {
                return _view.ShowSheetMetalBendNotes;
            }
            set
            {
                _view.ShowSheetMetalBendNotes = value;
            }
        }

        /// <summary>
        /// Activates this view.
        /// </summary>
        /// <exception cref="SWAPIException">FUNCTION_FAILED</exception>
        public bool Activate()
        {
            try
            {
                // Activation goes through the document using the view's name, so it depends on
                // view names being distinct. Any exception is rethrown wrapped as a
                // SWAPIException.
                return _drawingDoc.ActivateView(Name);
            }
            catch (Exception ex)
            {
                throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
            }
        }

        /// <summary>
        /// Select this view.
        /// </summary>
        public bool SelectView(bool append = false, int mark = 0)
        {
            return _drawingDoc.SelectView(Name, append, mark);
        }

        /// <summary>
        /// Sets the position of this view.
        /// </summary>
        /// <param name="vector">The vector to set the position to.</param>
        public void SetPosition(Vector2 vector)
        {
            _view.Position = vector.ToArr2();
        }

        /// <summary>
        /// Breaks the current view.
        /// </summary>
        public bool BreakView()
        {
            // The view must be selected in the document first, because breaking and unbreaking act
            // on the current selection.
            _drawingDoc.SelectView(this);
            _drawingDoc.BreakView();
            // Success is judged by re-reading the broken state, not by the result of the document
            // call.
            return Broken;
        }

        /// <summary>
        /// Un-breaks the current view.
        /// </summary>
        public bool UnBreakView()
        {
            _drawingDoc.SelectView(this);
            _drawingDoc.UnBreakView();
            return !Broken;
        }

        /// <summary>
        /// Returns the base view of For all views.
        /// </summary>
        public DrawingView GetBaseView()
        {
            // Views with no base view give null.
            dynamic swView = _view.GetBaseView();
            return swView == null ? null : new DrawingView(swView, _drawingDoc);
        }

        /// <summary>
        /// Gets the outline of this view.
        /// </summary>
        /// <returns>[x_min, y_min, x_max, y_max].</returns>
        public double[] GetOutline() => _view.GetOutline() as double[];

        /// <summary>
        /// Sets the display mode of a sketch in this view.
        /// </summary>
        /// <param name="mode">The mode to use. Note that some modes have requirements before they can be set.</param>
        public bool SetDisplayMode(DisplayMode mode)
        {
            return _view.SetDisplayMode3(false, (int)mode, false, false);
        }

        /// <summary>
        /// Gets the sketch containging this view.
        /// </summary>
        public Sketch GetSketch()
        {
            return new Sketch(_view.GetSketch(), _drawingDoc);
        }

        /// <summary>
        /// Gets the neighbour view of this view.
        /// </summary>
        public DrawingView GetNext()
        {
            DrawingView view = SWExtension.SW_GetNextView(this);
            return view == null ? null : view;
        }

        /// <summary>
        /// Fits this view to the current sheet.
        /// </summary>
        /// <param name="desiredOutline">The outline of the sheet. If none specifed, then the same size as sheet. [millimeters, min_x, min_y, max_x, max_y]</param>
        /// <param name="overflowTolerance">How close to the edge before attempting various scale solutions.</param>
        public void FitViewToOutline(double[] desiredOutline, bool useBreakLines = true, double overflowTolerance = 10, bool useSheetScale = false, double? customDecimalScale = null)
        {
            double requiredWidth = desiredOutline[2] - desiredOutline[0];
            double requiredHeight = desiredOutline[3] - desiredOutline[1];

            if (customDecimalScale.HasValue)
            {
                // The ratio is stored as 1:N, with N being the reciprocal of the decimal scale
                // rounded to one decimal place. For example, 0.25 gives 1:4 and 0.3 gives 1:3.3.
                ScaleRatio = new double[] { 1, Math.Round(1 / (double)customDecimalScale, 1) };
            }
            else if (useSheetScale)
            {
                _view.UseSheetScale = 1;
            }
            else
            {
                // The view is reset to 1:1 before Width and Height are read, so both fit ratios
                // are measured against the unscaled view.
                ScaleRatio = new double[] { 1, 1 };
                // Calulate the difference to fit the view
                var insertWidthDiff = requiredWidth / Width;
                var insertHeightDiff = requiredHeight / Height;

                // Max picks the smaller reduction, so the view still overflows on its worse axis,
                // and break lines then remove that overflow. Min shrinks until both axes fit. For
                // example, with 200x100 required and a 400x100 view, the ratios are 0.5 and 1.0:
                // Max gives 1:1 and Min gives 1:2.
                if (useBreakLines)
                {
                    ScaleRatio = new double[] { 1, Math.Round(1 / Math.Max(insertWidthDiff, insertHeightDiff), 1) };
                }
                else
                {
                    ScaleRatio = new double[] { 1, Math.Round(1 / Math.Min(insertWidthDiff, insertHeightDiff), 1) };
                }
            }

            // Attempt to break if needed.
            if (useBreakLines)
            {
                // The view is unbroken first so the break-line methods measure its full height and
                // width rather than an already shortened one.
                UnBreakView();
                // Both axes use 2 breaks, 1 mm gaps and a 10 mm tolerance here, whatever tolerance
                // the caller passed.
                InsertHorizontalBreakLinesToFitHeight(requiredHeight, 2, 1, 10);
                InsertVerticalBreakLinesToFitWidth(requiredWidth, 2, 1, 10);

                // BreakView is only called when at least one break line was actually placed. If no
                // placement succeeded, the view stays unbroken and only centring follows.
                if (HasBreakLines)
                {
                    if (!BreakView())
                    {
                        throw new Exception("Failed to break view after placing break lines.");
                    }
                }
            }

            // The outline is read after breaking so centring uses the final, shortened geometry.
            dynamic outline = _view.GetOutline();

            double x = outline[0] + (outline[2] - outline[0]) / 2;
            double y = outline[1] + (outline[3] - outline[1]) / 2;

            // The desired outline is given in millimetres and is scaled by 0.001 to compare with
            // the view outline.
            double[] desired = (from d in desiredOutline select d * 0.001).ToArray();

            double desiredX = (desired[0] + (desired[2] - desired[0]) / 2);
            double desiredY = (desired[1] + (desired[3] - desired[1]) / 2);

            double diffX = Math.Abs(desiredX - x);
            double diffY = Math.Abs(desiredY - y);

            // The view moves by the distance between its outline centre and the desired centre, so
            // this equals adding (desired - current) on each axis. For example, a centre at x 0.10
            // with a desired x of 0.15 moves the view by +0.05.
            Vector2 vector = new Vector2(Position.X + (x > desiredX ? -diffX : diffX), Position.Y + (y > desiredY ? -diffY : diffY));
            SetPosition(vector);
        }

        /// <summary>
        /// Uses the outline of the base view in order to fit the outline of this view.
        /// This functions uses the size of this view in order to calculate scaling ratio.
        /// </summary>
        /// <param name="desiredOutline">The outline of the sheet. If none specifed, then the same size as sheet. [millimeters, min_x, min_y, max_x, max_y]</param>
        /// <param name="useBreakLines">Whether to use break lines.</param>
        /// <param name="overflowTolerance">How close to the edge before attempting various scale solutions.</param>
        public void FitViewToOutlineFromBaseView(double[] desiredOutline, bool useBreakLines = true, double overflowTolerance = 10)
        {
            DrawingView baseView = GetBaseView();
            // The view takes the base view's scale instead of computing its own. GetBaseView
            // returns null when there is no base view, and that null is dereferenced here.
            ScaleRatio = baseView.ScaleRatio;

            // Width and height in millimeter
            double requiredWidth = (desiredOutline[2] - desiredOutline[0]);
            double requiredHeight = (desiredOutline[3] - desiredOutline[1]);

            // Add/subtract so we are able to break etc.
            bool tooLargeHeight = Height - requiredHeight > overflowTolerance;
            bool tooLargeWidth = Width - requiredWidth > overflowTolerance;

            if (!useBreakLines)
            {
                return;
            }

            UnBreakView();

            // Break view to fit
            if (tooLargeHeight)
            {
                // Each axis is only broken when it exceeds the required size by more than
                // overflowTolerance. The break methods apply their own 10 mm check as well.
                InsertHorizontalBreakLinesToFitHeight(requiredHeight, 2, 1, 10);
            }
            if (tooLargeWidth)
            {
                InsertVerticalBreakLinesToFitWidth(requiredWidth, 2, 1, 10);
            }

            if (HasBreakLines)
            {
                if (!BreakView())
                {
                    throw new Exception("Failed to break view after placing break lines.");
                }
            }

            dynamic outline = _view.GetOutline();

            double x = outline[0] + (outline[2] - outline[0]) / 2;
            double y = outline[1] + (outline[3] - outline[1]) / 2;

            double[] desired = (from d in desiredOutline select d * 0.001).ToArray();
            double desiredX = (desired[0] + (desired[2] - desired[0]) / 2);
            double desiredY = (desired[1] + (desired[3] - desired[1]) / 2);

            double diffX = Math.Abs(desiredX - x);
            double diffY = Math.Abs(desiredY - y);

            Vector2 vector = new Vector2(Position.X + (x > desiredX ? -diffX : diffX), Position.Y + (y > desiredY ? -diffY : diffY));
            SetPosition(vector);
        }

        /// <summary>
        /// Attempts to insert horizontial break lines in order to fit the heigth necessary.
        /// The views actual height is used with the desired height to calculate where to insert the break.
        /// If a certain % is already reaching towards the required size, no break lines are added.
        /// The algoritm takes into account an overflow limit before attempting to place break lines.
        /// </summary>
        /// <param name="requiredHeight">The requred height in millimeters.</param>
        /// <param name="numberOfBreaks">Number of equspaced breaks.</param>
        /// <param name="gapSpace">The gap space between each break in millimeters.</param>
        /// <param name="overflowTolerance">Before the 'necessary' height to insert lines, is a non-necessary breakable area.</param>
        public void InsertHorizontalBreakLinesToFitHeight(double requiredHeight, int numberOfBreaks = 2, double gapSpace = 1, double overflowTolerance = 10)
        {
            // Zero or negative counts mean no breaks, and the method returns without touching the
            // view.
            if (numberOfBreaks <= 0)
            {
                // Just don't try to break if no breaks are specified.
                return;
            }

            // Divisible by 2*numerOfBreaks.
            if (numberOfBreaks % 2 != 0)
            {
                throw new Exception("Only even number of breaks currently supported. You can try to insert them manually...");
            }

            // Calculate ratio
            double av = overflowTolerance * 0.001;
            double ag = gapSpace * 0.001;

            // Convert to meter from mm
            double hRaw = Height * 0.001;
            double hDesired = requiredHeight * 0.001;

            // Current height - required height
            double r = hRaw - hDesired;

            // The view is left alone while the excess is below the tolerance. For example, a 10 mm
            // tolerance with 8 mm of excess inserts nothing.
            if (r < av)
            {
                // Return since boder is not yet breached.
                return;
            }

            // Calculate where to start the break
            // Multiply amount of break gaps by the gap space required between them.
            r = (r - numberOfBreaks * ag) / numberOfBreaks;
            // The gap is set on the view once, before any insert, so every break in this call uses
            // the same gap.
            _view.BreakLineGap = ag;

            // Height for each break area
            double hAreaBreak = hRaw / (2 * numberOfBreaks);

            List<Tuple<double, double>> failedBreakPlacement = new List<Tuple<double, double>>();

            for (int i = 0; i < numberOfBreaks; i++)
            {
                // Indices in the first half land above zero at (n/2 - i) bands, and the rest land
                // below at (n/2 - i - 1) bands. With n = 2 and band h, break 0 is centred at +h
                // and break 1 at -h. Zero itself is never a centre.
                double hTop = (i + 1 <= numberOfBreaks / 2) ? (numberOfBreaks / 2 - i) * hAreaBreak : (numberOfBreaks / 2 - (i + 1)) * hAreaBreak;

                double pos1 = hTop + r / 2;
                double pos2 = hTop - r / 2;

                // InsertBreak3 receives the lower position first, whatever the sign of r.
                double min = Math.Min(pos1, pos2);
                double max = Math.Max(pos1, pos2);

                dynamic breakSketch = _view.InsertBreak3((int)BreakLineOrientation.Vertical, min, max, (int)BreakLineStyle.ZigZag, 1, true);

                // A failed insert is recorded and the loop goes on, so later breaks are still
                // attempted. The retry happens once the other breaks exist.
                if (breakSketch == null)
                {
                    SWLogger.Warn("Failed to insert break lines! Will attempt 2nd pass.");
                    Tuple<double, double> tuple = new Tuple<double, double>(min, max);
                    failedBreakPlacement.Add(tuple);
                    continue;
                }
            }

            // Retry with reversed
            for (int i = failedBreakPlacement.Count - 1; i >= 0; i--)
            {
                dynamic breakSketch = _view.InsertBreak3((int)BreakLineOrientation.Vertical, failedBreakPlacement[i].Item1, failedBreakPlacement[i].Item2, (int)BreakLineStyle.ZigZag, 1, true);

                if (breakSketch == null)
                {
                    SWLogger.Warn("Failed to insert break lines on the 2nd pass! Will attempt 3nd pass (larger break area).");
                    // The last attempt widens the break by 0.01 on each side. A break that fails
                    // all three passes is only logged, and the method does not throw.
                    breakSketch = _view.InsertBreak3((int)BreakLineOrientation.Vertical, failedBreakPlacement[i].Item1 - 0.01, failedBreakPlacement[i].Item2 + 0.01, (int)BreakLineStyle.ZigZag, 1, true);

                    if (breakSketch == null)
                    {
                        SWLogger.Warn("Failed to insert break lines on the 3nd pass! Break lines not inserted.");
                    }
                }
            }
        }


        /// <summary>
        /// Attempts to insert vertical break lines in order to fit the width necessary.
        /// The views actual width is used with the desired width to calculate where to insert the break.
        /// If a certain % is already reaching towards the required size, no break lines are added.
        /// The algoritm takes into account an overflow limit before attempting to place break lines.
        /// </summary>
        /// <param name="requiredWidth">The requred width in millimeters.</param>
        /// <param name="numberOfBreaks">Number of equspaced breaks.</param>
        /// <param name="gapSpace">The gap space between each break in millimeters.</param>
        /// <param name="overflowTolerance">Before the 'necessary' width to insert lines, is a non-necessary breakable area.</param>
        /// <exception cref="Exception">Wierd number of breaks.</exception>
        public void InsertVerticalBreakLinesToFitWidth(double requiredWidth, int numberOfBreaks = 2, double gapSpace = 1, double overflowTolerance = 10)
        {
            if (numberOfBreaks <= 0)
            {
                // Just don't try to break if no breaks are specified.
                return;
            }

            // Divisble by 2*numerOfBreaks.
            if (numberOfBreaks % 2 != 0)
            {
                throw new Exception("Only even number of breaks currently supported.");
            }

            // Calculate ratio
            double av = overflowTolerance * 0.001;
            double ag = gapSpace * 0.001;

            // Convert to meter from mm
            double wRaw = Width * 0.001;
            double wDesired = requiredWidth * 0.001;

            // Current width - required width
            double r = wRaw - wDesired;

            if (r < av)
            {
                // Return since boder is not yet breached.
                return;
            }

            // Calculate where to start the break
            // Multiply amount of break gaps by the gap space required between them.
            r = (r - numberOfBreaks * ag) / numberOfBreaks;
            // As in the height method, the gap is set before inserting. This method has no widened
            // third pass, so a failure on the second pass is final and only logged.
            _view.BreakLineGap = ag;

            // Width for each break area
            double hAreaBreak = wRaw / (2 * numberOfBreaks);

            List<Tuple<double, double>> failedBreakPlacement = new List<Tuple<double, double>>();

            for (int i = 0; i < numberOfBreaks; i++)
            {
                // Band centres follow the same rule as the height method: n = 2 gives +w and -w,
                // where w is a quarter of the width.
                double hTop = (i + 1 <= numberOfBreaks / 2) ? (numberOfBreaks / 2 - i) * hAreaBreak : (numberOfBreaks / 2 - (i + 1)) * hAreaBreak;

                double pos1 = hTop + r / 2;
                double pos2 = hTop - r / 2;

                double min = Math.Min(pos1, pos2);
                double max = Math.Max(pos1, pos2);

                // Failures are collected here the same way and retried once after the first pass.
                dynamic breakSketch = _view.InsertBreak3((int)BreakLineOrientation.Horizontal, min, max, (int)BreakLineStyle.ZigZag, 1, true);

                if (breakSketch == null)
                {
                    SWLogger.Warn("Failed to insert break lines! Will attempt 2nd pass.");
                    Tuple<double, double> tuple = new Tuple<double, double>(min, max);
                    failedBreakPlacement.Add(tuple);
                    continue;
                }
            }

            // Retry with reversed
            for (int i = failedBreakPlacement.Count - 1; i >= 0; i--)
            {
                dynamic breakSketch = _view.InsertBreak3((int)BreakLineOrientation.Horizontal, failedBreakPlacement[i].Item1, failedBreakPlacement[i].Item2, (int)BreakLineStyle.ZigZag, 1, true);

                if (breakSketch == null)
                {
                    SWLogger.Warn("Failed to insert break lines on the 2nd pass!");
                }
            }
        }

        /// <summary>
        /// Get all the break lines in this view.
        /// </summary>
        /// <returns>A list of all the break sketches.</returns>
        public List<DrawingViewBreakLine> GetBreakLines()
        {
            List<DrawingViewBreakLine> l = new List<DrawingViewBreakLine>();

            // code holds the total number of doubles across all break lines, so it is split evenly
            // by count below.
            int count = _view.GetBreakLineCount2(out int code);
            if (count == 0)
            {
                return l;
            }

            // For example, a code of 12 for 2 lines gives 6 doubles per line.
            int nDoublesBreakInfo = code / count;

            object breakLineInfoRow = _view.GetBreakLineInfo2();
            if (breakLineInfoRow == null)
            {
                throw new NullReferenceException("GetBreakLineInfo2 returned null!");
            }

            double[] breakLineInfo = (double[])breakLineInfoRow;

            _drawingDoc.SWInstance.Visible = true;

            dynamic breakLines = _view.GetBreakLines();
            if (breakLines == null)
            {
                throw new NullReferenceException("GetBreakLines returned null!");
            }
            object[] objs = breakLines as object[];
            // The info array and the object array are paired by index, so their lengths must
            // agree. A mismatch throws rather than pairing the wrong data.
            if (objs.Count() != count)
            {
                throw new Exception("BreakLines count and object[] size missmatch!");
            }

            for (int i = 0; i < count; i++)
            {
                // Each line gets its own slice of nDoublesBreakInfo values, starting at i *
                // nDoublesBreakInfo.
                double[] arr = breakLineInfo.Skip(i * nDoublesBreakInfo).Take(nDoublesBreakInfo).ToArray();
                DrawingViewBreakLine breakLine = new DrawingViewBreakLine(breakLines[i], arr, this);
                l.Add(breakLine);
            }

            return l;
        }

        /// <summary>
        /// Inserts a break lines in the current view (reference configuration must be used).
        /// </summary>
        /// <param name="pos1">The first position of the break line [in meters].</param>
        /// <param name="pos2">The second position of the break line [in meters].</param>
        /// <param name="gapSpace">The space between both parts of the break [in meters].</param>
        /// <param name="breakLineOrientation">The orientation of the break line.</param>
        /// <param name="breakLineStyle">The style of the break line.</param>
        /// <param name="shapeIntensity">The style parameter. Higher means a more 'intense' shape. (Regular = 1, Thin = 2).</param>
        /// <param name="breakSketchBlock">Whether or not it is supposed to break the sketch block. (Recommended to set true).</param>
        public bool InsertBreakLine(double pos1, double pos2, double gapSpace, BreakLineOrientation breakLineOrientation, BreakLineStyle breakLineStyle = BreakLineStyle.ZigZag, int shapeIntensity = 1, bool breakSketchBlock = true)
        {
            _view.BreakLineGap = gapSpace;
            dynamic breakSketch = _view.InsertBreak3((int)breakLineOrientation, pos1, pos2, (int)breakLineStyle, shapeIntensity, breakSketchBlock);
            return breakSketch != null;
        }

        /// <summary>
        /// Inserts horizontal break lines in this view.
        /// </summary>
        /// <param name="height2Fit">The height to fit the break lines into.</param>
        /// <param name="gapSpace">The gap space between each part of the break [in meters].</param>
        /// <param name="breakLineStyle">The style of the break line.</param>
        /// <param name="shapeIntensity">The style parameter. Higher means a more 'intense' shape. (Regular = 1, Thin = 2).</param>
        /// <param name="breakSketchBlock">Whether or not it is supposed to break the sketch block. (Recommended to set true).</param>
        public bool InsertHorizontalBreakLine(double height2Fit, double gapSpace, BreakLineStyle breakLineStyle = BreakLineStyle.ZigZag, int shapeIntensity = 1, bool breakSketchBlock = true)
        {
            // A zero gap is allowed, and only negative values throw.
            if (gapSpace < 0)
            {
                throw new SWAPIException("Gap space for break can not be less than 0!");
            }

            _view.BreakLineGap = gapSpace;
            double viewHeight = _view.SW_GetViewHeight();
            // In meters...
            double heightDiff = viewHeight - height2Fit;

            // When the view already fits, the difference is clamped to 0, so the break spans only
            // the gap.
            if (heightDiff < 0)
            {
                heightDiff = 0;
            }

            // Calculate break positions...
            double minPos = 0 - heightDiff / 2 - gapSpace / 2;
            double maxPos = 0 + heightDiff / 2 + gapSpace / 2;

            dynamic breakSketch = _view.InsertBreak3((int)BreakLineOrientation.Vertical, minPos, maxPos, (int)breakLineStyle, shapeIntensity, breakSketchBlock);

            return breakSketch != null;
        }

        /// <summary>
        /// Removing N break lines from the view.
        /// </summary>
        /// <param name="n">The amount of break lines to remove...</param>
        public void RemoveBreakLines(int n)
        {
            // A null result from GetBreakLines means there is nothing to remove, and the method
            // returns quietly.
            object[] breakLines = _view.GetBreakLines() as object[];
            if (breakLines == null)
            {
                return;
            }
            // Lines are removed starting from the end of the array. When n exceeds the number of
            // lines, all of them are removed.
            for (int i = 0; i < breakLines.Length; i++)
            {
                if (i >= n)
                {
                    // Break stop
                    break;
                }
                (breakLines[breakLines.Length-1-i] as BreakLine).Select(false, null);
                _drawingDoc.DeleteSelection(true, false);
            }
        }

        /// <summary>
        /// Removes all break lines in this view.
        /// </summary>
        public void RemoveAllBreakLines()
        {
            // The count is read fresh so that every existing line is removed.
            int hasBreakLines = _view.GetBreakLineCount2(out _);
            if (hasBreakLines > 0)
            {
                RemoveBreakLines(hasBreakLines);
            }
        }

        /// <summary>
        /// Insert all model dimensions marked for dwawing from the model into view.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Annotation> InsertDimensionsFromModel(ImportModelItemSource options = ImportModelItemSource.swImportModelItemsFromEntireModel, AnnotationInsertTypes types = AnnotationInsertTypes.swInsertDimensionsMarkedForDrawing, bool allViews = false, bool duplicateDims = false, bool hiddenFeatureDims = false, bool usePlacemantInSketch = false)
        {
            // Both select and activate run before the check. If either fails, nothing is inserted.
            bool selected = SelectView();
            bool activated = Activate();

            if (!selected || !activated)
            {
                throw new SWAPIException("Failed to select and activate view " + Name);
            }

            // The arrow size is set before inserting so the inserted dimensions use it. If setting
            // it fails, the insert never happens.
            if (!_drawingDoc.SetDimensionArrowSize(0.002, 0.001, 0.002))
            {
                throw new SWAPIException("Failed to set dimension arrow size.");
            }

            return _drawingDoc.InsertModelAnnotations(options, types, allViews, duplicateDims, hiddenFeatureDims, usePlacemantInSketch);
        }

        /// <summary>
        /// Gets the display dimensions of this view.
        /// </summary>
        public List<DisplayDimension> GetDisplayDimensions()
        {
            object[] dimensions = _view.GetDisplayDimensions() as object[];
            if (dimensions == null)
            {
                return new List<DisplayDimension>();
            }

            // Each COM dimension is wrapped one-to-one. A view with no dimensions gives an empty
            // list rather than null.
            return dimensions.Select(d => new DisplayDimension(d as SolidWorks.Interop.sldworks.DisplayDimension)).ToList();
        }

        /// <summary>
        /// Inserts a BOM table in this view.
        /// </summary>
        /// <exception cref="SWAPIException">FUNCTION_FAILED</exception>
        public BomTableAnnotation InsertBomTable(bool useAnchorPoint, double posX, double posY, TableAnchor anchorType, BomType bomType, string configuration, string tableTemplate, bool hidden, NumberingType indentedNumberingType, bool detailedCutList)
        {
            try
            {
                SolidWorks.Interop.sldworks.BomTableAnnotation swTable = _view.InsertBomTable4(useAnchorPoint, posX, posY, (int)anchorType, (int)bomType, configuration, tableTemplate, hidden, (int)indentedNumberingType, detailedCutList);
                // A null table from the API is returned as null and does not throw. Only
                // exceptions are wrapped.
                if (swTable == null)
                {
                    return null;
                }
                return new BomTableAnnotation(swTable);
            }
            catch (Exception ex)
            {
                throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
            }
        }

        public int GetTableAnnotationCount()
        {
            return _view.GetTableAnnotationCount();
        }

        public List<TableAnnotation> GetTableAnnotations()
        {
            List<TableAnnotation> l = new List<TableAnnotation>();

            // Only the first table annotation is returned, so the list holds zero or one item.
            var tli = _view.GetFirstTableAnnotation();

            if (tli != null)
            {
                TableAnnotation tableAnnotation = new TableAnnotation(tli);
                l.Add(tableAnnotation);
            }

            _view.GetKeepLinkedToBOM();

            return l;
        }
    }
}
