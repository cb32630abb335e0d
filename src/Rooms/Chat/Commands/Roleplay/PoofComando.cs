/*
 * Refreshes the player's avatar through Juego.Poof, rate-limited by a 10-step cooldown stored
 * under the key "poof" in the shared cooldown dictionary.
 */
using Plus.HabboHotel.Users;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms.Chat.Commands;
using Plus.Communication.Packets.Outgoing;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.Communication.Packets.Outgoing.Rooms.Avatar;
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.Communication.Packets.Outgoing.Navigator;

using Plus.Utilities;
using Plus.HabboHotel.Quests;
using Plus.HabboHotel.Rooms.AI;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Rooms.PathFinding;
using Plus.HabboHotel.Rooms.Chat;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class PoofComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_general_poof"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Actualizar avatar."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Session and its roleplay profile are used here before the null checks further down,
            // so those checks only guard the Poof call.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("poof")) { Session.GetRoleplay().MultiplesColisiones.Add("poof", 0); }
            if (Session.GetRoleplay().MultiplesColisiones["poof"] > 0) { Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["poof"] + "/10]"); return; }

            // Poof runs only when the player is in a room that has a user manager; if any link is
            // null, the call is skipped.
            if (Session != null && Session.GetHabbo() != null && Session.GetHabbo().CurrentRoom != null && Session.GetHabbo().CurrentRoom.GetRoomUserManager() != null)
            {
                Juego.Poof(Session, "");
            }
            // The cooldown is armed whether or not Poof ran.
            Session.GetRoleplay().MultiplesColisiones["poof"] = 10;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
