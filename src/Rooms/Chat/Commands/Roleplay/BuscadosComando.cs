/*
 * Chat command that shows the caller the wanted list held in Juego.ListaBuscados, both as a MOTD
 * popup and through the Buscados socket event. A per-command cooldown is kept as a counter under
 * the key "buscados" in the player's MultiplesColisiones dictionary. The command refuses while
 * that counter is above zero, sets it to 15 after a successful listing and sets
 * CheckingMultiCooldown with it.
 */
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.HabboHotel.Roleplay;
using System.Text;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class BuscadosComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_general_buscados"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Ver lista de buscados."; }
        }

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            // Seeds the key with 0 on first use so the index read on the next line cannot throw.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("buscados")) { Session.GetRoleplay().MultiplesColisiones.Add("buscados", 0); }
            if (Session.GetRoleplay().MultiplesColisiones["buscados"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["buscados"] + "/15]");
                return;
            }

            // Checked before any output, so an empty list ends the command without starting the
            // cooldown.
            if (Juego.ListaBuscados.Count == 0)
            {
                Session.SendWhisper("La lista de buscados esta vacia.");
                return;
            }

            StringBuilder LaListaBuscados = new StringBuilder();
            LaListaBuscados.Append("-- Lista de Buscados --\n\n");

            // Holds the list's lock while enumerating; other code locking the same object waits
            // until the loop ends.
            lock (Juego.ListaBuscados)
            {
                foreach (GameClients.GameClient Client in Juego.ListaBuscados)
                {
                    // Each line gives username, reason (an empty MotivoBuscado shows as "Sin
                    // motivo"), NivelBuscado presented as minutes, and UltimaSala.
                    LaListaBuscados.Append("- " + Client.GetHabbo().Username + " por " + (Client.GetRoleplay().MotivoBuscado != "" ? Client.GetRoleplay().MotivoBuscado : "Sin motivo") + ", durante " + Client.GetRoleplay().NivelBuscado + " minuto(s) y fue visto en: " + Client.GetRoleplay().UltimaSala + "\n");
                }
            }

            Session.SendPacket(new MOTDNotificationComposer(LaListaBuscados.ToString()));
            Plus.Sockets.Eventos.Buscados.DevolverListaBuscados(Session);
            Juego.Chat(Session, "*comenzo a ver la lista de buscados*", BubbleColoresCmd.Only_Yo);

            // Only reached after the list was sent, so refused or empty-list calls leave the
            // counter unchanged.
            Session.GetRoleplay().MultiplesColisiones["buscados"] = 15;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
