/*
 * Hands each call straight to the application's status-bar progress bar, obtained through
 * SldWorks.GetProgressBar, and returns its result; Start fixes the min-to-max range in which
 * UpdateProgress positions are given.
 */
namespace SW_API
{
	/// <summary>
	/// The application's progress bar in its status bar.
	/// </summary>
	public class UserProgressBar
	{
		internal SolidWorks.Interop.sldworks.UserProgressBar _progressBar;

		public UserProgressBar(SolidWorks.Interop.sldworks.UserProgressBar progressBar)
		{
			_progressBar = progressBar;
		}

		public bool Start(int min, int max, string title) => _progressBar.Start(min, max, title);

		public int UpdateProgress(int position) => _progressBar.UpdateProgress(position);

		public bool UpdateTitle(string title) => _progressBar.UpdateTitle(title);

		public bool End() => _progressBar.End();
	}
}
