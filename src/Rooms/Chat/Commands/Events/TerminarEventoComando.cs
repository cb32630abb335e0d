/*
 * Ends the event in the caller's room by removing Room.Id from the shared Juego.Eventos list
 * filled by EventAlertCommand. It then whispers a confirmation and alerts staff. If the room is
 * not listed, only a whisper is sent and nothing changes.
 */
using System.Linq;
using Plus.Communication.Packets.Outgoing;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Communication.Packets.Outgoing.Navigator;
using Plus.Communication.Packets.Outgoing.Rooms.Avatar;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Rooms.Chat;
using Plus.HabboHotel.Roleplay;
using System.Collections.Generic;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Events
{
    class TerminarEventoComando : IChatCommand
    {
        public string PermissionRequired => "comando_terminar_evento";

        public string Parameters => "";

        public string Description => "Terminar evento.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // A null session or room ends the command without any reply.
            if (Session == null)
                return;
            else if (Room == null)
                return;
            else
            {
                // The room is always the one the command is typed in; Params is never read.
                if (Plus.HabboHotel.Roleplay.Juego.Eventos.Contains(Room.Id))
                {
                    Plus.HabboHotel.Roleplay.Juego.Eventos.Remove(Room.Id);
                    Session.SendWhisper("El evento fue finalizado.");
                    // The staff alert is sent only when an entry was actually removed.
                    PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, "Finalice el evento en la sala ID [" + Room.Id + "].", 0, true);
                }
                else
                {
                    Session.SendWhisper("En esta sala no hay ningun evento.");
                }
            }
        }
    }
}
