/*
 * Chat command that delivers a "phone call" message from the caller to another online user as a
 * MOTD popup. It validates arguments, the target, blocking and both users' Movil flags. It then
 * posts roleplay chat lines and records the caller as the recipient's UltimaLlamada. Finally it
 * whispers the text to rank-7 users in the caller's room and, when the recipient is in a room, in
 * that room too.
 */
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.HabboHotel.Roleplay;
using System;
using System.Collections.Generic;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class MovilComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_movil"; }
        }

        public string Parameters
        {
            get { return "%usuario% %mensaje%"; }
        }

        public string Description
        {
            get { return "Mandar un mensaje a un usuario."; }
        }

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            // Needs the command word, a username and at least one word of text.
            if (Params.Length < 3)
            {
                Session.SendWhisper("Uso del comando - :movil %usuario% %mensaje%");
                return;
            }

            string Username = Params.Length >= 1 ? Params[1] : "";
            // Everything after the username becomes the message, so the spaces inside it are kept.
            string texto = CommandManager.MergeParams(Params, 2);

            GameClients.GameClient Client = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Username);
            if (Client == null || Client.GetHabbo() == null)
            {
                Session.SendWhisper("El usuario no fue encontrado.");
                return;
            }

            // Compared by username, so a session cannot call itself.
            if (Client.GetHabbo().Username == Session.GetHabbo().Username)
            {
                Session.SendWhisper("No puedes mandarte mensaje a ti mismo.");
                return;
            }

            if (string.IsNullOrEmpty(texto))
            {
                Session.SendWhisper("Tu mensaje esta vacio.");
                return;
            }

            // When PoderCombatir returns false the command stops here without any whisper from
            // this method.
            if (!Session.GetRoleplay().PoderCombatir()) return;

            // The caller's id in the recipient's Bloqueados list stops the call before any Movil
            // check.
            if (Client.GetRoleplay().Bloqueados.Contains(Session.GetHabbo().Id))
            {
                Session.SendWhisper("No puedes contactar a este usuario.");
                return;
            }

            if (!Session.GetRoleplay().Movil)
            {
                Session.SendWhisper("No puedes realizar esto hasta que actives tu señal movil.");
                return;
            }
            if (!Client.GetRoleplay().Movil)
            {
                Session.SendWhisper("AT&CP le informa que la persona que quizo contactar no esta en nuestra area de servicio o tiene su movil fuera de linea.");
                return;
            }
            RoomUser RoomUser = Session.GetRoleplay().GetRoomUser;
            RoomUser TargetRoomUser = null;

            // TargetRoomUser stays null when the recipient is not in a room; that null decides
            // which room-side effects happen below.
            if (Client.GetHabbo().CurrentRoom != null) TargetRoomUser = Client.GetRoleplay().GetRoomUser;

            Juego.Chat(Session, "*realizando llamada con " + Client.GetHabbo().Username + "*", BubbleColoresCmd.Only_After);

            if (TargetRoomUser != null)
            {
                // An away recipient still gets the message; only the caller is told about the
                // absence.
                if (Client.GetHabbo().GetRoomUser().IsAsleep) Session.SendWhisper("El usuario esta ausente pero le dejamos tu mensaje.");

                Juego.Chat(Client, "*realizando llamada con " + Session.GetHabbo().Username + "*", BubbleColoresCmd.Only_After);
            }

            string Mensaje = "";
            Mensaje += "¡Nueva llamada!\n\n";
            // DateTime.Now is the server's local time, labelled as such in the text.
            Mensaje += "De: " + Session.GetHabbo().Username + " - " + DateTime.Now + " (Tiempo del Servidor)\n\n";
            Mensaje += "Mensaje: \n";
            Mensaje += texto + "\n\n";

            Client.SendPacket(new MOTDNotificationComposer(Mensaje));
            // Overwrites any earlier caller stored on the recipient.
            Client.GetRoleplay().UltimaLlamada = Session.GetHabbo().Username;

            List<RoomUser> Staffs = Room.GetRoomUserManager().GetRoomUserByRank(7);
            if (Staffs.Count > 0)
            {
                foreach (RoomUser staff in Staffs)
                {
                    // Skips the caller and, when the two share this room, the recipient.
                    if (staff == null || (TargetRoomUser != null && staff.HabboId == TargetRoomUser.HabboId) || staff.HabboId == RoomUser.HabboId) continue;

                    //Mostrar chat publico al staff.
                    if (staff.GetClient() != null && staff.GetClient().GetHabbo() != null && !staff.GetClient().GetHabbo().IgnorePublicWhispers) //Do they ignore pubilc whispers? :o
                    {
                        // Uses the caller's VirtualId and LastBubble so the whisper appears from
                        // the caller's avatar in its usual bubble.
                        staff.GetClient().SendPacket(new WhisperComposer(RoomUser.VirtualId, "[Llamo a " + Username + "]: " + texto, 0, RoomUser.LastBubble));
                    }
                }
            }

            // Without a recipient room user there is no second room to notify.
            if (TargetRoomUser == null) return;

            // If both users are in the same room, staff there receive two whispers, one attributed
            // to each avatar.
            List<RoomUser> TargetStaffs = Client.GetHabbo().CurrentRoom.GetRoomUserManager().GetRoomUserByRank(7);
            if (TargetStaffs.Count > 0)
            {
                foreach (RoomUser staff in TargetStaffs)
                {
                    if (staff == null || staff.HabboId == TargetRoomUser.HabboId || staff.HabboId == RoomUser.HabboId) continue;

                    //Mostrar chat publico al staff.
                    if (staff.GetClient() != null && staff.GetClient().GetHabbo() != null && !staff.GetClient().GetHabbo().IgnorePublicWhispers) //Do they ignore pubilc whispers? :o
                    {
                        // Attributed to the recipient's avatar and labelled with the caller's
                        // name.
                        staff.GetClient().SendPacket(new WhisperComposer(TargetRoomUser.VirtualId, "[Llamada de " + Session.GetHabbo().Username + "]: " + texto, 0, TargetRoomUser.LastBubble));
                    }
                }
            }
        }
    }
}
