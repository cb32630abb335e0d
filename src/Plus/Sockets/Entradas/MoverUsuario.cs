/*
 * Moves the user one tile from their current position in a named direction: "Norte" lowers Y,
 * "Este" raises X, "Sur" raises Y, and any other text lowers X. A "moverusuario_colision" cooldown
 * entry of 1 blocks further moves until it drops back to zero.
 */
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;

namespace Plus.Sockets.Entradas
{
    class MoverUsuario
    {
        internal static void Mover(GameClient Usuario, string Coordenada)
        {
            // The room and room user are fetched before Coordenada is checked for null, so that
            // check does not guard these lookups.
            Room room = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(Usuario.GetHabbo().CurrentRoomId);
            RoomUser roomUser = room.GetRoomUserManager().GetRoomUserByHabbo(Usuario.GetHabbo().Id);

            int hSitioX = roomUser.X;
            int hSitioY = roomUser.Y;

            if (Coordenada == null)
                return;
            if (!Usuario.GetRoleplay().MultiplesColisiones.ContainsKey("moverusuario_colision"))
                Usuario.GetRoleplay().MultiplesColisiones.Add("moverusuario_colision", 0);

            if (Usuario.GetRoleplay().MultiplesColisiones["moverusuario_colision"] > 0)
                return;

            // For example, a user at (5,5) sent "Norte" walks to (5,4).
            if (Coordenada == "Norte")
                roomUser.MoveTo(hSitioX, hSitioY - 1);
            else if (Coordenada == "Este")
                roomUser.MoveTo(hSitioX + 1, hSitioY);
            else if (Coordenada == "Sur")
                roomUser.MoveTo(hSitioX, hSitioY + 1);
            else
                roomUser.MoveTo(hSitioX - 1, hSitioY);

            // The cooldown is set after every accepted move, whatever the direction.
            Usuario.GetRoleplay().MultiplesColisiones["moverusuario_colision"] = 1;
            Usuario.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
