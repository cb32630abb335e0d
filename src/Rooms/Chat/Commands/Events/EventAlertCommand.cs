/*
 * Broadcasts an event alert to every connected client and registers the caller's room in the
 * shared Juego.Eventos list, from which TerminarEventoComando later removes it. The alert is sent
 * whether or not the room is already listed. Only a first listing also produces a confirmation and
 * a staff alert.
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
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Rooms.Chat;
using Plus.HabboHotel.Roleplay;
using System;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Events
{
    class EventAlertCommand : IChatCommand
    {
        public string PermissionRequired => "comando_iniciar_evento";

        public string Parameters => "";

        public string Description => "Enviar alerta de un evento."; 

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Session == null)
                return;
            else if (Room == null)
                return;
            else
            {
                // Params[0] is the command word itself, so a length of 1 means no event text was
                // given.
                if (Params.Length == 1)
                {
                    Session.SendWhisper("Uso del comando :eventalert %texto%");
                    return;
                }

                // Joins every argument from index 1 onward into the alert's information text.
                var Message = CommandManager.MergeParams(Params, 1);

                // The body embeds the caller's username, the text and a ':evento' hint built from
                // Room.Id. The notification's goto link is built from the caller's CurrentRoomId
                // instead.
                PlusEnvironment.GetGame().GetClientManager().SendPacket(new RoomNotificationComposer("¡Nuevo Evento!", "<b>" + Session.GetHabbo().Username + "</b> abrio un nuevo evento. Grandes premios para los ganadores.<br><br><i>Informacion:  <i>" + Message + "<br><br><b>- " + Session.GetHabbo().Username + "</b><br><br><i>Este evento es observado por los moderadores!</i><br><br><b>Para asistir al evento usa ':evento " + Room.Id + "'</b>", "evento", "Cerrar", "event:navigator/goto/" + Session.GetHabbo().CurrentRoomId), "", true); 

                // This check means the command adds at most one entry per room id.
                if (Plus.HabboHotel.Roleplay.Juego.Eventos.Contains(Room.Id))
                {
                    Session.SendWhisper("El evento ya esta en la lista, pero la alerta fue enviada.");
                }
                else
                {
                    Plus.HabboHotel.Roleplay.Juego.Eventos.Add(Room.Id);
                    Session.SendWhisper("El evento fue agregado a la lista.");
                    // Staff are alerted only when the room is newly added, not on repeated alerts.
                    PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, "Agregue la sala ID [" + Room.Id + "] a la lista de eventos.", 0, true);
                }
            }
        }
    }
}
