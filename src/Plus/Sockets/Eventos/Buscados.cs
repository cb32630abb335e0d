/*
 * Sends the wanted list to the requesting user's panel. A permission flag is set to 0 for users
 * with the "comandos_empresas" right or users working in the police job, and to 1 for everyone
 * else. The method opens the panel with one event, then sends one "buscados:" event per entry in
 * Juego.ListaBuscados while holding a lock on that list.
 */
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;
using Plus.Database.Interfaces;
using Plus.HabboHotel.Achievements;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay.Mafias;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Empleos;

namespace Plus.Sockets.Eventos
{
    public class Buscados
    {
        public static void DevolverListaBuscados(GameClient Session)
        {
            if (Session == null)
                return;
            if (Session.GetHabbo() == null || Session.GetRoleplay() == null)
                return;
            if (!Session.GetRoleplay().SocketsCuadros)
                return;

            int permiso;
            // Because && binds tighter than ||, the inner test reads "has the right, or (holds the
            // police permission and is working)"; the outer test only short-cuts users who have
            // neither the right nor a company.
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || Session.GetRoleplay().Empresa != null)
            {
                if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || Juego.EmpleoPermiso(Session, "policia") && Session.GetRoleplay().Trabajando)
                {
                    permiso = 0;
                }
                else
                {
                    permiso = 1;
                }
            }
            else
            {
                permiso = 1;
            }


            
            // 0 = TIENE PERMISO
            // 1 = NO TIENE PERMISO

            WebSockets.EnviarEventoID("abrir_buscados:abrir", Session.GetHabbo().Id);
            // Iterating under the lock prevents a change to the list during the loop from any code
            // that locks the same object.
            lock (Juego.ListaBuscados)
            {
                foreach (GameClient Cliente in Juego.ListaBuscados)
                {
                    // The fields are look, username, NivelBuscado, UltimaSala and permiso; a comma
                    // inside any value would shift the fields the receiver reads.
                    WebSockets.EnviarEventoID("buscados:" +
                        Cliente.GetHabbo().Look + "," +
                        Cliente.GetHabbo().Username + "," +
                        Cliente.GetRoleplay().NivelBuscado + "," +
                        Cliente.GetRoleplay().UltimaSala + "," +
                        permiso,
                        Session.GetHabbo().Id);
                }
            }
        }
    }
}
