/*
 * Staff command that moves a named user in the same room onto the caller's tile. After validating
 * the target, it clears the target's current path and calls MoveTo with TeleportEnabled switched
 * on for that call only. The target's own TeleportEnabled setting is the same afterwards as
 * before.
 */
using Plus.HabboHotel.Roleplay;
using System.Drawing;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class TuAMiComando : IChatCommand
    {
        public string PermissionRequired => "comando_staff_tu_a_mi";

        public string Parameters => "%usuario%";

        public string Description => "Transportarse un usuario a tu ubicacion.";

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            if ((Params.Length != 2))
            {
                Session.SendWhisper(":tuami %usuario%", 0);
                return;
            }

            GameClients.GameClient Usuario = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Params[1]);
            // The room user is looked up in the room where the command was typed, so a target in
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
            if (UsuarioPosicion == TargetPosicion) { Session.SendWhisper("El usuario ya encuentras en tu lugar", 1); return; }

            // Clearing movement first stops any walk in progress from continuing after the move.
            Usuario.GetRoomUser().ClearMovement(true);
            if (Usuario.GetRoomUser().TeleportEnabled)
            {
                Usuario.GetRoomUser().MoveTo(UsuarioPosicion);
            }
            else
            {
                // The flag is on only for this single MoveTo and is switched back off, so a user
                // who had it off keeps it off.
                Usuario.GetRoomUser().TeleportEnabled = true;
                Usuario.GetRoomUser().MoveTo(UsuarioPosicion);
                Usuario.GetRoomUser().TeleportEnabled = false;
            }
            Juego.Chat(Session, "*Transporto a " + Usuario.GetHabbo().Username + " a su ubicacion*", 6);
        }
    }
}
