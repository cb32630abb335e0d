/*
 * Staff chat command that lists the cars owned by an online player. It finds the player by name
 * and builds one text block: a header with the size of ObAutos, a column legend, and then one row
 * per car with its id, name, room and X, Y, Z position. The caller sees the result as a single
 * room notification.
 */
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using System.Text;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class AutosUsuarioComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_staff_autos_usuario"; }
        }

        public string Parameters
        {
            get { return "%usuario%"; }
        }

        public string Description
        {
            get { return "Ver autos de un usuario."; }
        }

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            // Exactly two entries are accepted: the command word and the username.
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :autosuario %usuario%.");
                return;
            }

            string Usuario = Params.Length >= 1 ? Params[1] : "";

            StringBuilder lista = new StringBuilder();

            if (string.IsNullOrEmpty(Usuario))
            {
                Session.SendWhisper("No se encontro el usuario");
                return;
            }

            var client = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Usuario);
            if (client == null)
            {
                Session.SendWhisper("No se encontro el usuario");
                return;
            }

            // The header count comes from ObAutos.Count, the same collection the loop below walks,
            // so it matches the number of rows.
            lista.Append("-- Autos de " + client.GetHabbo().Username + " (" + client.GetRoleplay().ObAutos.Count + ") --\n");
            lista.Append("| Auto Id - Auto - Sala - Posicion X - Posicion Y - Posicion Z\n\n");

            foreach (RolAutos auto in client.GetRoleplay().ObAutos)
            {
                lista.Append("| " + auto.AutoId + " - " + auto.Auto + " - " + auto.SalaId + " - " + auto.PosX + " - " + auto.PosY + " - " + auto.PosZ + "\n");
            }

            // The whole list goes out in one notification titled "Lista de Automoviles"; an empty
            // collection still shows the two header lines.
            Session.SendPacket(new RoomNotificationComposer("Lista de Automoviles", lista.ToString(), "", "", ""));
        }
    }
}
