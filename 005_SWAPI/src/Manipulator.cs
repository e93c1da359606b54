/*
 * Pairs a host manipulator object with the handler that receives its callbacks. The base keeps
 * both as given; each subclass reads the same stored object through a typed property that is null
 * if the object is of another kind. All constructors are internal, so instances are only built
 * inside this assembly.
 */
using System.Runtime.InteropServices;

namespace SW_API
{
	/// <summary>
	/// Receives the callbacks of a manipulator shown in a model view.
	/// </summary>
	[ComVisible(true)]
	public class ManipulatorHandler
	{
	}

	/// <summary>
	/// A manipulator shown in a model view.
	/// </summary>
	public class Manipulator
	{
		/// <summary>
		/// Held as object so one field serves all three manipulator kinds.
		/// </summary>
		internal object _manipulator;
		internal ManipulatorHandler _handler;

		internal Manipulator(object manipulator, ManipulatorHandler handler)
		{
			_manipulator = manipulator;
			_handler = handler;
		}
	}

	public class TriadManipulator : Manipulator
	{
		/// <summary>
		/// The as-cast runs on every read; nothing is cached.
		/// </summary>
		internal SolidWorks.Interop.sldworks.TriadManipulator _triad => _manipulator as SolidWorks.Interop.sldworks.TriadManipulator;
		internal TriadManipulator(SolidWorks.Interop.sldworks.TriadManipulator manipulator, ManipulatorHandler handler) : base(manipulator, handler) { }
	}

	public class DragArrowManipulator : Manipulator
	{
		internal SolidWorks.Interop.sldworks.DragArrowManipulator _dragArrow => _manipulator as SolidWorks.Interop.sldworks.DragArrowManipulator;
		internal DragArrowManipulator(SolidWorks.Interop.sldworks.DragArrowManipulator manipulator, ManipulatorHandler handler) : base(manipulator, handler) { }
	}

	public class PlaneManipulator : Manipulator
	{
		internal SolidWorks.Interop.sldworks.PlaneManipulator _plane => _manipulator as SolidWorks.Interop.sldworks.PlaneManipulator;
		internal PlaneManipulator(SolidWorks.Interop.sldworks.PlaneManipulator manipulator, ManipulatorHandler handler) : base(manipulator, handler) { }
	}
}
