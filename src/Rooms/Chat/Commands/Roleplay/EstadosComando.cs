/*
 * Staff command that toggles a shared event flag. Only the fire event is handled, under three
 * aliases; it flips Juego.Incendios and alerts staff.
 */
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class EstadosComando : IChatCommand
    {
        public string PermissionRequired => "comando_staff_estado";
        public string Parameters => "%evento%";
        public string Description => "Cambiar estado de algun evento.";
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :estado %evento%", 0);
                return;
            }
            string Evento = Params.Length >= 1 ? Params[1] : "";
            // Matching is case-insensitive, so "Incendios" and "BOMBEROS" select the same case.
            switch (Evento.ToLower())
            {
                case "incendio":
                case "incendios":
                case "bomberos":
                    // The alert names the state being switched to. For example, when the flag is
                    // true, the alert says "desactivo" and the flag becomes false.
                    if (HabboHotel.Roleplay.Juego.Incendios == true)
                    {
                        PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " desactivo los incendios.", 0, true);
                        HabboHotel.Roleplay.Juego.Incendios = false;
                    }
                    else
                    {
                        PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " activo los incendios.", 0, true);
                        HabboHotel.Roleplay.Juego.Incendios = true;
                    }
                    break;
                // Any other event only whispers the usage and changes no state.
                default:
                    Session.SendWhisper("Uso del comando - :estado %incendios%", 0);
                    break;
            }
        }
    }
}
