/*
 * Lists the username of every client in the client manager's GetClients collection and sends the
 * list to the caller as a MOTD notification. A cooldown stored under "conectados" in the caller's
 * MultiplesColisiones guards it.
 */
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Groups;
using System.Text;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class ConectadosComando : IChatCommand
    {

        public string PermissionRequired => "comando_general_conectados";

        public string Parameters => "";

        public string Description => "Mostrar los usuarios conectados.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("conectados"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("conectados", 0);
            }

            // A positive counter blocks the command, and a completed run sets it to 25.
            if (checked(Session.GetRoleplay().MultiplesColisiones["conectados"]) > 0)
            {
                Session.SendWhisper("Relajate! [" + checked(Session.GetRoleplay().MultiplesColisiones["conectados"]) + "/25]", 1);
                return;
            }

            StringBuilder Conectados = new StringBuilder();

            // The header count is read before the loop, so it reflects the collection size at that
            // moment.
            Conectados.Append("--- Conectados (" + PlusEnvironment.GetGame().GetClientManager().GetClients.Count + ") ---\n\n");

            // Any exception while iterating is swallowed; the names appended up to that point are
            // still sent and the cooldown is still armed.
            try
            {
             foreach(GameClient Cliente in PlusEnvironment.GetGame().GetClientManager().GetClients)

                {
                    Conectados.Append("- " + Cliente.GetHabbo().Username + "\n");
                }
            }
            catch
            {
            }
            

            Session.SendPacket(new MOTDNotificationComposer(Conectados.ToString()));

            Session.GetRoleplay().MultiplesColisiones["conectados"] = 25;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
