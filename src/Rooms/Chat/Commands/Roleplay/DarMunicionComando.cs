/*
 * Staff command that adds a number of bullets to the inventory count of the target's equipped
 * weapon. It then whispers the new total to the target, posts a chat line from the caller and
 * sends a staff alert.
 */
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class DarMunicionComando : IChatCommand
    {
        public string PermissionRequired => "comando_staff_dar_municion";
        public string Parameters => "%usuario% %cantidad%";
        public string Description => "Dar municion de un arma a un usuario";
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            int Cantidad;
            if (Params.Length != 3)
            {
                Session.SendWhisper("Error en la sintaxis del comando - :darmunicion <usuario> <cantidad>.", 0);
                return;
            }
            string Apodo = Params.Length >= 1 ? Params[1] : "";
            if (string.IsNullOrEmpty(Apodo))
            {
                Session.SendWhisper("No se encontro el usuario.", 0);
                return;
            }

            GameClient Usuario = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Apodo);
            // A missing user returns silently, unlike the empty-name case above.
            if (Usuario == null || Usuario.GetHabbo() == null) return;
            // A target with no equipped weapon gets nothing; only the caller is told.
            if (Usuario.GetRoleplay().ArmaEquipada == null)
            {
                Session.SendWhisper(Usuario.GetHabbo().Username + " no tiene un arma equipada.", 0);
                return;
            }

            // Any integer parses, including negatives, which lower the count. For example, 30
            // bullets plus -10 leaves 20.
            if (int.TryParse(Params[2], out Cantidad))
            {
                // checked makes Int32 overflow throw OverflowException instead of wrapping. For
                // example, int.MaxValue plus 1 throws and BalasInv keeps its old value.
                Usuario.GetRoleplay().ArmaEquipada.BalasInv = checked(Usuario.GetRoleplay().ArmaEquipada.BalasInv + Cantidad);
                Usuario.SendWhisper("Recibiste " + Cantidad + " balas para tu arma actual, ahora tienes " + Usuario.GetRoleplay().ArmaEquipada.BalasInv + " balas.", 0);
                HabboHotel.Roleplay.Juego.Chat(Session, "*le dio una caja con " + Cantidad + " balas de " + Usuario.GetRoleplay().ArmaEquipada.Arma + " a " + Usuario.GetHabbo().Username + "*", 6);
                PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " le dio " + Cantidad + " balas de " + Usuario.GetRoleplay().ArmaEquipada.Arma + " a " + Usuario.GetHabbo().Username, 0, true);
            }
            else Session.SendWhisper("La cantidad es invalida", 0);
        }
    }
}
