using System.Collections.Generic;

namespace Allanex.Service
{
    /// <summary>
    /// Sends play events, kept in order in SentEvents (as "name:value").
    /// </summary>
    public class AnalyticsService
    {
        public List<string> SentEvents { get; private set; }

        public AnalyticsService()
        {
            SentEvents = new List<string>();
        }

        public void SendTutorialCompleteEvent(eTutorial step)
        {
            SentEvents.Add("tutorial_complete:" + step);
        }

        public void SendAccountLevelEvent(int level)
        {
            SentEvents.Add("account_level:" + level);
        }
    }
}
