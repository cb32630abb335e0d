// Stand-in for the hotel core's room lighting: a dimmer's presets live in `room_items_moodlight`,
// a background toner's colour in memory on its room.
using System;
using System.Data;
using Plus.Database.Interfaces;

namespace Plus.HabboHotel.Items.Data.Moodlight
{
    public class MoodlightData
    {
        private readonly int _itemId;
        public bool Enabled;
        public int CurrentPreset;
        private string _colour = "#000000";
        private int _intensity;
        private bool _backgroundOnly;

        public MoodlightData(int itemId)
        {
            _itemId = itemId;
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT enabled, current_preset FROM room_items_moodlight WHERE item_id = @id");
                dbClient.AddParameter("id", itemId);
                DataRow row = dbClient.GetRow();
                if (row != null)
                {
                    Enabled = PlusEnvironment.EnumToBool(row["enabled"].ToString());
                    CurrentPreset = Convert.ToInt32(row["current_preset"]);
                }
            }
        }

        public void UpdatePreset(int preset, string colour, int intensity, bool backgroundOnly, bool hex)
        {
            _colour = colour;
            _intensity = intensity;
            _backgroundOnly = backgroundOnly;
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("UPDATE room_items_moodlight SET preset_" + (preset == 2 ? "two" : preset == 3 ? "three" : "one") + " = @preset WHERE item_id = @id");
                dbClient.AddParameter("preset", colour + "," + intensity + "," + PlusEnvironment.BoolToEnum(backgroundOnly));
                dbClient.AddParameter("id", _itemId);
                dbClient.RunQuery();
            }
        }

        // The dimmer's state as its item shows it: on/off, preset, background only, colour, intensity.
        public string GenerateExtraData()
        {
            // Colour, intensity and background flag are those of the last UpdatePreset call in
            // this stub, whichever preset that was, not the stored values of CurrentPreset that
            // the hotel core reads back.
            return (Enabled ? 2 : 1) + "," + CurrentPreset + "," + (_backgroundOnly ? 2 : 1) + "," + _colour + "," + _intensity;
        }
    }
}

namespace Plus.HabboHotel.Items.Data.Toner
{
    public class TonerData
    {
        public int Enabled;
        public int Hue;
        public int Saturation;
        public int Lightness;
    }
}
