/*
 * Sets the prize for a Nascar game. Initialize keeps a reference to the game and then calls
 * SetPrize, which writes a fixed 80 into the game's public Prize field. The Nascar constructor
 * runs Initialize, so every new Nascar starts with Prize 80 instead of the field's default of 0.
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

namespace Plus.HabboHotel.Roleplay.Eventos.Tipos
{
    public class AdmNascar
    {
        public Nascar Game;

        public void Initialize(Nascar game)
        {
            Game = game;
            SetPrize();
        }

        /// <summary>
        /// Depends on Initialize having set Game first; on a fresh AdmNascar, Game is null and this
        /// line throws.
        /// </summary>
        public void SetPrize()
        {
            this.Game.Prize = 80;
        }
    }
}
