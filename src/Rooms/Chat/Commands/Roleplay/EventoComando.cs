/*
 * Sends the caller to an event room given by numeric id. The caller must be alive, not arrested
 * and not frozen, and the id must be listed in Juego.Eventos.
 */
using System;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class EventoComando : IChatCommand
    {
        public string PermissionRequired => "comando_general_evento";

        public string Parameters => "%evento%";

        public string Description => "Ir a un evento.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {

            // Vida below 1, the Muerto or Arrestado flags, or either frozen flag on the room user
            // blocks attendance.
            if (Session.GetRoleplay().Vida < 1 || Session.GetRoleplay().Muerto || Session.GetRoleplay().Arrestado || Session.GetHabbo().GetRoomUser().Frozen || Session.GetHabbo().GetRoomUser().Freezed)
                {
                Session.SendWhisper("No puedes asistir a los eventos.");
                return;
                }

            // Only a missing id is rejected; words after the id are ignored.
            if (Params.Length == 1)
            {
                Session.SendWhisper("Uso del comando - :evento %id%");
                return;
            }

            int Evento;

            if (!int.TryParse(Params[1], out Evento))
            {
                Session.SendWhisper("El evento no es valido.");
                return;
            }

            if (Room.Id == Evento)
            {
                Session.SendWhisper("Ya te encuentras en la sala del evento.");
                return;
            }

            // The id must be in Juego.Eventos before the room is loaded, and a null from LoadRoom
            // aborts the move.
            if (Juego.Eventos.Contains(Evento))
            {
                Rooms.Room Rooms = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(Evento);
                if (Rooms == null)
                {
                    Session.SendWhisper("No se encontro la sala.");
                    return;
                }

                Juego.EnviarUsuario(Session, Rooms.Id, "");
            }
            else
            {
                Session.SendWhisper("En esta sala no hay ningun evento");
            }

        }
    }
}
