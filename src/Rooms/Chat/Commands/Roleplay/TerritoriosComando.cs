/*
 * Shows every territory with its room and owning mafia in a MOTD notification, then emits an emote
 * and sets a cooldown of 10 under the "territorios" key.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms.Chat.Commands;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Mafias;
using System.Text;
using Plus.Communication.Packets.Outgoing.Notifications;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class TerritoriosComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_mafia_territorios"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Ver lista de territorios."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("territorios"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("territorios", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["territorios"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["territorios"] + "/10]", 0);
                return;
            }

            var list = new StringBuilder().Append("--- Territorios ---\n\n");
            // With an empty list only this message follows the header, and the loop below adds
            // nothing.
            if (AdmTerritorios.TurfList.Count == 0)
                list.Append("No hay territorios disponibles");

            foreach (Territorio Turf in AdmTerritorios.TurfList.Values)
            {
                if (Turf == null) continue;

                // Each territory's room is fetched through LoadRoom; a null result leaves that
                // territory off the list.
                Room Sala = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(Turf.SalaId);
                string NombreMafia = Mafias.ObtenerNombre(Turf.MafiaId);
                // A MafiaId of 0, or an id for which ObtenerNombre gives an empty name, is shown
                // as "Sin Mafia".
                if (string.IsNullOrEmpty(NombreMafia) || Turf.MafiaId == 0) NombreMafia = "Sin Mafia";

                if (Sala != null)
                {
                    // For example, an unowned turf in room 12 named Park becomes "Park [Sala: 12]
                    // Dominada por : Sin Mafia" followed by a newline.
                    list.Append(Sala.Name + " [Sala: " + Turf.SalaId + "] Dominada por : " + NombreMafia + "\n");
                }
            }
            Session.SendPacket(new MOTDNotificationComposer(list.ToString()));

            Juego.Chat(Session, "*comenzo a ver los territorios de mafias*", 3);

            Session.GetRoleplay().MultiplesColisiones["territorios"] = 10;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
