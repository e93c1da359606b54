// Stands in for the CAD host's motion studies (SolidWorks.Interop.swmotionstudy).
namespace SolidWorks.Interop.swmotionstudy
{
    public delegate int DMotionStudyEvents_OutputTimeStepChangeNotifyEventHandler(double time);
    public delegate int DMotionStudyEvents_StartCalculateNotifyEventHandler();

    public partial class MotionStudy
    {
        public event DMotionStudyEvents_OutputTimeStepChangeNotifyEventHandler OutputTimeStepChangeNotify;
        public event DMotionStudyEvents_StartCalculateNotifyEventHandler StartCalculateNotify;
    }
}

// Members the tree calls whose results no job reads: they do nothing and return the default.
namespace SolidWorks.Interop.swmotionstudy
{
    public partial class MotionStudy
    {
        public bool Activate() => default;
        /// <summary>
        /// Calculate runs no simulation and gives false here, while the host computes the motion
        /// study's results.
        /// </summary>
        public bool Calculate() => default;
        public double GetDuration() => default;
        public dynamic GetProperties(int swStudyType) => default;
        public double GetTime() => default;
        public bool IsActive { get; set; }
        public bool IsPlaying { get; set; }
        public string Name { get; set; }
        public int PlayMode { get; set; }
        public void SetFireOutputTimeStepEvents(bool fireOutputEvents) { }
        public bool SetTime(double time) => default;
        public int StudyType { get; set; }
    }
    public partial class MotionStudyManager
    {
        public bool ActivateMotionStudy(string motionStudyName) => default;
        public MotionStudy GetMotionStudy(string motionStudyName) => default;
        public int GetMotionStudyCount() => default;
        public object GetMotionStudyNames() => default;
    }
}
