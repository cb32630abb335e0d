/*
 * Chat command that uses one Protecciones item from the player's backpack to set their Proteccion
 * value, with the amount chosen by job permission or VIP rank. It first turns away players who are
 * Arrestado without Motin, or who are Frozen, Esposado or Muerto. It then checks the "proteccion"
 * counter in MultiplesColisiones, which is set to 300 at the end.
 */
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Rooms;
using Plus.Sockets;
using Plus.Sockets.Eventos;

namespace Plus.HabboHotel.Rooms.Chat.Commands.User
{
    class ProteccionComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_combate_proteccion"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Poner proteccion"; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Motin lets an arrested player through; only arrested players without it are stopped.
            if (Session.GetRoleplay().Arrestado && !Session.GetRoleplay().Motin)
            {
                Session.SendWhisper("Estas arrestado.");
                return;
            }

            if (Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Esposado || Session.GetRoleplay().Muerto)
            {
                Session.SendWhisper("No puedes hacer esto ahora.");
                return;
            }

            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("proteccion"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("proteccion", 0);
            }

            if (Session.GetRoleplay().MultiplesColisiones["proteccion"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["proteccion"] + "/300]");
                return;
            }

            // The branches are tried in order, so a player with both "policia" and "swat" gets
            // 220, and VIP rank counts only for players with neither permission. For example,
            // VIPRank 2 together with "swat" gives 230, not 260.
            if (Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Protecciones) > 0)
            {
                if (Juego.EmpleoPermiso(Session, "policia"))
                {
                    Juego.Chat(Session, "*se pone proteccion especial [220 Proteccion]*", 3);
                    // Proteccion is assigned, not added to, so whatever protection was left before
                    // is replaced by the new amount.
                    Session.GetRoleplay().Proteccion = 220;
                }

                else if (Juego.EmpleoPermiso(Session, "swat"))
                {
                    Juego.Chat(Session, "*se pone proteccion especial [230 Proteccion]*", 3);
                    Session.GetRoleplay().Proteccion = 230;
                }

                else if (Session.GetHabbo().VIPRank >= 2)
                {
                    Juego.Chat(Session, "*se pone proteccion VIP [260 Proteccion]*", 3);
                    Session.GetRoleplay().Proteccion = 260;
                }

                else
                {
                    Juego.Chat(Session, "*se pone proteccion [200 Proteccion]*", 3);
                    Session.GetRoleplay().Proteccion = 200;
                }

                //now we remove
                Session.GetRoleplay().EliminarObjeto(Rol.ObjetoMochila.Protecciones, 1);
                // The stats are pushed to the player's web socket only when SocketsBarras is true,
                // and only after the item has been removed.
                if (Session.GetRoleplay().SocketsBarras == true) WebSockets.EnviarEventoID("estadisticas:" + EstadisticasUsuario.DevolverEstadisticasUsuario(Session), Session.GetHabbo().Id);
            }
            else
            {
                Session.SendWhisper("No tienes protecciones.");
            }

            // Reached from both branches, so a player with no protections still gets the 300
            // cooldown after the whisper.
            Session.GetRoleplay().MultiplesColisiones["proteccion"] = 300;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
