/*
 * Wraps single SolidWorks interop calls as extension methods on the API's COM interfaces and on
 * this library's own wrappers, such as DrawingDocument, DrawingView, ModelDocument, MathTransform
 * and SelectData, whose inner API objects they unwrap before calling. Most methods catch any
 * exception and rethrow it as an SWAPIException that carries the cause as its inner exception.
 * Many also turn a null or mistyped API result into a thrown SWAPIException, which the same catch
 * then wraps a second time. The class holds no state of its own. Call order matters for pairs such
 * as opening and closing a sketch, and for walking drawing views from SW_GetFirstView through
 * SW_GetNextView until it returns null.
 */
using System;
using System.Linq;
using System.IO;
using System.Security;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SW = SolidWorks.Interop.sldworks;

namespace SW_API {
	#region --- SWExtension ---

	/// <summary>
	/// provides SolidWorks API object extensions for cleaner syntax and custom exceptions handling<br />
	/// naming convention: 'SW_' + SolidWorks function name,<br />
	/// alphabetically ordered by extended instance object type ie: AssemblyDoc < Body2 < Component2 < ConfigurationManager <br />
	/// object extension functions ending with the word "Safe" should replace base function to provide strict safety and null return exceptions<br />
	/// </summary>
	public static class SWExtension {
		
		//AssemblyDoc SafeExtensions
		public static object[] SW_AddComponents( this AssemblyDoc assemblyDoc, string[] names, double[] transforms, string[] coordSystemNames ) {
			// Each name must come with exactly 16 transform values, so 3 component paths need 48
			// doubles. The size check throws before the API is called, and that exception, like
			// any other raised inside the try, is caught and rethrown wrapped in the generic
			// "SW_AddComponents failed!" exception. The coordinate-system names are passed through
			// without a check.
			try {
				if ( names.Length * 16 != transforms.Length ) {
					throw new SWAPIException( "Paths and Transforms size mismatch!" );
				}
				return assemblyDoc.AddComponents3( names, transforms, coordSystemNames );
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_AddComponents failed!", ex );
			}
		}
		 public static IEnumerable<Component2> SW_GetComponents( this AssemblyDoc assemblyDoc, bool topLevel ) {
			 try {
				 // Cast is lazy, so each element of the returned array is cast to Component2 only
				 // as the caller enumerates. A non-Component2 element therefore raises its
				 // InvalidCastException at enumeration time, outside this try. A null array makes
				 // Cast throw at once, and that exception is wrapped here.
				 return ( ( object[] )assemblyDoc.GetComponents( topLevel ) ).Cast<Component2>();
			 } catch ( Exception ex ) {
				 throw new SWAPIException( "SW_GetComponents failed!", ex );
			 }
		 }
		
		// Body SafeExtensions
		public static List<Face2> SW_GetFaces( this Body2 instance ) {
			try {
				// A missing or non-array result becomes an empty list rather than null, so callers
				// can iterate without a null check. ToList casts every face eagerly, inside the
				// try.
				if ( instance.GetFaces() is object[] objects ) {
					List<Face2> result = objects
						.Select(( s ) => { return ( Face2 )s; })
						.ToList();

					return result;
				} else {
					return new List<Face2>();
				}
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_GetFaces failed!", ex );
			}
		}

		// Component2 SafeExtensions
		public static SolidWorks.Interop.sldworks.Feature SW_FirstFeature( this Component2 component ) {
			try {
				// The component's first feature is returned as the API gives it; a null result is
				// not turned into an exception.
				return component.FirstFeature();
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_FirstFeature failed!", ex );
			}
		}
		public static bool SW_Select( this Component2 component, bool append, SelectData selectData ) {
			try {
				// A null SelectData wrapper passes null as the selection data; otherwise the
				// wrapper's inner API object is unwrapped. The last Select4 argument is fixed to
				// false.
				return component.Select4( append, selectData?._selectData, false );
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_Select failed!", ex );
			}
		}
		public static ModelDoc2 SW_GetModelDocument( this Component2 component ) {
			try {
				// Returns the component's model document as the API gives it, without a null
				// check.
				return component.GetModelDoc2();
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_Select failed!", ex );
			}
		}

		// Configuration SafeExtensions
		public static void SW_GetParameters( this SW.Configuration configuration, out object keys, out object values ) {
			try {
				// Keys and values come back as untyped objects, and the caller must cast them.
				configuration.GetParameters( out keys, out values );
			} catch ( Exception ex ) {
				throw new SWAPIException("SW_GetParameters failed!", ex);
			}
		}
		public static void SW_SetParameters( this SW.Configuration configuration, string[] keys, ref string[] values ) {
			try {
				// SetParameters takes both arrays by reference as plain objects, so they are first
				// boxed into local object variables.
				object k = keys as object;
				object v = values as object;
				configuration.SetParameters( ref k, ref v );
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_GetParameters failed!", ex );
			}
		}
		public static void SW_AddCustomProperty( this SW.Configuration configuration, string fieldName, CustomInfoType fieldType, string fieldValue, CustomPropertyAddOption overwrite ) {
			try {
				// Add3 returns a result code. Codes 0 and 2 count as success, and any other code
				// throws with the configuration name, field name and value in the message. That
				// exception is then caught below and wrapped again, so the detail sits in the
				// inner exception.
				int result = configuration.CustomPropertyManager.Add3( fieldName, ( int )fieldType, fieldValue, ( int )overwrite );
				switch ( result ) {
					case 0: //swCustomInfoAddResult_Added
					case 2:	//swCustomInfoAddResult_SetExisting
						break;
					default:
						throw new SWAPIException( "Failed to add custom property " + configuration.Name + ", " + fieldName + "-" + fieldValue );
				}
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_GetParameters failed!", ex );
			}
		}

