using Plus.Core;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay.Items;
using Plus.HabboHotel.Cache;

using Plus.Database.Interfaces;
using Plus.HabboHotel.Roleplay.Player;

namespace Plus.Sockets.Eventos
{
    public class CargaJuego
    {
        public static string DevolverCarga(GameClient Usuario)
        {
            if (Usuario == null) return null;
            string cargaJuego = "100";

            return cargaJuego;
        }
    }
}
