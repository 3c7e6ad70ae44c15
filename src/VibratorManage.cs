using UnityEngine;

namespace utils
{
    /// <summary>
    /// 震动开关
    /// </summary>
    public static class VibratorManage
    {
        private static bool status;

        /// <summary>
        /// Reads the saved switch; on for a new player.
        /// </summary>
        public static void init()
        {
            status = !BayatGames.SaveGameFree.SaveGame.Exists("vibrator_status") || BayatGames.SaveGameFree.SaveGame.Load<bool>("vibrator_status");
        }

        public static bool getStatus()
        {
            return status;
        }

        public static void setStatus(bool _status)
        {
            status = _status;
            BayatGames.SaveGameFree.SaveGame.Save<bool>("vibrator_status", status);
        }

        /// <summary>
        /// The device takes no duration, so _ms is not used.
        /// </summary>
        public static void startVi(int _ms)
        {
            if (status)
            {
                Handheld.Vibrate();
            }
        }
    }
}
