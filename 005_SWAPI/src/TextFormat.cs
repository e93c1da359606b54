namespace SW_API
{
	/// <summary>
	/// A text format of the document's preferences.
	/// </summary>
	public class TextFormat
	{
		internal SolidWorks.Interop.sldworks.TextFormat _textFormat;

		internal TextFormat(SolidWorks.Interop.sldworks.TextFormat textFormat)
		{
			_textFormat = textFormat;
		}
	}
}
