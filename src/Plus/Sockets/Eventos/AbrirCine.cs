/*
 * Opens the cinema panel on a player's web client: it reads the player's current film id, looks up
 * that film's link and sends link, a fixed flag of 1 and the id as one "mostrarCine:" message,
 * only when SocketsCuadros is set.
 */
using System;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay.Cine;



namespace Plus.Sockets.Eventos
{
    class AbrirCine
    {   
        public static void Mostrar(GameClient Usuario)
        {
            if (Usuario == null) return;
            if (Usuario.GetHabbo() == null || Usuario.GetRoleplay() == null) { return; }
            if (!Usuario.GetRoleplay().SocketsCuadros) { return; }

            // Convert.ToInt32 throws if the stored value is not numeric, and turns a null value
            // into 0.
            int peliculaid = Convert.ToInt32(Cine.CinePeliculaDatos(Usuario, "peliculaid"));
            string link = Cine.CinePeliculaLink(peliculaid);
            WebSockets.EnviarEventoID("mostrarCine:"+link+","+1+ "," + peliculaid, Usuario.GetHabbo().Id);
        }
    }
}
