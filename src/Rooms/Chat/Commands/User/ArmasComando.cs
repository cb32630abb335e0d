/*
 * Chat command that shows the player's weapons in a notification window, with reuse throttled by a
 * per-command counter. The "objetos" entry of MultiplesColisiones blocks reuse while it is above
 * 0. MisArmas decides whether there is anything to show, and the names printed come from the
 * ObArmas entries.
 */
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using System.Linq;
using System.Text;

namespace Plus.HabboHotel.Rooms.Chat.Commands.User
{
    using Roleplay = Plus.HabboHotel.Roleplay;
    class ArmasComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_combate_armas"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Lista de mis armas."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // The key is created at 0 so the indexer reads below never miss, and a player using
            // the command for the first time can run it at once.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("objetos"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("objetos", 0);
            }

            if (Session.GetRoleplay().MultiplesColisiones["objetos"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["objetos"] + "/10]");
                return;
            }

            if (Session.GetRoleplay().MisArmas.Count == 0)
            {
                Session.SendWhisper("No tienes armas.");
                return;
            }

            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append("-- Tus armas --\n\n");

            foreach (Roleplay.RolArmas arm in Session.GetRoleplay().ObArmas)
            {
                stringBuilder.Append("- " + arm.Arma + "\n");
            }

            Session.SendPacket(new MOTDNotificationComposer(stringBuilder.ToString()));

            // Arms the cooldown at 10, which matches the "/10" in the whisper above, and sets
            // CheckingMultiCooldown with it; the command stays blocked until the counter is back
            // at 0 or below.
            Session.GetRoleplay().MultiplesColisiones["objetos"] = 10;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
