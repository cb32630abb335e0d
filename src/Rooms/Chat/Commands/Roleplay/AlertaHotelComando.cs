/*
 * Chat command that broadcasts a hotel-wide message through the client manager's HotelMensaje.
 * Which arguments it passes depends on whether the sender's roleplay state has StaffLaborando set.
 */
using Plus.Utilities;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class AlertaHotelComando : IChatCommand
    {
        public string PermissionRequired
        {
            get
            {
                return "comando_staff_alerta_hotel";
            }
        }

        public string Parameters
        {
            get { return "%mensaje%"; }
        }

        public string Description
        {
            get { return "Enviar mensaje al hotel"; }
        }

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            // Params[0] is the command word, so a length of 1 means no message text was given.
            if (Params.Length == 1)
            {
                Session.SendWhisper("Olvidaste el mensaje.", 0);
                return;
            }

            // Joins every token from index 1 onward into one message, keeping the spaces between
            // words.
            string message = CommandManager.MergeParams(Params, 1);

            // When StaffLaborando is false, the call passes 0 and false as extra arguments instead
            // of relying on HotelMensaje's defaults.
            if (Session.GetRoleplay().StaffLaborando)
                PlusEnvironment.GetGame().GetClientManager().HotelMensaje(Session, message);
            else
                PlusEnvironment.GetGame().GetClientManager().HotelMensaje(Session, message, 0, false);
        }
    }
}
