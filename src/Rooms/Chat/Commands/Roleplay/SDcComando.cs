/*
 * Staff command that force-disconnects an online user by username. Targets holding mod_tool are
 * refused unless the caller holds mod_disconnect_any, and the target's roleplay Desconexion flag
 * is set before disconnecting.
 */
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class SDcComando : IChatCommand
    {
        public string PermissionRequired => "command_disconnect";

        public string Parameters => "%username%";

        public string Description => "Forzar desconexion de un usuario.";

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            // Only a missing username is caught; any words after the username are ignored.
            if (Params.Length == 1)
            {
                Session.SendWhisper("Please enter the username of the user you wish to disconnect.", 0);
            }
            else
            {
                GameClients.GameClient TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Params[1]);
                if (TargetClient == null)
                {
                    Session.SendWhisper("An error occoured whilst finding that user, maybe they're not online.", 0);
                }
                else
                {
                    if (TargetClient.GetHabbo().GetPermissions().HasRight("mod_tool") && !Session.GetHabbo().GetPermissions().HasRight("mod_disconnect_any"))
                    {
                        Session.SendWhisper("You are not allowed to disconnect that user.", 0);
                    }
                    else
                    {
                        // The flag is set first so that it is already true when Disconnect runs.
                        TargetClient.GetRoleplay().Desconexion = true;
                        TargetClient.Disconnect(true);
                        Session.SendWhisper("Se desconecto a " + Params[1], 0);
                    }
                }
            }
        }
    }
}
