/*
 * Wraps a SolidWorks motion study. It exposes the study's name, frame rate and duration,
 * activation and time control, and a Calculate that runs the study from time zero. After a
 * successful activation, the Windows Forms message loop is pumped. The XML file stream switch
 * sends application commands and keeps its last value locally, because its getter never asks the
 * application.
 */
using System.Security.Cryptography;
using System.Windows.Forms;
using NLog;
using SW_API;

namespace SW_API
{
    public class MotionStudy
    {
        internal SolidWorks.Interop.swmotionstudy.MotionStudy _motionStudy;
        private SldWorks _swInstance;
        /// <summary>
        /// Records the last value written to EnableMotionXmlFileStream; it starts false.
        /// </summary>
        private bool _motionXmlFileStreamEnabled;

        internal MotionStudy(SolidWorks.Interop.swmotionstudy.MotionStudy motionStud, SldWorks swInstance)
        {
            _motionStudy = motionStud;
            _swInstance = swInstance;
            _motionXmlFileStreamEnabled = false;
        }

        public string Name
        {
            get
            {
                return _motionStudy.Name;
            }
            set
            {
                _motionStudy.Name = value;
            }
        }
        public int FrameRate
        {
            get
            {
                // The frame rate comes from the properties of the study's own type, so it follows
                // whichever study type is currently set.
                int swStudyType = _motionStudy.StudyType;
                return _motionStudy.GetProperties(swStudyType).GetFrameRate();
            }
        }
        public double Duration
        {
            get
            {
                return _motionStudy.GetDuration();
            }
        }

        public void SetFireOutputTimeStepEvents(bool fireOutputEvents)
        {
            _motionStudy.SetFireOutputTimeStepEvents(fireOutputEvents);
        }

        /// <summary>
        /// Performs the same task as clicking on the Motion Study tab.
        /// A Motion Study must be active in order for SimulationXpress to
        /// perform a simulation.
        /// </summary>
        public bool Activate()
        {
            bool stat = _motionStudy.Activate();
            // DoEvents after a successful activation lets pending UI messages run before the
            // caller continues.
            if (stat) Application.DoEvents();
            return stat;
        }

        /// <summary>
        /// Gets the current animation time in the Motion Study tree.
        /// </summary>
        public double GetTime()
        {
            return _motionStudy.GetTime();
        }

        /// <summary>
        /// Sets the current animation time in the Motion Study tree.
        /// </summary>
        public bool SetTime(double time)
        {
            return _motionStudy.SetTime(time);
        }

        /// <summary>
        /// Saves PlayMode and sets it to 1 for the run. It activates the study if needed, returning
        /// false if that fails, then rewinds to time 0 and calculates. When animate is true, it
        /// spins until the time reaches the duration or playback stops. It then restores the saved
        /// PlayMode and returns the result of Calculate.
        /// </summary>
        public bool Calculate(bool animate = false)
        {
            int tempPlayMode = _motionStudy.PlayMode;
            _motionStudy.PlayMode = 1;
            if (!_motionStudy.IsActive)
            {
                if (!_motionStudy.Activate())
                {
                    return false;
                }
            }
            _motionStudy.SetTime(0);
            bool val = _motionStudy.Calculate();
            if (animate)
            {
                do
                {
                    //wait until calc is done
                } while ((_motionStudy.GetTime()!= _motionStudy.GetDuration()) && (_motionStudy.IsPlaying));
            }
            _motionStudy.PlayMode = tempPlayMode;
            return val;
        }
        public bool EnableMotionXmlFileStream
        {
            set
            {
                if (value)
                {
                    // Switching on sends command 70118 with the study's name and its frame rate as
                    // text; switching off sends 70119 with no arguments.
                    _swInstance._sldWorks.Command(70118, new string[] { this._motionStudy.Name, this.FrameRate.ToString() });
                }
                else
                {
                    _swInstance._sldWorks.Command(70119, null);
                }
                this._motionXmlFileStreamEnabled = value;
            }
            get
            {
                return _motionXmlFileStreamEnabled;
            }
        }


        /// <summary>
        /// The handler arrives as object and is cast to the event's delegate type before removal,
        /// so a handler of another type throws InvalidCastException; the next method works the same
        /// way.
        /// </summary>
        public void unregisterOutputTimeStepChangeNotifyEventHandler(object handler)
        {
            _motionStudy.OutputTimeStepChangeNotify -= (SolidWorks.Interop.swmotionstudy.DMotionStudyEvents_OutputTimeStepChangeNotifyEventHandler)handler;
        }

        public void unregisterStartCalculateNotifyEventHandler(object handler)
        {
            _motionStudy.StartCalculateNotify -= (SolidWorks.Interop.swmotionstudy.DMotionStudyEvents_StartCalculateNotifyEventHandler)handler;
        }
    }
}
