/*
 * Staff command that sets the shared nuclear-bomb flag on the game state, registers a timer named
 * "bomba", and then sends a staff alert.
 */
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class ActivarBombaComando : IChatCommand
    {
        public string PermissionRequired => "comando_staff_activar_bomba";
        public string Parameters => "";
        public string Description => "Activar la bomba nuclear.";
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // The caller's session is the only object handed to the timer as its argument array.
            object[] Obj = new object[] { Session };
            HabboHotel.Roleplay.Juego.EstadoBomba = true;
            HabboHotel.Roleplay.Juego.AdmTiempos.CrearTiempo("bomba", 1000, false, Obj);
            PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, "Active la bomba nuclear.", 0, true);
        }
    }
}
