using Plus.Core;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay.Items;
using Plus.HabboHotel.Cache;

using Plus.Database.Interfaces;

using Plus.HabboHotel.Roleplay.Player;
using Plus.HabboHotel.Roleplay.Enfermedades;

namespace Plus.Sockets.Eventos
{
    public class Pantallas
    {
        public static string DevolverPMuerte(GameClient Usuario)
        {
            if (Usuario == null) return null;


            return "muerte";
        }

        public static string DevolverPArresto(GameClient Usuario)
        {
            if (Usuario == null) return null;


            return "arresto";
        }
    }
}
