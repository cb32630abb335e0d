using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.HabboHotel.Users;

namespace Plus.HabboHotel.Rooms
{
    /// <summary>
    /// La parte de rol del usuario en sala: la mascota que lo acompaña, las velocidades de los
    /// vehículos y el nombre con color y prefijo que se ve mientras habla.
    /// </summary>
    public partial class RoomUser
    {
        public RoomUser Mascota;
        public bool MegaFastWalking;
        public bool SuperMegaFastWalking;

        private string NombreColor(Habbo Habbo)
        {
            return Habbo.ColorNombre == "" ? Habbo.Username : "<font color=\"" + Habbo.ColorNombre + "\">" + Habbo.Username + "</font>";
        }

        public void SendNameColourPacket()
        {
            Habbo Habbo = GetClient().GetHabbo();
            if (Habbo.ColorNombre != "")
            {
                _room.SendPacket(new UserNameChangeComposer(VirtualId, NombreColor(Habbo)));
            }
        }

        public void SendMeCommandPacket()
        {
            Habbo Habbo = GetClient().GetHabbo();
            if (Habbo.Prefijo != "")
            {
                _room.SendPacket(new UserNameChangeComposer(VirtualId, "<font color=\"" + Habbo.ColorPrefijo + "\">[" + Habbo.Prefijo + "]</font> " + NombreColor(Habbo)));
            }
        }

        public void SendNamePacket()
        {
            Habbo Habbo = GetClient().GetHabbo();
            if (Habbo.ColorNombre != "" || Habbo.Prefijo != "")
            {
                _room.SendPacket(new UserNameChangeComposer(VirtualId, Habbo.Username));
            }
        }
    }
}
