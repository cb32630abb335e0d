/*
 * Sends a message from a mafia member to the rest of the mafia through RadioMafia, keyed by the
 * mafia's id. It uses its own "chat_mafia" cooldown of 5, so it does not block or get blocked by
 * other commands.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms.Chat.Commands;
using Plus.HabboHotel.Rooms;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class ChatMafiaComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_mafia_chat"; }
        }

        public string Parameters
        {
            get { return "%mensaje%"; }
        }

        public string Description
        {
            get { return "Mandar mensaje a los miembros de la mafia."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Session.GetRoleplay().MiMafia == null)
            {
                Session.SendWhisper("No perteneces a ninguna mafia.", 1);
                return;
            }
            // A single element means only the command word was typed.
            if (Params.Length == 1)
            {
                Session.SendWhisper("No haz enviado ningun mensaje.", 1);
                return;
            }

            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("chat_mafia"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("chat_mafia", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["chat_mafia"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["chat_mafia"] + "/5]", 1);
                return;
            }

            // MergeParams with start index 1 rebuilds the message text from the words after the
            // command.
            string Texto = CommandManager.MergeParams(Params, 1);

            PlusEnvironment.GetGame().GetClientManager().RadioMafia(Session, Texto, Session.GetRoleplay().MiMafia.Id);
            // The cooldown is set only after the message goes out; every earlier failure leaves it
            // untouched.
            Session.GetRoleplay().MultiplesColisiones["chat_mafia"] = 5;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
