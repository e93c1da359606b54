/*
 * Adapts a .NET Stream to the COM IStream interface by forwarding reads, writes, seeks, resizing
 * and flushes to it, writing counts back through optional native pointers. Cloning, copying,
 * reverting and locking are not provided and throw NotSupportedException.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace SW_API.Helpers
{
	/// <summary>
	/// A .NET stream seen as a COM IStream, so the host can save bodies into files and restore them.
	/// </summary>
	public class ManagedIStream : IStream
	{
		/// <summary>
		/// This class never closes or disposes the stream.
		/// </summary>
		private readonly Stream _stream;

		public ManagedIStream(Stream stream)
		{
			_stream = stream;
		}

		public void Read(byte[] pv, int cb, IntPtr pcbRead)
		{
			// Reads into pv from index 0; the count written back may be less than cb.
			int read = _stream.Read(pv, 0, cb);
			if (pcbRead != IntPtr.Zero) Marshal.WriteInt32(pcbRead, read);
		}

		public void Write(byte[] pv, int cb, IntPtr pcbWritten)
		{
			_stream.Write(pv, 0, cb);
			// Reports cb, since Stream.Write either writes every byte or throws.
			if (pcbWritten != IntPtr.Zero) Marshal.WriteInt32(pcbWritten, cb);
		}

		public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
		{
			// The COM origin values map straight onto SeekOrigin: begin, current, end.
			long pos = _stream.Seek(dlibMove, (SeekOrigin)dwOrigin);
			if (plibNewPosition != IntPtr.Zero) Marshal.WriteInt64(plibNewPosition, pos);
		}

		public void SetSize(long libNewSize) => _stream.SetLength(libNewSize);

		public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag)
		{
			// Only type and size are filled; other fields keep their defaults.
			pstatstg = new System.Runtime.InteropServices.ComTypes.STATSTG { type = 2, cbSize = _stream.Length };
		}

		public void Commit(int grfCommitFlags) => _stream.Flush();

		public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten) => throw new NotSupportedException();
		public void Clone(out IStream ppstm) => throw new NotSupportedException();
		public void Revert() => throw new NotSupportedException();
		public void LockRegion(long libOffset, long cb, int dwLockType) => throw new NotSupportedException();
		public void UnlockRegion(long libOffset, long cb, int dwLockType) => throw new NotSupportedException();
	}
}
