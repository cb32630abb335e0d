// Stand-in for the hotel core's environment: the one database manager, settings and game of the
// running server, created by Initialize.
using System;
using Plus.Core.Settings;
using Plus.Database;
using Plus.HabboHotel;

namespace Plus
{
    public static partial class PlusEnvironment
    {
        private static DatabaseManager _manager;
        private static SettingsManager _settingsManager;
        private static Game _game;

        public static void Initialize(string connectionString)
        {
            _manager = new DatabaseManager(connectionString);
            _settingsManager = new SettingsManager();
            _settingsManager.Init();
            _game = new Game();
        }

        public static Game GetGame()
        {
            return _game;
        }

        public static DatabaseManager GetDatabaseManager()
        {
            return _manager;
        }

        public static SettingsManager GetSettingsManager()
        {
            return _settingsManager;
        }

        // Flag columns hold '0' or '1'.
        public static bool EnumToBool(string value)
        {
            return value == "1";
        }

        public static string BoolToEnum(bool value)
        {
            return value ? "1" : "0";
        }

        public static double GetUnixTimestamp()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0;
        }
    }
}
