/*
 * Shows the player a popup listing every car in their ObAutos collection. A per-player cooldown
 * stored under the "objetos" key of MultiplesColisiones gates the command. While that counter is
 * above zero, the command only whispers it. Otherwise it builds the list text, sends it in one
 * RoomNotificationComposer and sets the counter to 10.
 */
using System.Linq;
using System.Text;
using Plus.HabboHotel.Roleplay;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class AutosComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_automoviles_autos"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Lista de mis autos."; }
        }

        public void Execute(HabboHotel.GameClients.GameClient Session, Room Room, string[] Params)
        {
            // The key is created at 0 on first use, so the indexer reads below cannot throw
            // KeyNotFoundException.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("objetos"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("objetos", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["objetos"] > 0)
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["objetos"] + "/10]");
            else
            {
                StringBuilder A = new StringBuilder();
                // The header shows the total count, and each car then adds one line to the same
                // text.
                A.Append("-- Mis Autos (" + Session.GetRoleplay().ObAutos.Count + ") --\n");
                A.Append("| Auto - Sala\n\n");

                foreach (RolAutos i in Session.GetRoleplay().ObAutos)
                {
                    // A SalaId of 0 is shown as usable in the garage. Any other value is shown as
                    // the room where that car is parked.
                    A.Append("| " + i.Garage + " - " + ((i.SalaId == 0) ? "¡Puedes usar en tu garage!" : "sala " + i.SalaId + " estacionado") + "\n");
                }

                Session.SendPacket(new RoomNotificationComposer("Lista de Automoviles", A.ToString(), "", "", ""));
                // The counter and the flag are only set after the list is sent, so a blocked call
                // does not extend the wait.
                Session.GetRoleplay().MultiplesColisiones["objetos"] = 10;
                Session.GetRoleplay().CheckingMultiCooldown = true;
            }
        }
    }
}
