/*
 * Staff command that sets the shared fire interval Juego.IncendioTiempo from an integer argument
 * and alerts staff. The alert text gives the unit as minutes.
 */
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class IncendioTiempoComando : IChatCommand
    {
        public string PermissionRequired => "comando_staff_incendio_tiempo";
        public string Parameters => "%tiempo%";
        public string Description => "Tiempo de cada incendio.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :incendiotiempo %tiempo%",0);
                return;
            }
            int Tiempo;
            // There is no range check, so 0 or negative values are stored as given. Non-numeric
            // input only whispers.
            if (int.TryParse(Params[1], out Tiempo))
            {
                HabboHotel.Roleplay.Juego.IncendioTiempo = Tiempo;
                PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " cambio el tiempo de los incendios a " + Tiempo + " minutos.",0,true);
                return;
            }
            Session.SendWhisper("Cantidad invalida.", 0);
        }
    }
}
