using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;

namespace Plus.HabboHotel.Roleplay.Asaltos
{
    /// <summary>
    /// El desenlace del robo a una sala, según el tipo de sala.
    /// </summary>
    public interface IAsaltos
    {
        void Execute(GameClient Usuario, Room Sala);
    }
}
