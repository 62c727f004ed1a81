namespace Welravia
{
    using uFrame.Kernel;

    public class AnalyticsService : AnalyticsServiceBase
    {
        public AnalyticsService()
        {
        }
        
        public override void Setup()
        {
 	        base.Setup();
	        Send<AnalyticsQuestStartEvent>();
	        Send<AnalyticsQuestEndEvent>();
	        Send<AnalyticsMinigameClearEvent>();
	        Send<AnalyticsHintUseEvent>();
        }

        // Hands each analytics event to Unity Analytics under its type name, with its JSON fields as the event data.
        void Send<T>() where T : uFrame.MVVM.IJSonSerializable
        {
            OnEvent<T>().Subscribe(e => UnityEngine.Analytics.Analytics.CustomEvent(typeof(T).Name, MiniJson.Deserialize(e.Serialize()) as System.Collections.Generic.Dictionary<string, object>)).DisposeWith(this);
        }
    }
}
