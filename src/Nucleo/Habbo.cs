using Plus.HabboHotel.Rooms;

namespace Plus.HabboHotel.Users
{
    public partial class Habbo
    {
        public string ColorNombre = "";
        public string Prefijo = "";
        public string ColorPrefijo = "";

        /// <summary>
        /// El jugador en su sala actual; null fuera de una sala.
        /// </summary>
        public RoomUser GetRoomUser()
        {
            return CurrentRoom == null ? null : CurrentRoom.GetRoomUserManager().GetRoomUserByHabbo(Id);
        }
    }
}
