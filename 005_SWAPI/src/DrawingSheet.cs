/*
 * Wraps a SolidWorks drawing sheet together with its owning DrawingDocument, exposing the sheet's
 * name, scale, focus lock, custom-property view and zone settings, and building DrawingView
 * wrappers for its views. Sheet settings are read from the array returned by GetProperties2 into a
 * SheetProperties value and written back with SetProperties2, so changing one setting reads and
 * rewrites all of them. Actions that work on the document rather than the sheet, such as
 * activating, zooming, selecting, copying and re-running sheet setup, go through the document's
 * interop objects. Failed interop calls are reported as SWAPIException.
 */
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SW_API
{
    public class DrawingSheet
    {
        // internal fields
        internal SolidWorks.Interop.sldworks.Sheet _sheet;
        /// <summary>
        /// Owning document, used for every action that must go through the document instead of the
        /// sheet itself.
        /// </summary>
        internal DrawingDocument _drawingDoc;

        // constructor(s)
        internal DrawingSheet(SolidWorks.Interop.sldworks.Sheet sheet, DrawingDocument drawingDoc)
        {
            _drawingDoc = drawingDoc;
            _sheet = sheet;
        }

        // properties
        public List<DrawingView> Views { get; set; }
        public string Name
        {
            get
            {
                return _sheet.GetName();
            }
            set
            {
                // A null or empty name is ignored without error, so the sheet keeps its current
                // name.
                if (!string.IsNullOrEmpty(value))
                {
                    _sheet.SetName(value);
                }
            }
        }

        public bool GetUseSameCustomPropertiesAsSheetInDrawingDoc()
        {
            return GetProperties().sameCustomProperties;
        }
        /// <summary>
        /// Reads all current settings first so that only the shared-custom-properties flag changes
        /// when they are written back.
        /// </summary>
        public void SetUseSameCustomPropertiesAsSheetInDrawingDoc(bool value)
        {
            var properties = GetProperties();
            properties.sameCustomProperties = value;
            SetProperties(properties);
        }

        internal void SetProperties(SheetProperties props)
        {
            // Arguments follow the same order as the indices read in GetProperties, so reading and
            // then writing the values leaves the sheet unchanged.
            _sheet.SetProperties2((int)props.paperSize,
                (int)props.templateType,
                props.scale1,
                props.scale2,
                props.firstAngle,
                props.width,
                props.height,
                props.sameCustomProperties);
        }
        internal SheetProperties GetProperties()
        {
            // Layout of the array: 0 paper size, 1 template, 2 and 3 scale numerator and
            // denominator, 4 first-angle flag, 5 width, 6 height, 7 shared-custom-properties flag.
            // Enums and flags arrive as doubles and are converted here.
            var props = _sheet.GetProperties2() as double[];
            return new SheetProperties()
            {
                paperSize = (swDwgPaperSizes_e)Convert.ToInt32(props[0]),
                templateType = (swDwgTemplates_e)Convert.ToInt32(props[1]),
                scale1 = props[2],
                scale2 = props[3],
                firstAngle = Convert.ToBoolean(props[4]),
                width = props[5],
                height = props[6],
                sameCustomProperties = Convert.ToBoolean(props[7])
            };
        }
        public void SetCustomPropertyView(string viewName)
        {
            var properties = GetProperties();
            // The template name is read before editing starts so the setup below can apply the
            // same template again.
            var sheetTemplateName = _sheet.GetTemplateName();
            _drawingDoc._drawingDoc.EditTemplate();
            _drawingDoc._drawingDoc.EditSheet();
            // Re-runs sheet setup with the sheet's current properties and template, so only the
            // custom property view changes. A false result becomes an exception.
            if (!_drawingDoc._drawingDoc.SetupSheet6(Name,
                (int)properties.paperSize,
                (int)properties.templateType,
                properties.scale1,
                properties.scale2,
                properties.firstAngle,
                sheetTemplateName,
                properties.width,
                properties.height,
                viewName,
                false,
                0,
                0,
                0,
                0,
                0,
                0))
            {
                throw new SWAPIException("Failed to set sheet custom property view!");
            }
        }

        public string CustomPropertyViewSource
        {
            get
            {
                // Reads and writes the sheet's property directly, whereas SetCustomPropertyView
                // goes through a full sheet setup.
                return _sheet.CustomPropertyView;
            }
            set
            {
                _sheet.CustomPropertyView = value;
            }
        }

        public double Scale
        {
            get
            {
                var props = _sheet.GetProperties2() as double[];
                // Numerator over denominator, e.g. 1 and 2 gives 0.5. The setter passes the value
                // over 1, so setting 0.5 stores a 0.5:1 ratio, not 1:2.
                return props[2] / props[3];
            }
            set
            {
                _sheet.SetScale(value, 1, true, true);
            }
        }

        public bool FocusLocked
        {
            get
            {
                return _sheet.FocusLocked;
            }
            set
            {
                _sheet.FocusLocked = value;
            }
        }

        public double[] ScaleRatio
        {
            get
            {
                // Only the two scale numbers are returned; the setter only reads the first two
                // entries of the value it is given.
                var props = _sheet.GetProperties2() as double[];
                return new double[] { props[2], props[3] };
            }
            set
            {
                _sheet.SetScale(value[0], value[1], true, true);
            }
        }

        public void ZoomToSheet()
        {
            // The sheet is activated first so that the zoom applies to this sheet.
            _drawingDoc.ActivateSheet(Name);
            _drawingDoc._modelDoc.Extension.ViewZoomToSheet();
        }

        public void MarkCopy()
        {
            // The sheet must be selected before EditCopy so the copy takes this sheet. A failed
            // selection throws instead of copying.
            if (!_drawingDoc._modelDoc.SW_SelectByID(Name, "SHEET", false, 0))
            {
                throw new SWAPIException("Failed to select sheet " + Name);
            }
            _drawingDoc._modelDoc.EditCopy();
        }

        public IEnumerable<DrawingView> GetViews()
        {
            var views = new List<DrawingView>();
            // A null result, when the sheet has no views, becomes an empty array, so an empty list
            // is returned. New wrappers are made on every call, and the Views property is not
            // filled.
            foreach (View view in (object[])_sheet.GetViews() ?? new object[0])
            {
                views.Add(new DrawingView(view, _drawingDoc));
            }
            return views;
        }

        public DrawingView GetDrawingView(int index)
        {
            var views = GetViews();
            // Each call rebuilds the whole view list. Only the upper bound is checked here, so a
            // negative index reaches ElementAt and throws its own exception.
            if (index >= views.Count())
            {
                throw new SWAPIException("Index is out of range.");
            }
            return views.ElementAt(index);
        }

        public DrawingView GetFirstDrawingView()
        {
            // Returns null when the sheet has no views.
            return GetViews().FirstOrDefault();
        }

        /// <summary>
        /// sets specified table anchor to custom anchor location
        /// </summary>
        public void SetTableAnchor(TableAnnotationType tableType, DrawingSheetAnchorPoint anchorPoint, double x, double y)
        {
            try
            {
                // 1. get width and height
                double width = 0;
                double height = 0;
                // The size gives the corner positions, with the origin at the bottom left. For a
                // 0.42 by 0.297 sheet, TopRight becomes (0.42, 0.297).
                _sheet.GetSize(ref width, ref height);

                // 2. setting custom position (if we need to change to custom)
                switch (anchorPoint)
                {
                    case DrawingSheetAnchorPoint.TopLeft:
                        x = 0;
                        y = height;
                        // Each preset corner overwrites x and y and then falls through to Custom.
                        // Only Custom keeps the caller's coordinates.
                        goto case DrawingSheetAnchorPoint.Custom;

                    case DrawingSheetAnchorPoint.TopRight:
                        x = width;
                        y = height;
                        goto case DrawingSheetAnchorPoint.Custom;

                    case DrawingSheetAnchorPoint.BottomLeft:
                        x = 0;
                        y = 0;
                        goto case DrawingSheetAnchorPoint.Custom;

                    case DrawingSheetAnchorPoint.BottomRight:
                        x = width;
                        y = 0;
                        goto case DrawingSheetAnchorPoint.Custom;

                    case DrawingSheetAnchorPoint.Custom:
                        var pos = new double[2] { x, y };
                        Sheet drawingSheet = (Sheet)_sheet;
                        // The first of the sheet's table annotations whose type is the one given.
                        var table = ((object[])drawingSheet.ReturnTableAnnotations()).First(t => ((SolidWorks.Interop.sldworks.TableAnnotation)t).Type == (int)tableType);
                        var tableAnnotation = (SolidWorks.Interop.sldworks.TableAnnotation)table;
                        tableAnnotation.Position = pos;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Every failure in the lookup or the move, including cast errors, is wrapped in
                // the same SWAPIException.
                throw new SWAPIException(ExceptionEx.FunctionFailedError, ex);
            }
        }

        public bool SetZoneSizeDistribution(ZoneSizeDistribution distrib, int rows, int cols)
        {
            // The interop result is passed straight back, and false is not turned into an
            // exception.
            return _sheet.SetZoneSizeDistribution((int)distrib, rows, cols);
        }
    }
}
