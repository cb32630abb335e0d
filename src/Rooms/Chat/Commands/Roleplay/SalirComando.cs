/*
 * Disconnects the player's session when they use the command. It has no parameters, no cooldown
 * and no state checks, so it takes effect whenever the player holds the "comando_general_salir"
 * permission.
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
    class SalirComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_general_salir"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Salir del juego."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Nothing is saved or announced here before the disconnect; any of that rests on
            // Disconnect itself.
            Session.Disconnect(false);
        }
    }
}
