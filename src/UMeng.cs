using Analytics;

namespace umeng
{
    /// <summary>
    /// 统计，事件来自CountData表
    /// </summary>
    public static class UMeng
    {
        public static void init()
        {
            AnalyticsService.start();
        }

        /// <summary>
        /// An unknown id sends nothing; a row with only == 1 is sent once per player.
        /// </summary>
        public static void onEvent(int _id)
        {
            CountData data = DataCenter.dataCenter.getCountDataByID(_id);
            if (data == null)
            {
                return;
            }
            if (data.only == 1)
            {
                string key = "umeng_" + data.eventID;
                if (BayatGames.SaveGameFree.SaveGame.Exists(key))
                {
                    return;
                }
                BayatGames.SaveGameFree.SaveGame.Save<bool>(key, true);
            }
            onEventByEventID(data.eventID);
        }

        public static void onEventByEventID(string _eventID)
        {
            AnalyticsService.send("event", _eventID);
        }

        public static void startLevel(int _level)
        {
            AnalyticsService.send("startLevel", "level" + _level);
        }

        public static void finishLevel(int _level)
        {
            AnalyticsService.send("finishLevel", "level" + _level);
        }

        public static void failLevel(int _level)
        {
            AnalyticsService.send("failLevel", "level" + _level);
        }

        public static void buy(string _item, int _price, int _amount)
        {
            AnalyticsService.send("buy", _item + " price " + _price + " amount " + _amount);
        }
    }
}
