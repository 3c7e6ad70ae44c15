// Stand-in for the analytics service: nothing is sent anywhere; each event is written to the log.
using UnityEngine;

namespace Analytics
{
    public static class AnalyticsService
    {
        public static void start()
        {
            Debug.Log("analytics: start");
        }

        public static void send(string kind, string value)
        {
            Debug.Log("analytics: " + kind + " " + value);
        }
    }
}
