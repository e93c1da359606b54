using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SW_API
{
    public class MotionStudyManager
    {
        internal SolidWorks.Interop.swmotionstudy.MotionStudyManager _motionStudyManager;
        private SldWorks _swInstance;

        internal MotionStudyManager (SolidWorks.Interop.swmotionstudy.MotionStudyManager motionStudyManager, SldWorks swInstance)
        {
            _motionStudyManager = motionStudyManager;
            _swInstance = swInstance;

        }
        ///
        ///<summary>Gets a specified Motion Study.</summary>
        ///
        ///<param name="motionStudyName">Name of the motion study whose Motion Study object to return</param>
        ///<returns>Motion Study object for the specified Motion Study, null if the specified Motion Study does not exists</returns>
        ///
        ///<remarks>
        ///For a Motion Simulation study: 
        ///This API does not work for COSMOSWorks Motion Analysis studies that are created in COSMOSWorks 2008 or later---use CWAddInMgr::GetMotionAnalysis instead.
        ///
        ///If this method returns successfully, then the method creates a MotionStudy object for the specified Motion Study. 
        ///Use GetTime to return the Motion Study's current animation time in seconds. 
        ///
        ///<para>For COSMOSWorks Motion: </para>
        ///Use GetMotionAnalysis for Motion study in COSMOSWorks 2008 or later.
        ///
        ///</remarks>
        public MotionStudy GetMotionStudy(string motionStudyName)
        {
            SolidWorks.Interop.swmotionstudy.MotionStudy ms = _motionStudyManager.GetMotionStudy(motionStudyName);
            if(ms == null) 
            {
                return null;
            }
            return new MotionStudy(ms, _swInstance );
        }

        ///
        ///<summary>Gets the number of Motion Studies in the Motion Study tree of a document.</summary>
        ///
        ///<returns>The number of Motion Studies in the Motion Study tree of the specified document, or 0 if this method fails for SolidWorks Motion</returns>
        ///
        public int GetMotionStudyCount()
        {
           return _motionStudyManager.GetMotionStudyCount();
        }

        /// <summary>
        /// Activates the specified Motion study.
        /// </summary>
        /// <param name="motionStudyName"></param>
        /// <returns></returns>
        public bool ActivateMotionStudy(string motionStudyName)
        {
            // Messages are pumped only on success so the activated study is shown before the
            // caller continues.
            bool stat = _motionStudyManager.ActivateMotionStudy(motionStudyName);
            if (stat) Application.DoEvents();
            return stat;
        }

        /// <summary>
        /// Gets a list of all the names of study in the document
        /// </summary>
        public List<string> GetMotionStudyNames()
        {
            // A null or non-string-array result gives an empty list, so callers never have to
            // check for null.
            string[] motionStudyNames = _motionStudyManager.GetMotionStudyNames() as string[];
            if (motionStudyNames == null) return new List<string>();
            return motionStudyNames.ToList();
        }
    }
}
