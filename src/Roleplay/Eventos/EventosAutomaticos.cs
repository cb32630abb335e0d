/*
 * Holds one timed entry: an Eventos value paired with an hour and a minute, plus an Activated
 * flag. The constructor copies the three values as given and always starts the entry with
 * Activated false. Nothing here checks that Hour or Minute fall in clock ranges, so a value such
 * as 25 or 70 is stored unchanged. All fields are public and writable, so any code holding the
 * entry can retime it or flip Activated.
 */
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations;
using System.Net.Sockets;
using System.Timers;
using System.Runtime.CompilerServices;
using Plus.Core;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Communication.Packets.Outgoing.Rooms.Avatar;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Groups;
using Plus.HabboHotel.Rooms;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.Utilities;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Rooms.PathFinding;
using Plus.Communication.Packets.Outgoing.Rooms.Avatar;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using MySql.Data.MySqlClient;
using Plus.Database.Interfaces;
using log4net;
using Plus.HabboHotel.Users;
using Plus.Database;
using Plus.Communication.Packets.Outgoing.Navigator;
using Plus.Communication.Packets;
using Plus.Communication.Packets.Outgoing;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;
using Plus.Communication.Packets.Outgoing.Navigator;
using Plus;
using System.Data.SqlClient;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;
using Plus.HabboHotel.Roleplay.Combate;
using System.Collections.Concurrent;
using Plus.HabboHotel.Roleplay.Extras;
using Newtonsoft.Json;

namespace Plus.HabboHotel.Roleplay.Eventos
{
    public class EventosAutomaticos
    {
        public Eventos Mode;
        public int Hour;
        public int Minute;

        /// <summary>
        /// Starts false in the constructor; this class never changes it after that.
        /// </summary>
        public bool Activated;

        public EventosAutomaticos(Eventos Mode, int Hour, int Minute)
        {
            this.Mode = Mode;
            this.Hour = Hour;
            this.Minute = Minute;

            Activated = false;
        }
    }
}
