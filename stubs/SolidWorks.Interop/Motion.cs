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
