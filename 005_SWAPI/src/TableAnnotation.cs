namespace SW_API
{
	/// <summary>
	/// A table placed in a drawing or model.
	/// </summary>
	public class TableAnnotation
	{
		internal SolidWorks.Interop.sldworks.TableAnnotation _tableAnnotation;

		internal TableAnnotation(SolidWorks.Interop.sldworks.TableAnnotation tableAnnotation)
		{
			_tableAnnotation = tableAnnotation;
		}

		/// <summary>
		/// Writes the table's cells to a text file, the columns split by the separator given (a tab when empty).
		/// </summary>
		public bool SaveAsText(string path, string separator, bool includeHidden) => _tableAnnotation.SaveAsText2(path, separator, includeHidden);

		public double[] Position { set => _tableAnnotation.Position = value; }
	}
}