		// ConfigurationManager SafeExtensions
		public static bool SW_GetConfigurationParams( this SW.ConfigurationManager confMgr, string confName, out string[] keys, out string[] values ) {
			try {
				// The out arrays are converted with "as", so a result that is not a string array
				// yields null keys or values while the API's boolean is still returned.
				bool b = confMgr.GetConfigurationParams( confName, out object o1, out object o2 );
				keys = o1 as string[];
				values = o2 as string[];
				return b;
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}
		public static bool SW_SetConfigurationParams( this SW.ConfigurationManager confMgr, string confName, ref object keys, ref object values ) {
			try {
				return confMgr.SetConfigurationParams( confName, ref keys, ref values );
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}
		public static SW.Configuration SW_AddConfiguration( this SW.ConfigurationManager confMgr, string name, string comment, string alternateName, int options, string parentConfigName, string description ) {
			try {				
				return confMgr.AddConfiguration( name, comment, alternateName, options, parentConfigName, description );
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		// DrawingDocument SafeExtensions
		public static DrawingSheet SW_PasteSheet( this DrawingDocument drawing) {
			try {
				// On a successful paste, the document's current sheet after the call is taken as
				// the result and wrapped together with this drawing. A false result gives null
				// instead of an exception.
				bool result = drawing._drawingDoc.PasteSheet( 2, 2 );
				return result ? new DrawingSheet( drawing._drawingDoc.GetCurrentSheet(), drawing ) : null;
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		public static DrawingView SW_CreateDrawingView( this DrawingDocument drawing, string modelName, string viewName, double xPos, double yPos) {
			try {
				// Three view-creation calls are tried in order, each one only when the previous
				// one produced no view, and all three receive the same name and position
				// arguments.
				SolidWorks.Interop.sldworks.View view = drawing._drawingDoc.CreateDrawViewFromModelView3( modelName, viewName, xPos, yPos, 0.0 );
				if ( view == null ) {
					view = drawing._drawingDoc.CreateDrawViewFromModelView2( modelName, viewName, xPos, yPos, 0.0 );
					// The oldest variant reports success as a bool rather than returning the view,
					// so on true the drawing's active view is taken as the one just created.
					if (view == null && drawing._drawingDoc.CreateDrawViewFromModelView( modelName, viewName, xPos, yPos, 0.0 )) {
						//might throw exception - try/catch will handle.
						view = drawing._drawingDoc.ActiveDrawingView;
					}
				}
				// A view that is still null after all three attempts returns null rather than
				// throwing.
				return view == null ? null : new DrawingView( view, drawing );
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		public static DrawingView SW_GetFirstView( this DrawingDocument drawing ) {
			try {
				// A null first view throws, and that exception is wrapped with the generic
				// function-failed message below. SW_GetNextView walks the remaining views starting
				// from this one.
				dynamic firstSheetView = drawing._drawingDoc.GetFirstView();
				if ( firstSheetView == null ) {
					throw new SWAPIException( "No drawing views exist in this sheet!" );
				}
				return new DrawingView( firstSheetView, drawing );
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		public static string[] SW_GetSheetNames( this DrawingDocument drawing ) {
			try {
				// The result is dynamic, so its conversion to string[] happens at the return
				// statement. A non-array result fails there at runtime and is wrapped like any
				// other error.
				dynamic sheetNames = drawing._drawingDoc.GetSheetNames();
				if ( sheetNames == null ) {
					throw new SWAPIException( "Function returned no sheet names!" );
				}
				return sheetNames;
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}


		// DrawingDoc SafeExtensions
		public static void SW_BreakView( this DrawingDoc drawing ) {
			try {
				// COM errors are rethrown carrying only their message, without the original
				// exception as inner. Any other exception is wrapped whole.
				drawing.BreakView();
			} catch ( COMException ex ) {
				throw new SWAPIException( ex.Message );
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		public static void SW_UnBreakView( this DrawingDoc drawing ) {
			try {
				drawing.UnBreakView();
			} catch ( COMException ex ) {
				throw new SWAPIException( ex.Message );
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		public static bool SW_ActivateView( this DrawingDoc drawing, string viewToActivate ) {
			try {
				return drawing.ActivateView( viewToActivate );
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		public static bool SW_ReplaceViewModel( this DrawingDoc drawing, string newModelPath, object[] views, object[] instances ) {
			try {
				return drawing.ReplaceViewModel( newModelPath, views, instances );
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		public static IEnumerable<SW.Annotation> SW_InsertModalAnnotation( this DrawingDoc drawing, ImportModelItemSource option, AnnotationInsertTypes type, bool allViews, bool duplicataDims, bool hiddenFeatureDims, bool usePlacemantInSketch ) {
			try {
				// The enum options are passed as their integer values. When the API returns an
				// array, its items are cast lazily to Annotation as the caller enumerates.
				// Otherwise a warning is logged and null, not an empty sequence, is returned, so
				// callers must check for null.
				if ( drawing.InsertModelAnnotations3( ( int )option, ( int )type, allViews, duplicataDims, hiddenFeatureDims, usePlacemantInSketch ) is object[] objs ) {
					return objs.Cast<SW.Annotation>();
				}
				SWLogger.Warn( "No model annotations were inserted to drawing view." );
				return null;
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		public static object[] SW_GetAllSheetsAndViews( this DrawingDocument drawing ) {
			try {
				// Unlike the annotation insert, a non-array result here is treated as an error and
				// throws.
				if ( drawing._drawingDoc.GetViews() is object[] objs ) {
					return objs;
				} else {
					throw new SWAPIException( "Could not retrieve drawing views for this drawing!" );
				}
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		public static DrawingSheet SW_GetActiveSheet( this DrawingDocument drawing ) {
			try {
				// The current sheet is wrapped together with the drawing wrapper, so the sheet
				// object keeps a link back to its document.
				dynamic sheet = drawing._drawingDoc.GetCurrentSheet();
				if ( sheet == null ) {
					throw new SWAPIException( "Could not retrieve current sheet!" );
				}
				return new DrawingSheet( sheet, drawing );
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		// DrawingView SafeExtensions
		public static bool SW_InsertBreakLine( this SolidWorks.Interop.sldworks.View drawingView, int orientation, double start, double end ) {
			try {
				// Only whether the API returned an object matters. The break object itself is
				// discarded, so true means a break was created.
				object result = drawingView.InsertBreak( orientation, start, end, 2 );
				if ( result == null ) {
					return false;
				}
				return true;
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		public static DrawingView SW_GetNextView( this DrawingView drawingView ) {
			try {
				// Null at the end of the chain is returned as null, and that is the stop condition
				// for callers walking views from SW_GetFirstView. The new wrapper reuses the
				// current view's drawing wrapper.
				dynamic nextView = drawingView._view.GetNextView();
				if ( nextView != null ) {
					return new DrawingView( nextView, drawingView._drawingDoc );
				} else {
					return null;
				}
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		public static string SW_GetViewName( this SolidWorks.Interop.sldworks.View drawingView ) {
			try {
				return drawingView.GetName2();
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		public static double SW_GetViewHeight( this SolidWorks.Interop.sldworks.View drawingView ) {
			try {
				// GetOutline gives the view's bounding box, read here as x1, y1, x2, y2. The
				// height is |y2 - y1| scaled by 1000 and rounded; the API reports metres, so the
				// result is whole millimetres. For example, y1 = 0.05 and y2 = 0.125 give 0.075 ×
				// 1000 = 75. Math.Round sends midpoints to the even neighbour, so 72.5 becomes 72.
				// A null outline fails on indexing and is wrapped.
				double [] outline = drawingView.GetOutline() as double[];
				double y1 = outline[ 1 ];
				double y2 = outline[ 3 ];
				return Math.Round( Math.Abs( y2 - y1 ) * 1000 );
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		public static double SW_GetViewWidth( this SolidWorks.Interop.sldworks.View drawingView ) {
			try {
				// Reads the outline the same way as SW_GetViewHeight, using x1 and x2 at indices 0
				// and 2. For example, x1 = -0.02 and x2 = 0.1 give 0.12 × 1000 = 120.
				double [] outline = drawingView.GetOutline() as double[];
				double x1 = outline[0];
				double x2 = outline[2];
				return Math.Round( Math.Abs( x2 - x1 ) * 1000 );
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		public static bool SW_IsBroken(this SolidWorks.Interop.sldworks.View drawingView)
        {
			try {
				return drawingView.IsBroken();
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		// Face2 SafeExtensions
		public static Texture SW_GetTexture( this Face2 instance, string configName ) {
			try {
				// A face with no texture for the named configuration returns null. A texture that
				// is found is wrapped in the library's own Texture type, which is distinct from
				// the interop one.
				SolidWorks.Interop.sldworks.Texture tx = instance.GetTexture( configName );
				return tx != null ? new Texture( tx ) : null;
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_GetTexture failed!", ex );
			}
		}
	
		// Feature SafeExtensions
		public static SW_API.Feature ToPublic( this SolidWorks.Interop.sldworks.Feature instance, SldWorks swInstance ) {
			try {
				// Maps the API's feature type name to a library wrapper class. Names are matched
				// exactly and case-sensitively. Any name without a case here, including new
				// feature kinds, becomes an UnknownFeature, so supporting another kind means
				// adding a case.
				switch ( instance.GetTypeName2() ) {
					case "LocalLPattern":
						return new ComponentLinearPattern( instance, swInstance );
					case "Extrusion":
						return new Extrude( instance, swInstance );
					case "Cut":
						return new Cut( instance, swInstance );
					case "CutThin":
						return new CutThin( instance, swInstance );
					default:
						return new UnknownFeature( instance, swInstance );
				}
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}
		public static bool SW_ModifyDefinition( this SolidWorks.Interop.sldworks.Feature instance, SW.LocalLinearPatternFeatureData data, ModelDoc2 topDoc, Component2 component ) {
			try {
				// This overload accepts only local linear pattern data, passed along with the top
				// document and the component that own the feature.
				return instance.ModifyDefinition( data, topDoc, component );
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_GetDefinition failed!", ex );
			}
		}

		public static bool SW_Select( this SolidWorks.Interop.sldworks.Feature instance, bool append, int mark ) {
			try {
				return instance.Select2( append, mark );
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_Select failed!", ex );
			}
		}

		public static swFeatureEditStatus_e SW_GetEditStatus( this SolidWorks.Interop.sldworks.Feature instance ) {
			try {
				// The integer status is cast to the enum without a range check, so an unknown
				// value passes through as an unnamed enum value.
				return ( swFeatureEditStatus_e )instance.GetEditStatus();
			} catch ( Exception ex ) {
				throw new SWAPIException("SW_GetEditStatus failed!", ex );
			}
		}

		public static string SW_GetNameForSelection( this SolidWorks.Interop.sldworks.Feature instance, out string selectType ) {
			try {
				return instance.GetNameForSelection( out selectType );
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_GetNameForSelection failed!", ex );
			}
		}
		public static string SW_GetTypeName( this SolidWorks.Interop.sldworks.Feature instance ) {
			try {
				return instance.GetTypeName2();
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_GetNameForSelection failed!", ex );
			}
		}
		public static object SW_GetSpecificFeature( this SolidWorks.Interop.sldworks.Feature instance ) {
			try {
				object specObj = instance.GetSpecificFeature2();
				return specObj ?? null;
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_GetSpecificFeature failed!", ex );
			}
		}
		public static bool SW_SetSuppression( this SolidWorks.Interop.sldworks.Feature instance, swFeatureSuppressionAction_e action, swInConfigurationOpts_e opts, string[] configurationNames = null ) {
			try {
				// Both enum arguments reach the API as integers. configurationNames defaults to
				// null and is passed on unchanged.
				return instance.SetSuppression2( ( int )action, ( int )opts, configurationNames );
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_SetSuppression failed!", ex );
			}
		}
		public static bool [] SW_IsSuppressed( this SolidWorks.Interop.sldworks.Feature instance, swInConfigurationOpts_e opts, string[] configurationNames = null ) {
			try {
				// A result that is not a bool array comes back as null rather than throwing.
				return instance.IsSuppressed2( ( int )opts, configurationNames ) as bool[];
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_IsSuppressed failed!", ex );
			}
		}

		// FeatureManager SafeExtensions
		public static SW.RefPlane SW_InsertCoincidentRefPlane( this SW.FeatureManager featureManager) {
			try {
				//    swRefPlaneReferenceConstraint_Coincident      = 4
				// we use the 4's for 'swRefPlaneReferenceConstraint_Coincident'
				object refPlane = featureManager.InsertRefPlane( 
					4, 0.0, 
					4, 0.0, 
					4, 0.0 );
				// A null result throws. A non-null object of another type still returns null
				// through the "as" cast.
				if ( refPlane == null ) {
					throw new SWAPIException( "FeatureManager InsertRefPlane returned null" );
				}
				return refPlane as SW.RefPlane;
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		public static SolidWorks.Interop.sldworks.Feature SW_CreateFeatureCutThin( this SW.FeatureManager featureManager, double widthOfCut, double depthOfCut, bool reverseDirection ) {
			try {
				// The API reads these arguments by position, so inserting or removing one shifts
				// the meaning of every later value. The same depth is given to both depth slots.
				// No sketch is passed in, because the API works on the document's current state.
				// The returned feature is not null-checked, so a failed cut comes back as null
				// rather than as an exception.
				return featureManager.FeatureCutThin2( true, false, reverseDirection,
					( int )swEndConditions_e.swEndCondBlind,// end condition blind
					0, // not used
					depthOfCut, // depth
					depthOfCut, // not used
					false, // direction is flipped
					false, // not used since both directions set
					false, // second direction is blind
					false, // both directions are symmetric - not relevant here
					0.0, // not used for blind end conditions
					0.0, // not used
					false, // not used since both directions set
					false, // second direction width is blind
					false, // width direction is flipped
					false, // thickness action is thicken around
					widthOfCut, // width of the cut	
					0.0, // thickness depth
					0.0, 
					( int )swThinWallSideType_e.swThinWallMidPlane, // sketch plane of cut is set in middle of cut
					0, // unused
					false, // unused
					0.0, // no draft
					false, // not until surface
					true, // debugging
					0, // offset start condition - unused
					0.0, // no offset
					false ); // use feature scope ( do not propagate across multi bodies )
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}
		public static SolidWorks.Interop.sldworks.Feature SW_CreateFeatureCut( this SW.FeatureManager featureManager, double depthOfExtrusion, bool reverseDirection ) {
			try {
				// Uses the same positional layout as the thin cut for the first fifteen values,
				// then different trailing flags, for 26 arguments in all. The same depth fills
				// both depth slots, and the result is returned without a null check.
				return featureManager.FeatureCut3( true, false, reverseDirection,
					( int )swEndConditions_e.swEndCondBlind,  // end condition blind
					0, // not used
					depthOfExtrusion, // depth
					depthOfExtrusion, // not used
					false, // direction is flipped
					false, // not used since both directions set
					false, // second direction is blind
					false, // both directions are symmetric - not relevant here
					0.0, // not used for blind end conditions
					0.0, // not used
					false, // not used since both directions set
					false, // second direction is blind
					false,
					false,
					false,
					false,
					true, // normal cut/remove material
					true, // alignment
					true, // assembly participation - specific to this case, as it's a single part not participating in the context of an assembly
					false, // use feature scope - specific to this case, no multibody
					0, // offset start condition - unused
					0.0, // no offset
					false ); // use feature scope ( do not propagate across multi bodies )
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		public static SolidWorks.Interop.sldworks.Feature SW_CreateBlindExtrusion( this SW.FeatureManager featureManager, double depthOfExtrusion, bool reverseDirection ) {
			try {
				// FeatureExtrusion3 takes 23 positional arguments against the cut's 26, so the
				// calls cannot be swapped by renaming the method. Depth fills both depth slots,
				// and a null feature is returned as null.
				return featureManager.FeatureExtrusion3( true, false, reverseDirection,
					( int )swEndConditions_e.swEndCondBlind,// end condition blind
					0, // not used
					depthOfExtrusion, // depth
					depthOfExtrusion, // not used
					false, // direction is flipped
					false, // not used since both directions set
					false, // second direction is blind
					false, // both directions are symmetric - not relevant here
					0.0, // not used for blind end conditions
					0.0, // not used
					false, // not used since both directions set
					false, // second direction is blind
					false,
					false,
					false,
					true, // merge bodies (?) - specific to this case
					true, // attempt to align geometry with existing features,
					0, // offset start condition - unused
					0.0, // no offset
					false ); // use feature scope ( do not propagate across multi bodies )
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		public static SolidWorks.Interop.sldworks.Feature SW_ComponentLinearPattern( this SW.FeatureManager featureManager, uint num1, double spacing1, uint num2 = 1, double spacing2 = 1.0 ) {
			try {
				// The unsigned counts are cast to int, and in the default unchecked context a
				// count above int.MaxValue wraps to a negative number. With the defaults num2 = 1
				// and spacing2 = 1.0, the second direction holds a single instance, so only num1
				// and spacing1 shape the pattern.
				return featureManager.FeatureLinearPattern4( ( int )num1, spacing1, ( int )num2, spacing2, false, false,
					null, null, false, false, false, false, false, false, false, false, false, false, 0.0, 0.0 );
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		// MathPoint SafeExtensions
		public static SW.MathPoint SW_MultiplyTransform( this SW.MathPoint instance, MathTransform mt ) {
			try {
				// The library MathTransform wrapper is unwrapped to its API object. A null or
				// non-MathPoint result throws, and like every throw inside this try it ends up as
				// the inner exception of the outer one.
				SW.MathPoint result = instance.MultiplyTransform( mt._mathTransform ) as SW.MathPoint;
				if ( result == null ) {
					throw new SWAPIException( "SW API - MathPoint::MultiplyTransform failed!" );
				}
				return result;
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_CreateTransform failed!", ex );
			}
		}

		// MathUtility SafeExtensions
		public static SolidWorks.Interop.sldworks.MathTransform SW_CreateTransform( this SW.MathUtility instance, double[] transform ) {
			try {
				// The array is handed to the API unchanged. A null or wrongly typed result throws
				// rather than returning null.
				SolidWorks.Interop.sldworks.MathTransform result = instance.CreateTransform( transform ) as SolidWorks.Interop.sldworks.MathTransform;
				if ( result == null ) {
					throw new SWAPIException( "SW API - MathTransform::CreateTransform failed!" );
				}
				return result;
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_CreateTransform failed!", ex );
			}
		}

		public static SW.MathPoint SW_CreatePoint( this SW.MathUtility instance, double[] point ) {
			try {
				SW.MathPoint result = instance.CreatePoint( point ) as SW.MathPoint;
				if ( result == null ) {
					throw new SWAPIException( "SW API - MathTransform::CreatePoint failed!" );
				}
				return result;
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_CreatePoint failed!", ex );
			}
		}

		// ModelDoc2 SafeExtensions
		public static bool SW_SetUserPreference( this ModelDocument modelDoc, swUserPreferenceToggle_e pref, bool value, 
			swUserPreferenceOption_e option = swUserPreferenceOption_e.swDetailingNoOptionSpecified ) {
			try {
				// Works on the library's ModelDocument wrapper and reaches the API document
				// through its extension object. The option defaults to "no option specified", and
				// the API's bool result is returned as is.
				return modelDoc._modelDoc.Extension.SetUserPreferenceToggle( ( int )pref, ( int )option, value );
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		public static bool SW_SetUserPreferenceDouble( this ModelDocument modelDoc, swUserPreferenceDoubleValue_e pref, double value,
			swUserPreferenceOption_e option = swUserPreferenceOption_e.swDetailingNoOptionSpecified ) {
			try {
				return modelDoc._modelDoc.Extension.SetUserPreferenceDouble( ( int )pref, ( int )option, value );
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		public static SW.Note SW_InsertNote( this ModelDoc2 modelDoc, string text ) {
			try {
				SW.Note note = modelDoc.InsertNote( text ) as SW.Note;
				if ( note == null ) {
					throw new SWAPIException( "Insert note failed!" );
				}
				return note;
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}
		public static bool SW_IsAssembly( this ModelDoc2 modelDoc ) {
			try {
				// GetType here is the API's document-type method on ModelDoc2, which returns an
				// int code compared against the enum; it is not .NET's runtime type check.
				if ( modelDoc.GetType() == ( int )swDocumentTypes_e.swDocASSEMBLY ) {
					return true;
				}
				return false;
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}
		public static bool SW_IsPart( this ModelDoc2 modelDoc ) {
			try {
				if ( modelDoc.GetType() == ( int )swDocumentTypes_e.swDocPART ) {
					return true;
				}
				return false;
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}
		public static bool SW_IsDrawing( this ModelDoc2 modelDoc ) {
			try {
				if ( modelDoc.GetType() == ( int )swDocumentTypes_e.swDocDRAWING ) {
					return true;
				}
				return false;
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}



		public static string SW_GetTitle( this ModelDoc2 modelDoc ) {
			try {
				return modelDoc.GetTitle();
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		public static string SW_GetPathName( this ModelDoc2 modelDoc ) {
			try {
				return modelDoc.GetPathName();
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		public static bool SW_Rebuild( this ModelDoc2 modelDoc ) {
			try {
				// Returns the API's rebuild result, and a false result does not throw.
				return modelDoc.EditRebuild3();
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}
		public static bool SW_Save( this ModelDoc2 modelDoc, int options ) {
			try {
				// Only the error code decides failure. A nonzero error throws with its enum name
				// and the document path. Warnings are ignored, and a false return with a zero
				// error code is passed back as false.
				int err = 0;
				int warn = 0;
				bool returnResult = modelDoc.Save3( options, ref err, ref warn );
				if ( err != 0 ) {
					throw new SWAPIException( $"SW_Save {modelDoc.GetPathName()} failed with error: " + ( swFileSaveError_e )err );
				}
				return returnResult;
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}

		public static bool SW_SaveAs( this ModelDoc2 md2, string savePath, int options,
			swSaveAsVersion_e version = swSaveAsVersion_e.swSaveAsCurrentVersion ) {
			try {
				int errors = 0;
				int warnings = 0;
				// Here the bool result decides failure. On false, the error and warning codes are
				// named in the message; on success the method returns true. The version defaults
				// to the current one, and no export data is passed.
				bool result = md2.Extension.SaveAs( savePath, ( int )version, options, null, ref errors, ref warnings );
				if ( result == false ) {
					swFileSaveError_e errVal = ( swFileSaveError_e )errors;
					swFileSaveWarning_e warningVal = ( swFileSaveWarning_e )warnings;
					throw new SWAPIException( $"Failed to save {savePath}!\n Error {errVal.ToString()},\n Warning {warningVal.ToString()}" );
				}
				return true;
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}
		public static object[] SW_GetConfigurationNames( this ModelDoc2 modelDoc ) {
			try {
				// A result that is not an object array becomes null.
				return modelDoc.GetConfigurationNames() as object[];
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}
		// best way to select a custom ibject.. reference by name.
		// getNameForSelecton was problematic - problably due to selecton 
		//	order  and what is needed to complete the operation
		public static bool SW_SelectByID( this ModelDoc2 modelDoc, 
			string name, string type, bool append, int mark ) {
			try {
				// Selection is by name and type only: the pick coordinates are zero and no callout
				// is given. append keeps earlier selections, and mark tags the selected item with
				// the given mark value.
				return modelDoc.Extension.SelectByID2( name, type,
				  0, 0, 0, append, mark, null, 0 );
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}
		public static int SW_SetBendState( this ModelDoc2 modelDoc, int bendState ) {
			try {
				int err = 0;
				// The state is only set when it differs from the current one. Calling with the
				// current state therefore returns 0 without touching the model; otherwise the
				// API's return code is passed back.
				if ( modelDoc.GetBendState() != bendState ) {
					err = modelDoc.SetBendState( ( int )bendState );
				}
				return err;
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}
		public static int SW_GetBendState( this ModelDoc2 modelDoc ) {
			try {
				return modelDoc.GetBendState();
			} catch ( Exception ex ) {
				throw new SWAPIException( ExceptionEx.FunctionFailedError, ex );
			}
		}
		// PartDoc SafeExtensions
		public static SolidWorks.Interop.sldworks.Feature SW_FeatureByName( this PartDoc part, string name ) {
			try {
				// Returns null both when no feature has that name and when the object found is not
				// a Feature.
				dynamic featureObj = part.FeatureByName( name );
				return featureObj as SolidWorks.Interop.sldworks.Feature;
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_FeatureByName failed!", ex );
			}
		}

		// SketchPoint SafeExtensions
		public static double [] ToDoubleArray( this SW.SketchPoint skPoint ) {
			// These conversions run outside any try, so API errors raised here reach the caller
			// unwrapped.
			return new double [] { skPoint.X, skPoint.Y, skPoint.Z };
		}

		public static SystemEx.Vector3 ToVector3( this SW.MathPoint mp ) {
			// ArrayData is fetched once per component, and its first three values are taken as X,
			// Y and Z.
			return new SystemEx.Vector3( mp.ArrayData[ 0 ], mp.ArrayData[ 1 ], mp.ArrayData[ 2 ] );
		}
		public static SystemEx.Vector3 ToVector3( this SW.MathVector mv ) {
			return new SystemEx.Vector3( mv.ArrayData[ 0 ], mv.ArrayData[ 1 ], mv.ArrayData[ 2 ] );

		}
		public static SystemEx.Vector3 ToVector3( this SW.SketchPoint sp ) {
			return new SystemEx.Vector3( sp.X, sp.Y, sp.Z );
		}
		public static SolidWorks.Interop.sldworks.MathTransform ModelToSketchTransformSafe( this SW.Sketch sketch ) {
			// There is no try here, so a null transform throws directly, without wrapping.
			SolidWorks.Interop.sldworks.MathTransform m = sketch.ModelToSketchTransform;
			if ( m == null ) {
				throw new SWAPIException( "Sketch math transform is null!" );
			}
			return m;
		}
		public static SolidWorks.Interop.sldworks.MathTransform InverseModelToSketchTransformSafe( this SW.Sketch sketch ) {
			// The inverse maps sketch coordinates back to model space. Its "as" cast is not
			// null-checked.
			return sketch.ModelToSketchTransformSafe().Inverse() as SolidWorks.Interop.sldworks.MathTransform;
		}
		// Sketch SafeExtensions
		public static SW.Sketch SketchSafe( this SW.SketchPoint skPoint ) {
			// Throws at once, unwrapped, for a point that reports no sketch.
			SW.Sketch sketchTest = skPoint.GetSketch();
			if ( sketchTest == null ) {
				throw new SWAPIException( "SketchPoint sketch is null!" );
			}
			return sketchTest;
		}

		// SelectionMgr SafeExtensions
		public static SolidWorks.Interop.sldworks.SelectData SW_CreateSelectData( this SelectionMgr selectionManager ) {
			try {
				return selectionManager.CreateSelectData();
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_CreateSelectData failed!", ex );
			}
		}

		// Sketch SafeExtensions
		public static bool SW_Is3D( this SW.Sketch sketch ) {
			try {
				return sketch.Is3D();
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_Is3D failed!", ex );
			}
		}

		public static SW.SketchContour SW_GetSketchContour( this SW.Sketch sketch, string ssUniqueId ) {
			try {
				// The sketch is read as a Feature to get its name, which becomes part of every id
				// compared below.
				string sketchName = ( sketch as SolidWorks.Interop.sldworks.Feature ).Name;
				foreach ( dynamic obj in sketch.GetSketchContours() as IEnumerable<dynamic> ) {
					SW.SketchContour segs  = obj as SW.SketchContour;
					// Contours are scanned in the order the API returns them, and each contour's
					// segments in turn. The first segment whose id matches returns its whole
					// contour, and null means no segment matched.
					foreach ( dynamic segPreCast in segs.GetSketchSegments() as IEnumerable<dynamic> ) {
						dynamic seg = segPreCast as SW.SketchSegment;
						// Segment ids are two ints joined with a separator, as the segments build
						// them, so 12 and 3 give "12-3" and 1 and 23 give "1-23".
						int [] segId = seg.GetID();
						string typeName = string.Empty;
						// The dynamic segment is cast to ISketchSegment so that GetType calls the
						// API's segment-type method rather than .NET's. Any segment type other
						// than line or arc throws, which ends the whole search even if a match
						// would have come later.
						switch ( ( swSketchSegments_e )( ( ISketchSegment )seg ).GetType() ) {
							case swSketchSegments_e.swSketchLINE: typeName = "swSketchLINE"; break;
							case swSketchSegments_e.swSketchARC: typeName = "swSketchARC"; break;
							default: throw new SWAPIException( "Not yet implemented!" );
						}
						// The id has the form type-sketch-first-second; for example, a line with
						// id parts 5 and 7 in a sketch named "Sketch1" gives
						// "swSketchLINE-Sketch1-5-7". ssUniqueId must be built the same way to
						// match.
						string id = $"{typeName}-{sketchName}-{Convert.ToString( segId[ 0 ] ) + "-" + Convert.ToString( segId[ 1 ] )}";
						if ( id == ssUniqueId ) {
							return segs;
						}
					}
				}
				return null;
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_GetSketchContour failed!", ex );
			}
		}
		public static swSketchCheckFeatureStatus_e SW_CheckFeatureUse( this SW.Sketch sketch, swSketchCheckFeatureProfileUsage_e featureType, out int openContoursCount, out int closedContoursCount ) {
			try {
				// The counts start at zero because the API fills them by reference, and the
				// integer status it returns is cast to the enum.
				openContoursCount = 0;
				closedContoursCount = 0;
				return ( swSketchCheckFeatureStatus_e )sketch.CheckFeatureUse( ( int )featureType, ref openContoursCount, ref closedContoursCount );
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_GetSketchContour failed!", ex );
			}
		}

		// SketchContour SafeExtensions
		public static bool SW_Select( this SW.SketchContour contour, bool append, SelectData selectData ) {
			try {
				return contour.Select2( append, selectData?._selectData );
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_Select failed!", ex );
			}
		}

		// SketchManager SafeExtensions
		public static bool SW_CreateSketchPlane( this SW.SketchManager sketchManager, swConstraintType_e relation1, swConstraintType_e relation2, swConstraintType_e relation3 ) {
			try {
				return sketchManager.CreateSketchPlane( ( int )relation1, ( int )relation2, ( int )relation3 );
			} catch ( Exception ex ) {
				throw new SWAPIException( "CreateSketchPlane failed!", ex );
			}
		}

		public static SW.Sketch SW_InsertSketch( this SW.SketchManager sketchManager ) {
			try {
				// Call this before drawing sketch entities, and SW_CloseSketch afterwards. The
				// result is whatever ActiveSketch reports after the call, and it is returned
				// without a null check.
				sketchManager.InsertSketch( true );
				return sketchManager.ActiveSketch;
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_InsertSketch failed!", ex );
			}
		}
		public static void SW_CloseSketch( this SW.SketchManager sketchManager ) {
			try {
				sketchManager.InsertSketch( false );
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_CloseSketch failed!", ex );
			}
		}
		public static SW.Sketch SW_Insert3DSketch( this SW.SketchManager sketchManager ) {
			try {
				// The 3D counterpart of SW_InsertSketch, meant to be paired with SW_Close3DSketch.
				sketchManager.Insert3DSketch( true );
				return sketchManager.ActiveSketch;
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_Insert3DSketch failed!", ex );
			}
		}
		public static void SW_Close3DSketch( this SW.SketchManager sketchManager ) {
			try {
				sketchManager.Insert3DSketch( false );
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_Close3DSketch failed!", ex );
			}
		}
		public static SW.SketchPoint SW_CreatePoint( this SW.SketchManager sketchManager, SystemEx.Vector3 point ) {
			try {
				// Passes the vector's three components, and the created point is returned without
				// a null check.
				return sketchManager.CreatePoint( point.X, point.Y, point.Z );
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_CreatePoint failed!", ex );
			}
		}
		public static SW.SketchLine SW_CreateLine( this SW.SketchManager sketchManager, SystemEx.Vector3 startPoint, SystemEx.Vector3 endPoint ) {
			try {
				// A created segment that is not a SketchLine comes back as null from the cast.
				return sketchManager.CreateLine( startPoint.X, startPoint.Y, startPoint.Z, endPoint.X, endPoint.Y, endPoint.Z ) as SW.SketchLine;
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_CreateLine failed!", ex );
			}
		}
		/// <summary>
		/// Copied from intro sheet metal two macro
		/// https://help.solidworks.com/2018/English/api/sldworksapiprogguide/RandomTopics/HowToCreateCenterlineBetweenSketchPoints.htm?format=v3&cv=0 
		/// </summary>
		public static SW.SketchLine SW_CreateCenterLine( this SW.SketchManager sketchManager, SystemEx.Vector3 startPoint, SystemEx.Vector3 endPoint ) {
			try {
				// The line is created first and then flagged as construction geometry, which is
				// what turns it into a centre line. The type check runs after that flag is set, so
				// a non-line segment is already flagged when the throw happens.
				ISketchSegment skCenterlineSeg = sketchManager.CreateLine( startPoint.X, startPoint.Y, startPoint.Z, endPoint.X, endPoint.Y, endPoint.Z );
				if ( skCenterlineSeg == null ) {
					throw new SWAPIException( "CreateCenterLine failed to create construction line!" );
				}
				skCenterlineSeg.ConstructionGeometry = true;
				if ( skCenterlineSeg.GetType() != ( int )swSketchSegments_e.swSketchLINE ) {
					throw new SWAPIException( "Result sketch segment type is not sketch line!" );
				}
				return skCenterlineSeg as SW.SketchLine;
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_CreateCenterLine failed!", ex );
			}
		}
		/// <summary>
		/// note! 3 points entity is NOT an arc but a wrapper for Circle SketchSegment -
		/// "PerimeterCircle" function creates a closed Circle, use "CreateArc" for controlled radius and no constraints
		/// </summary>
		public static SW.SketchArc SW_CreatePerimeterCircle( this SW.SketchManager sketchManager, SystemEx.Vector3 p1, 
			SystemEx.Vector3 p2, SystemEx.Vector3 p3 ) {
			try {
				// Only X and Y of each point are passed and Z is ignored, so (0,0,5) and (0,0,0)
				// describe the same point here.
				return sketchManager.PerimeterCircle( p1.X, p1.Y, p2.X, p2.Y, p3.X, p3.Y ) as SW.SketchArc;
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_CreatePerimeterCircle failed!", ex );
			}
		}
		public static SW.SketchArc SW_CreateCircleByRadius( this SW.SketchManager sketchManager, SystemEx.Vector3 center, double radius ) {
			try {
				// A null result throws with the centre and radius in the message, and that
				// exception is then wrapped below.
				SW.SketchArc circle = sketchManager.CreateCircleByRadius( center.X, center.Y, center.Z, radius ) as SW.SketchArc;
				if ( circle == null ) {
					throw new SWAPIException( $"Failed to create circly by radious: {center} {radius}" );
				}
				return circle;
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_CreateCircleByRadius failed!", ex );
			}
		}
		public static SW.SketchArc SW_CreateCircle( this SW.SketchManager sketchManager, SystemEx.Vector3 center, SystemEx.Vector3 circlePoint ) {
			try {
				return sketchManager.CreateCircle( center.X, center.Y, center.Z, circlePoint.X, circlePoint.Y, circlePoint.Z ) as SW.SketchArc;
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_CreateCircle failed!", ex );
			}
		}
		public static SW.SketchArc SW_CreateArc( this SW.SketchManager sketchManager, SystemEx.Vector3 center, SystemEx.Vector3 start, SystemEx.Vector3 end, short direction ) {
			try {
				// direction is passed straight through as the API's short argument.
				return sketchManager.CreateArc( center.X, center.Y, center.Z, start.X, start.Y, start.Z, end.X, end.Y, end.Z, direction ) as SW.SketchArc;
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_CreateArc failed!", ex );
			}
		}
		// SketchPoint SafeExtensions
		public static int [] SW_GetID( this SW.SketchPoint sketchPoint ) {
			try {
				return sketchPoint.GetID() as int [];
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_GetID failed!", ex );
			}
		}
		public static bool SW_Select( this SW.SketchPoint sketchPoint, bool append, SelectData selectData ) {
			try {
				return sketchPoint.Select4( append, selectData?._selectData );
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_Select failed!", ex );
			}
		}

		// SketchSegment SafeExtensions
		public static int [] SW_GetID( this SW.SketchSegment sketchSegment ) {
			try {
				return sketchSegment.GetID() as int [];
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_GetID failed!", ex );
			}
		}
		public static bool SW_Select( this SW.SketchSegment sketchSegment, bool append, SelectData selectData ) {
			try {
				return sketchSegment.Select4( append, selectData?._selectData );
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_Select failed!", ex );
			}
		}

		// SldWorks SafeExtensions
		public static PartDoc SW_NewPart( this SolidWorks.Interop.sldworks.SldWorks instance ) {
			// The part template path comes from the user's default-template preference and must
			// exist on disk; otherwise a FileNotFoundException is thrown and then wrapped. The
			// remaining NewDocument arguments are passed unchanged.
			try {
				string templateName = instance.GetUserPreferenceStringValue( ( int )swUserPreferenceStringValue_e.swDefaultTemplatePart );
				if ( !File.Exists(templateName) ) {
					throw new FileNotFoundException("Cannot find default part template!");
				}
				object swModel = instance.NewDocument( templateName, 
					6, 0, 0 );
				if ( swModel == null ) {
					throw new SWAPIException("NewDocument failed to create part doc!");
				}
				return swModel as PartDoc;
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_NewPart failed!", ex );
			}
		}
		public static AssemblyDoc SW_NewAssembly( this SolidWorks.Interop.sldworks.SldWorks instance ) {
			try {
				string templateName = instance.GetUserPreferenceStringValue( ( int )swUserPreferenceStringValue_e.swDefaultTemplateAssembly );
				if ( !File.Exists( templateName ) ) {
					throw new FileNotFoundException( "Cannot find default assembly path!" );
				}
				// A result that is not an AssemblyDoc becomes null through "as" and throws the
				// same way a failed creation does.
				AssemblyDoc swAssy = instance.NewDocument( templateName,
					6, 0, 0 ) as AssemblyDoc;
				if ( swAssy == null ) {
					throw new SWAPIException( "NewDocument failed to create assembly doc!" );
				}
				return swAssy;
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_NewAssembly failed!", ex );
			}
		}
		public static DrawingDoc SW_NewDrawing( this SolidWorks.Interop.sldworks.SldWorks instance ) {
			try {
				// Unlike the part and assembly helpers, there is no file-existence check here, so
				// a missing drawing template shows up only as a null NewDocument result and the
				// exception below.
				string templateName = instance.GetUserPreferenceStringValue( ( int )swUserPreferenceStringValue_e.swDefaultTemplateDrawing );
				DrawingDoc swDrawing = instance.NewDocument( templateName,
					6, 0, 0 ) as DrawingDoc;
				if ( swDrawing == null ) {
					throw new SWAPIException( "NewDocument failed to create drawing doc!" );
				}
				return swDrawing;
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_NewDrawing failed!", ex );
			}
		}
		public static ModelDoc2 SW_OpenSWDoc( this SolidWorks.Interop.sldworks.SldWorks instance, string path, string configurationName, int docOption = ( int )swOpenDocOptions_e.swOpenDocOptions_Silent ) {
			
			try {
				// The extension is lower-cased before matching, so ".SLDPRT" and ".sldprt" both
				// open as parts. Any other extension throws before the API is called.
				string ext = System.IO.Path.GetExtension(path).ToLower();
				swDocumentTypes_e type = swDocumentTypes_e.swDocNONE;
				if ( ext == ".sldprt" ) {
					type = swDocumentTypes_e.swDocPART;
				} else if ( ext == ".sldasm" ) {
					type = swDocumentTypes_e.swDocASSEMBLY;
				} else if ( ext == ".slddrw" ) {
					// Drawings are opened without a configuration, whatever the caller passed.
					configurationName = null;
					type = swDocumentTypes_e.swDocDRAWING;
				} else {
					throw new SWAPIException( "Document type is not supported for extension: " + ext );
				}

				int err = 0;
				int warn = 0;
				ModelDoc2 doc = instance.OpenDoc6( path, ( int )type, docOption, configurationName, ref err, ref warn );

				// When OpenDoc6 returns nothing but the warnings bitmask reports the file as
				// already open, the existing document is activated instead. err is then
				// overwritten by the activation call.
				if ( doc == null && ( warn & ( int )swFileLoadWarning_e.swFileLoadWarning_AlreadyOpen ) != 0 ) {
					bool e = true;
					doc = instance.ActivateDoc3( path, e, docOption, ref err ) as ModelDoc2;
				}
				swFileLoadError_e ferr = ( swFileLoadError_e )err;
				swFileLoadWarning_e fwarn = ( swFileLoadWarning_e )warn;
				// Any error, or any warning value other than exactly ReadOnly, is logged but not
				// thrown. For example, warn equal to ReadOnly alone stays silent, while ReadOnly
				// combined with NeedsRegen is logged. Failure is decided only by the null check
				// further down.
				if ( err != 0 
					|| ( warn != 0 
					&& warn != ( int )swFileLoadWarning_e.swFileLoadWarning_ReadOnly ) ) {
					SW_API.SWLogger.Warn( $"There was a problem opening file " + path + " \nError " + ferr.ToString() + " \nWarning " + fwarn.ToString() );
				}
				// A set NeedsRegen warning bit triggers a forced rebuild before the document is
				// returned.
				if ( ( warn & ( int )swFileLoadWarning_e.swFileLoadWarning_NeedsRegen ) != 0 ) {
					doc.ForceRebuild3( false );
				}
				if ( doc == null ) {
					throw new SWAPIException( string.Format("Failed to open {0} with configuration {1}!\n Error {2},\n Warning {3}", path, configurationName, ferr.ToString(), fwarn.ToString() ) );
				}
				return doc;
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_OpenSWDoc failed!", ex );
			}
		}

		// SldWorks SafeExtensions
		public static SW.MathUtility SW_GetMathUtility( this SolidWorks.Interop.sldworks.SldWorks instance ) {
			try {
				// A result that is not a MathUtility becomes null.
				return instance.GetMathUtility() as SW.MathUtility;
			} catch ( Exception ex ) {
				throw new SWAPIException( "SW_GetMathUtility failed!", ex );
			}
		}
	}

	#endregion // --- SWExtension ---
}
