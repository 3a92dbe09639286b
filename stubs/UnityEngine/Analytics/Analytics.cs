// Stand-in for Unity Analytics (UnityEngine.Analytics and the Standard Events of UnityEngine.Analytics.Experimental):
// nothing is sent anywhere; each event is written to the log on one line with its values
// (e.g. "Analytics LevelComplete 1 Level_3 {score: 1200, stars: 2}") and answered Ok.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, InvalidData }

    public enum Gender { Male, Female, Unknown }

    public static class Analytics
    {
        /// <summary>Logs a custom event with its parameters (none when null).</summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            return Log("CustomEvent " + customEventName, eventData);
        }

        public static AnalyticsResult SetUserGender(Gender gender) { return Log("SetUserGender " + gender, null); }

        public static AnalyticsResult SetUserBirthYear(int birthYear) { return Log("SetUserBirthYear " + birthYear, null); }

        /// <summary>Logs a real-money purchase.</summary>
        public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
        {
            return Log("Transaction " + productId + " " + amount + " " + currency + (receiptPurchaseData != null ? " receipt " + receiptPurchaseData : ""), null);
        }

        /// <summary>Writes "Analytics WHAT {key: value, ...}" and answers Ok.</summary>
        internal static AnalyticsResult Log(string what, IDictionary<string, object> data)
        {
            StringBuilder line = new StringBuilder("Analytics ").Append(what);
            if (data != null)
            {
                line.Append(" {");
                bool first = true;
                foreach (KeyValuePair<string, object> pair in data)
                {
                    line.Append(first ? "" : ", ").Append(pair.Key).Append(": ").Append(pair.Value);
                    first = false;
                }
                line.Append('}');
            }
            Debug.Log(line.ToString());
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.Analytics.Experimental
{
    /// <summary>The standard events (StoreType is src's own enum).</summary>
    public static class AnalyticsEvent
    {
        public static AnalyticsResult LevelStart(string levelName, IDictionary<string, object> eventData = null)
        {
            return Analytics.Log("LevelStart " + levelName, eventData);
        }

        public static AnalyticsResult LevelComplete(string levelName, IDictionary<string, object> eventData = null)
        {
            return Analytics.Log("LevelComplete " + levelName, eventData);
        }

        public static AnalyticsResult LevelQuit(string levelName, IDictionary<string, object> eventData = null)
        {
            return Analytics.Log("LevelQuit " + levelName, eventData);
        }

        public static AnalyticsResult LevelFail(string levelName, IDictionary<string, object> eventData = null)
        {
            return Analytics.Log("LevelFail " + levelName, eventData);
        }

        public static AnalyticsResult StoreItemClick(StoreType storeType, string itemId, string itemName = null, IDictionary<string, object> eventData = null)
        {
            return Analytics.Log("StoreItemClick " + storeType + " " + itemId + " " + itemName, eventData);
        }
    }
}
