// Stand-in for the hotel core's settings manager: the rows of `server_settings`, read once.
using System.Collections.Generic;
using System.Data;
using Plus.Database.Interfaces;

namespace Plus.Core.Settings
{
    public class SettingsManager
    {
        private readonly Dictionary<string, string> _settings = new Dictionary<string, string>();

        public void Init()
        {
            _settings.Clear();
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT `key`, `value` FROM server_settings");
                foreach (DataRow row in dbClient.GetTable().Rows)
                {
                    _settings[row["key"].ToString()] = row["value"].ToString();
                }
            }
        }

        // The value of the key, or null when no row holds it.
        public string TryGetValue(string key)
        {
            string value;
            return _settings.TryGetValue(key, out value) ? value : null;
        }
    }
}
