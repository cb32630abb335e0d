/*
 * Sends the caller one notification listing every room whose mapa column is '1', ordered by id,
 * with each room's caption and users_now count. It then posts an emote line in the caller's room.
 * A cooldown of 10 under "mapa" in MultiplesColisiones blocks repeats while it is positive. It is
 * set only after the list was sent.
 */
using Plus.Communication.Packets.Outgoing;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.Communication.Packets.Outgoing.Navigator;
using Plus.Communication.Packets.Outgoing.Inventory.Pets;
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.Communication.Packets.Outgoing.Rooms.Avatar;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.Communication.Packets.Outgoing.Navigator;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Groups;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Items.Interactor;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Rooms;
using System.Data;
using System.Text;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class MapaComando : IChatCommand
    {
        public string PermissionRequired => "comando_general_mapa";

        public string Parameters => "";

        public string Description => "Abrir mapa de la ciudad.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("mapa"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("mapa", 0);
            }

            // The whisper shows the remaining counter out of 10.
            if (Session.GetRoleplay().MultiplesColisiones["mapa"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["mapa"] + "/10]");
                return;
            }

            DataTable Mapa = null;
            StringBuilder Mensaje = new StringBuilder();

            Mensaje.Append("-- Mapa de la Ciudad --\n\n");

            using (IQueryAdapter queryreactor = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                // The filter value is fixed text, so no parameters are bound.
                queryreactor.SetQuery("SELECT `id`,`caption`,`users_now` FROM `rooms` WHERE `mapa` = '1' ORDER BY `id` ASC");

                Mapa = queryreactor.GetTable();

                foreach (DataRow Fila in Mapa.Rows)
                {
                    string UsuariosActuales = Fila["users_now"].ToString();

                    if (UsuariosActuales == null)
                        UsuariosActuales = "0";

                    // Each room adds a line such as " - [12]: Plaza (3 Usuarios)".
                    Mensaje.Append(" - [" + Fila["id"] + "]: " + Fila["caption"] + " (" + UsuariosActuales + " Usuarios)\n");
                }
            }

            // The whole list goes out in a single MOTD notification rather than one message per
            // room.
            Session.SendPacket(new MOTDNotificationComposer(Mensaje.ToString()));
            Plus.HabboHotel.Roleplay.Juego.Chat(Session, "*comenzo a observar el mapa de la ciudad*", 6);

            Session.GetRoleplay().MultiplesColisiones["mapa"] = 10;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
