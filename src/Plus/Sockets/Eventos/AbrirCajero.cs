/*
 * Tells a player's web client to open the ATM panel, sending their id, username and bank account
 * in one "mostrarATM:" message, only for players with SocketsCuadros set.
 */
using Plus.HabboHotel.GameClients;

namespace Plus.Sockets.Eventos
{
    class AbrirCajero
    {
        public static void MostrarATM(GameClient Usuario)
        {
            if (Usuario == null) return;

            if (Usuario.GetHabbo() == null || Usuario.GetRoleplay() == null) return;
            if (!Usuario.GetRoleplay().SocketsCuadros) return;
            WebSockets.EnviarEventoID("mostrarATM:"+Usuario.GetHabbo().Id + "," + Usuario.GetHabbo().Username + "," + Usuario.GetRoleplay().CuentaBancaria, Usuario.GetHabbo().Id);
        }
    }
}
