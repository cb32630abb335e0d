using Newtonsoft.Json;
using Plus.Communication.Packets.Outgoing.Catalog;
using Plus.HabboHotel.Catalog;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Users.Inventory.Structs;
using Plus.HabboHotel.Users.Messenger;
using Plus.HabboHotel.PathFinding;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.Communication.Packets.Outgoing.Rooms.AI;
using Plus.Communication.Packets.Outgoing.BotBuilder;
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.Database.Interfaces;
using System.Security.Cryptography.X509Certificates;
using log4net.Plugin;
using log4net.Util;
using Plus.HabboHotel.Items;
using Plus.Communication.Packets.Outgoing.Rooms.Settings;
using Plus.Communication.Packets.Outgoing.Rooms.Permissions;
using Plus.HabboHotel.Roleplay.Mafias;

namespace Plus.Sockets.Eventos
{
    class TiendaArmas
    {
        /// <summary>
        /// Has no body, so calling it sends nothing.
        /// </summary>
        public static void DevolverArmas(GameClient Session)
        {

        }
    }
}
