/*
 * Returns the fixed screen keys "muerte" or "arresto" for a non-null client and null otherwise; no
 * player state is read.
 */
using Plus.Core;
using Plus.HabboHotel.GameClients;

using Plus.Database.Interfaces;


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
