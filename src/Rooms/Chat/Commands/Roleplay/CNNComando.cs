/*
 * Staff command that broadcasts free text through the client manager's CNN channel.
 */
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class CNNComando : IChatCommand
    {
        public string PermissionRequired => "comando_staff_cnn";
        public string Parameters => "%mensaje%";
        public string Description => "Enviar mensaje al hotel por parte de CNN.";
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Params.Length == 1) { Session.SendWhisper("Olvidaste el mensaje.", 0); return; }
            // Every word from index 1 onward is joined back together, so the message may contain
            // spaces.
            string Mensaje = CommandManager.MergeParams(Params, 1);
            // The boolean passed to CNN is false while the staff member is on duty
            // (StaffLaborando) and true otherwise.
            if (Session.GetRoleplay().StaffLaborando)
                PlusEnvironment.GetGame().GetClientManager().CNN(Session, false, Mensaje);
            else
                PlusEnvironment.GetGame().GetClientManager().CNN(Session, true, Mensaje);
        }
    }
}
