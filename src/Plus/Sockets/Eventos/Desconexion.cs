/*
 * Shows the room that a player's web connection dropped. If the player is in a room and has a room
 * user there, it applies effect 95 to the avatar, broadcasts a sleep state for them and makes them
 * say "*se desconecto*" in chat.
 */
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Tiempo;

using Plus.Communication.Packets.Outgoing.Rooms.Avatar;

using log4net;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;

namespace Plus.Sockets.Eventos
{
    public class Desconexion
    {   
        private static readonly ILog log = LogManager.GetLogger("Plus.Sockets.Eventos");

        internal static void Desconectado(GameClient Usuario)
        {
            if (Usuario == null) return;
            Room MyRoom = Usuario.GetHabbo().CurrentRoom;
            if (MyRoom == null) return;
            // Nothing happens when the player has no room or no room user in it.
            RoomUser roomUserConectado = MyRoom.GetRoomUserManager().GetRoomUserByHabbo(Usuario.GetHabbo().Id);
            if (roomUserConectado != null)
            {
                roomUserConectado.ApplyEffect(95);
                Usuario.GetHabbo().CurrentRoom.SendPacket(new SleepComposer(Rol.UsuarioSala(Usuario), true));
                Usuario.GetHabbo().CurrentRoom.GetRoomUserManager().GetRoomUserByHabbo(Usuario.GetHabbo().Username).OnChat(0, "*se desconecto*", true);
            }
        }
    }
}
