/*
 * Sends a call for police help from the player's current room. On-duty police or SWAT members are
 * refused, as are players who are frozen, arrested, dead or at zero health. A successful call
 * posts a chat line, broadcasts the username and room ID through the police radio on the client
 * manager, and arms a 10-step cooldown under the key "policia".
 */
using Plus.HabboHotel.Users;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms.Chat.Commands;
using Plus.HabboHotel.Groups;
using Plus.HabboHotel.Items.Data.Toner;
using Plus.HabboHotel.Items;
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.Core;

using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Mafias;
using Plus.HabboHotel.Roleplay.Empleos;
using Plus.HabboHotel.Roleplay.Tiempo;


namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class PoliciaComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_general_policia"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Solicitar ayuda de la policia."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Holding a police or SWAT job only blocks the call while Trabajando is set; off duty,
            // such players can still call for help.
            if (Juego.EmpleoPermiso(Session, "policia") || Juego.EmpleoPermiso(Session, "swat"))
            {
                if (Session.GetRoleplay().Trabajando)
                {
                    Session.SendWhisper("No puedes solicitar la ayuda de la policia.");
                    return;
                }
            }

            // Vida below 1 is refused along with the Muerto flag, so a player at zero health
            // cannot call even if the dead flag is not yet set.
            if (Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Arrestado || Session.GetRoleplay().Muerto || Session.GetRoleplay().Vida < 1)
            {
                Session.SendWhisper("No puedes hacer esto ahora.");
                return;
            }

            // The cooldown is checked only after the state checks, and a refused call never arms
            // it.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("policia")) { Session.GetRoleplay().MultiplesColisiones.Add("policia", 0); }
            if (Session.GetRoleplay().MultiplesColisiones["policia"] > 0) { Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["policia"] + "/10]"); return; }

            Juego.Chat(Session, "*solicito la ayuda de la policia*", 6);
            // The message carries CurrentRoomId, so responders get the numeric room ID rather than
            // its name.
            PlusEnvironment.GetGame().GetClientManager().RadioPolicia(Session, true, Session.GetHabbo().Username + " solicita la ayuda de la policia en la sala ID: " + Session.GetHabbo().CurrentRoomId);
            Session.GetRoleplay().MultiplesColisiones["policia"] = 10;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
