/*
 * Staff command that moves the caller onto the tile of a named user in the same room. After
 * validating the target, it clears the caller's current path and calls MoveTo with TeleportEnabled
 * switched on for that call only. The caller's own TeleportEnabled setting is the same afterwards
 * as before.
 */
using Plus.HabboHotel.Roleplay;
using System.Drawing;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class YoAtiComando : IChatCommand
    {
        public string PermissionRequired => "comando_staff_yo_a_ti";

        public string Parameters => "%usuario%";

        public string Description => "Transportarse a la ubicación de un usuario.";

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            if ((Params.Length != 2))
            {
                Session.SendWhisper(":yoati %usuario%", 0);
                return;
            }

            GameClients.GameClient Usuario = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Params[1]);
            // The target is looked up in the room where the command was typed, so a user in
            // another room yields null and the "not found" whisper.
            RoomUser RoomUsuario = Usuario != null && Usuario.GetHabbo() != null ? Room.GetRoomUserManager().GetRoomUserByHabbo(Usuario.GetHabbo().Username) : null;

            if (Usuario == null || RoomUsuario == null)
            {
                Session.SendWhisper("No se encontro el usuario", 0);
                return;
            }

            if ((Usuario.GetHabbo().Username == Session.GetHabbo().Username)) { Session.SendWhisper("No puedes transportarte a ti mismo", 0); return; }

            if ((Usuario.GetHabbo().CurrentRoomId != Session.GetHabbo().CurrentRoomId)) { Session.SendWhisper("No te encuentras en la misma sala del usuario", 0); return; }

            Point UsuarioPosicion = new Point(Session.GetRoomUser().X, Session.GetRoomUser().Y);
            Point TargetPosicion = new Point(RoomUsuario.X, RoomUsuario.Y);

            // Point equality compares only X and Y, so height plays no part.
            if (UsuarioPosicion == TargetPosicion) { Session.SendWhisper("Ya te encuentras en el lugar del usuario", 1); return; }

            // Clearing movement first stops any walk the caller has in progress from continuing
            // after the move.
            Session.GetRoomUser().ClearMovement(true);
            if (Session.GetRoomUser().TeleportEnabled)
            {
                Session.GetRoomUser().MoveTo(TargetPosicion);
            }
            else
            {
                // The flag is on only for this single MoveTo and is switched back off, so a caller
                // who had it off keeps it off.
                Session.GetRoomUser().TeleportEnabled = true;
                Session.GetRoomUser().MoveTo(TargetPosicion);
                Session.GetRoomUser().TeleportEnabled = false;
            }
            Juego.Chat(Session, "*Se transporto a la ubicación de " + Usuario.GetHabbo().Username + "*", 6);
        }
    }
}
