/*
 * Whispers the caller's current room id back to them; it takes no arguments and runs no checks.
 */
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class SalaIdComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_general_salaid"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Mostrar la información de la sala."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            Session.SendWhisper("La sala actual es " + Session.GetHabbo().CurrentRoomId, 1);
        }
    }
}
