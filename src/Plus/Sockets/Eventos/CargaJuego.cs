/*
 * Reports game loading progress as the fixed string "100" for any non-null client, and null
 * otherwise.
 */
using Plus.Core;
using Plus.HabboHotel.GameClients;

using Plus.Database.Interfaces;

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
