/*
 * Replies by phone to the player named in the caller's UltimaLlamada. Execute merges the message
 * words and finds that player. It requires a non-empty message, PoderCombatir, not being blocked,
 * and both phones on. It then speaks a call action for both players, delivers the text as a MOTD
 * notification and points the recipient's UltimaLlamada back at the caller so they can answer in
 * turn. Finally it copies the message as whispers to the users GetRoomUserByRank(7) returns in
 * each player's room.
 */
using Plus.HabboHotel.GameClients;
using Plus.Communication.Packets.Outgoing.Notifications;
using System;
using System.Collections.Generic;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class ResponderComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_movil_responder"; }
        }

        public string Parameters
        {
            get { return "%mensaje%"; }
        }

        public string Description
        {
            get { return "Responder un mensaje a un usuario."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Params.Length == 1)
            {
                Session.SendWhisper("Uso del comando - :responder %mensaje%", 1);
                return;
            }
            // Params from index 1 on are merged by MergeParams into the message text.
            string Mensaje = CommandManager.MergeParams(Params, 1);

            // UltimaLlamada is filled by the assignment further down, so whoever receives a reply
            // can answer back with this same command.
            var user = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Session.GetRoleplay().UltimaLlamada);

            if (user == null || user.GetHabbo() == null)
            {
                Session.SendWhisper("El usuario no fue encontrado.", 1);
                return;
            }
            if (user.GetHabbo().Username == Session.GetHabbo().Username)
            {
                Session.SendWhisper("No puedes mandarte mensaje a ti mismo.", 1);
                return;
            }
            if (string.IsNullOrEmpty(Mensaje))
            {
                Session.SendWhisper("Tu mensaje esta vacio.", 1);
                return;
            }

            if (!Session.GetRoleplay().PoderCombatir())
                return;

            if (user.GetRoleplay().Bloqueados.Contains(Session.GetHabbo().Id))
            {
                Session.SendWhisper("No puedes contactar a este usuario.", 1);
                return;
            }

            // Both phones must be on: the caller's state gives one message, the recipient's
            // another.
            if (!Session.GetRoleplay().Movil) { Session.SendWhisper("No puedes realizar esto hasta que actives tu señal movil.", 1); return; }
            if (!user.GetRoleplay().Movil) { Session.SendWhisper("AT&CP le informa que la persona que quizo contactar no esta en nuestra area de servicio o tiene su movil fuera de linea.", 1); return; }

            var FromUser = Session.GetRoleplay().GetRoomUser;
            RoomUser WhisperUser = null;

            // WhisperUser stays null when the recipient is in no room. Then no chat line is spoken
            // for them and the second staff copy is skipped, but the notification is still sent.
            if (user.GetHabbo().CurrentRoom != null)
                WhisperUser = user.GetRoleplay().GetRoomUser;

            HabboHotel.Roleplay.Juego.Chat(Session, $"realizando llamada con {user.GetHabbo().Username}*", 4);

            if (WhisperUser != null)
            {
                // A sleeping recipient still gets the call; only the caller is warned.
                if (user.GetHabbo().GetRoomUser().IsAsleep)
                    Session.SendWhisper("El usuario esta ausente pero le dejamos tu mensaje.", 1);
                HabboHotel.Roleplay.Juego.Chat(user, $"realizando llamada con {Session.GetHabbo().Username}*", 4);
            }

            string TextoLlamada = "";
            TextoLlamada += "¡Nueva llamada!\n\n";
            TextoLlamada += $"De: {Session.GetHabbo().Username} - {DateTime.Now} (Tiempo del Servidor)\n\n";
            TextoLlamada += "Mensaje: \n";
            TextoLlamada += $"{Mensaje}\n\n";
            // The notification packet is sent directly to the client, whether or not the recipient
            // is in a room.
            user.SendPacket(new MOTDNotificationComposer(TextoLlamada));

            user.GetRoleplay().UltimaLlamada = Session.GetHabbo().Username;

            // Staff copies in the caller's room skip both parties and anyone ignoring public
            // whispers; each appears as a whisper from the caller's avatar, with the recipient's
            // name.
            List<RoomUser> StaffRoom = Room.GetRoomUserManager().GetRoomUserByRank(7);
            if (StaffRoom.Count > 0)
            {
                foreach (RoomUser Staff in StaffRoom)
                {
                    if (Staff != null)
                    {
                        if ((WhisperUser != null && Staff.HabboId == WhisperUser.HabboId) || Staff.HabboId == FromUser.HabboId)
                            continue;

                        if (Staff.GetClient() != null && Staff.GetClient().GetHabbo() != null && !Staff.GetClient().GetHabbo().IgnorePublicWhispers)
                        {
                            Staff.GetClient().SendPacket(new WhisperComposer(FromUser.VirtualId, "[Llamo a " + user.GetHabbo().Username + "]: " + Mensaje, 0, FromUser.LastBubble));
                        }
                    }
                }
            }

            // The recipient's room is queried only when WhisperUser exists, so the empty list
            // keeps the loop from reading a null WhisperUser. When both players share a room,
            // staff there receive both copies.
            List<RoomUser> StaffWhisperRoom = WhisperUser != null ? user.GetHabbo().CurrentRoom.GetRoomUserManager().GetRoomUserByRank(7) : new List<RoomUser>();
            if (StaffWhisperRoom.Count > 0)
            {
                foreach (RoomUser Staff in StaffWhisperRoom)
                {
                    if (Staff != null)
                    {
                        if (Staff.HabboId == WhisperUser.HabboId || Staff.HabboId == FromUser.HabboId)
                            continue;

                        if (Staff.GetClient() != null && Staff.GetClient().GetHabbo() != null && !Staff.GetClient().GetHabbo().IgnorePublicWhispers)
                        {
                            Staff.GetClient().SendPacket(new WhisperComposer(WhisperUser.VirtualId, "[Llamada de " + Session.GetHabbo().Username + "]: " + Mensaje, 0, WhisperUser.LastBubble));
                        }
                    }
                }
            }
        }
    }
}
