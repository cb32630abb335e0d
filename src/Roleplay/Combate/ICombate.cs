using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;

namespace Plus.HabboHotel.Roleplay.Combate
{
    /// <summary>
    /// Un modo de combate (golpe, arma, recargar, paralizar): contra un jugador o contra un bot.
    /// </summary>
    public interface ICombate
    {
        void Execute(GameClient Usuario, GameClient Objetivo, Room Sala);
        void ExecuteBot(GameClient Usuario, Room Sala, RoomUser Bot = null);
    }
}
