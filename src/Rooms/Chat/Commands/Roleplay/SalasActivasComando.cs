/*
 * Lists every room that currently has users, read from the rooms table and shown in a notification
 * window. The command checks its own cooldown under "salas_activas", builds the text in a
 * StringBuilder from one database query, sends it, posts a chat line and arms a 10-step cooldown.
 */
using System.Linq;
using System.Data;
using System.Text;

using Plus.HabboHotel.Users;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms.Chat.Commands;
using Plus.Communication.Packets.Outgoing;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.Communication.Packets.Outgoing.Rooms.Avatar;
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.Communication.Packets.Outgoing.Navigator;
using Plus.Communication.Packets.Outgoing.Notifications;

using Plus.Utilities;
using Plus.HabboHotel.Quests;
using Plus.HabboHotel.Rooms.AI;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Rooms.PathFinding;
using Plus.HabboHotel.Rooms.Chat;
using Plus.HabboHotel.Roleplay;

using Plus.Database.Interfaces;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class SalasActivasComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_general_salas_activas"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Yo."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("salas_activas")) { Session.GetRoleplay().MultiplesColisiones.Add("salas_activas", 0); }
            if (Session.GetRoleplay().MultiplesColisiones["salas_activas"] > 0) { Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["salas_activas"] + "/10]"); return; }

            // The table is filled inside the using block below, and the rows are read before the
            // query adapter is disposed.
            System.Data.DataTable dtCommand = null;

            StringBuilder Comandos = new StringBuilder();
            Comandos.Append("-- Salas activas --\n");
            Comandos.Append("-- Puedes usar :mapa para interactuar mas --\n\n");

            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                // Only rooms with users_now above zero are returned, busiest first; a room with 12
                // users is listed before one with 3.
                dbClient.SetQuery("SELECT `caption`,`users_now` FROM `rooms` WHERE `users_now` > '0' ORDER BY `users_now` DESC");
                dtCommand = dbClient.GetTable();

                // With no matching rows, the window shows only the two header lines.
                foreach (DataRow DtConsult in dtCommand.Rows)
                {
                    Comandos.Append(DtConsult["caption"] + ": " + DtConsult["users_now"] + " usuarios en la sala.\n");
                }
            }

            // The whole list goes out as one message-of-the-day notification, so its length grows
            // with the number of occupied rooms.
            Session.SendPacket(new MOTDNotificationComposer(Comandos.ToString()));
            Juego.Chat(Session, "*comenzo a ver las salas activas*", 6);
            // 10 matches the "/10" in the cooldown whisper.
            Session.GetRoleplay().MultiplesColisiones["salas_activas"] = 10;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
