/*
 * Wraps a SolidWorks multi-jog leader COM object and exposes its line count.
 */
namespace SW_API
{
    public class JogLeader:SWComObject
    {
        internal SolidWorks.Interop.sldworks.MultiJogLeader _jogLeader => ComObject as SolidWorks.Interop.sldworks.MultiJogLeader;

        internal JogLeader(SolidWorks.Interop.sldworks.MultiJogLeader jogLeader) : base(jogLeader)
        {

        }

        /// <summary>
        /// Queried from the COM object on each read, not cached.
        /// </summary>
        public int LineCount => _jogLeader.GetLineCount();
    }
}
