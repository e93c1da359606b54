using System;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;

namespace SW_API.Addin
{
	/// <summary>
	/// Base of the add-in a proxy connects. ConnectToSW wraps the host application and runs AddinSetup,
	/// ConfigureServices and ConnectToSolidWorks in that order; the host's command callbacks go to the commands
	/// of SWInstance.CommandManager.
	/// </summary>
	public abstract class Integration : AddIn
	{
		/// <summary>
		/// True when the host is CAMWorks Solids, whose licence check differs; the CAD host leaves it false.
		/// </summary>
		public bool IsCAMWorksSolids { get; set; }

		public virtual void AddinSetup() { }

		public virtual void ConfigureServices(Integration integration) { }

		public virtual bool ConnectToSolidWorks()
		{
			return true;
		}

		public bool ConnectToSW(object thisSW, int cookie)
		{
			initAddin(thisSW, cookie);
			AddinSetup();
			ConfigureServices(this);
			return ConnectToSolidWorks();
		}

		/// <summary>
		/// Logger writes to this file from now on.
		/// </summary>
		public void AddFileLogger(string path, bool deleteIfExists)
		{
			if (deleteIfExists && File.Exists(path))
				File.Delete(path);
			Logger.FilePath = path;
		}

		public void Callback(string arg)
		{
			SWInstance.CommandManager.Callback(arg);
		}

		// No flyouts are made, so the host never asks for one.
		public void FlyoutCallback(string arg) { }

		public int UpdateCallback(string arg)
		{
			return SWInstance.CommandManager.EnableCallback(arg);
		}

		public int EnableCallback(string arg)
		{
			return SWInstance.CommandManager.EnableCallback(arg);
		}

		public override void Dispose()
		{
			SWInstance?.CommandManager.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// Appends dated lines with their level and the calling member to the file AddFileLogger named.
		/// </summary>
		public static class Logger
		{
			internal static string FilePath;
			[ThreadStatic] static bool _writing;

			public static void LogErrorSource(string message, EventId eventId = default, Exception exception = null, [CallerMemberName] string source = "")
			{
				Write(LogLevel.Error, message, exception, source);
			}

			public static void LogCriticalSource(string message, [CallerMemberName] string source = "")
			{
				Write(LogLevel.Critical, message, null, source);
			}

			static void Write(LogLevel level, string message, Exception exception, string source)
			{
				// A failed write raises FirstChanceException, whose handler logs again: _writing ends that loop.
				if (FilePath == null || _writing)
					return;
				_writing = true;
				try
				{
					lock (typeof(Logger))
						File.AppendAllText(FilePath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {level} {source}: {message}{(exception == null ? "" : Environment.NewLine + exception)}{Environment.NewLine}");
				}
				catch { }
				finally
				{
					_writing = false;
				}
			}
		}
	}
}
