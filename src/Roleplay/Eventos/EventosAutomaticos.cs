using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations;
using System.Net.Sockets;
using System.Timers;
using System.Runtime.CompilerServices;
using Plus.Core;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Communication.Packets.Outgoing.Inventory.AvatarEffects;
using Plus.Communication.Packets.Outgoing.Rooms.Furni;
using Plus.Communication.Packets.Outgoing.Sound;
using Plus.Communication.Packets.Outgoing.Rooms.AI.Speech;
using Plus.Communication.Packets.Outgoing.Rooms.Avatar;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.Communication.Packets.Outgoing.Quests;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Groups;
using Plus.HabboHotel.Rooms;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.Utilities;
using Plus.HabboHotel.Rooms.Games;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Rooms.Visuals.Controllers;
using Plus.HabboRoleplay;
using Plus.HabboHotel.GameClients.Interfaces;
using Plus.HabboHotel.Rooms.PathFinding;
using Plus.Communication.Packets.Outgoing.Rooms.Avatar;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using MySql.Data.MySqlClient;
using Plus.Database.Interfaces;
using Plus.Communication.Packets.Incoming;
using log4net;
using Plus.HabboHotel.Users;
using Plus.HabboRoleplay.Games;
using Plus.Core.Language;
using Plus.Communication.Packets.Outgoing.Rooms.Session;
using Plus.Communication.Packets.Outgoing.Catalog;
using Plus.Database;
using Plus.HabboHotel.Items.Televisions;
using Plus.Communication.Packets.Outgoing.Moderation;
using Plus.Communication.Packets.Outgoing.Navigator;
using Plus.HabboHotel.Catalog;
using Plus.HabboHotel.Navigation;
using Plus.Communication.ConnectionManager;
using Plus.Communication.Encryption;
using Plus.Communication.Packets;
using Plus.Communication.Packets.Outgoing;
using Plus.HabboHotel.Misc;
using Plus.Communication.Packets.Outgoing.Rooms.Settings;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;
using Plus.Communication.Packets.Outgoing.Moderation;
using Plus.Communication.Packets.Outgoing.Navigator;
using Plus;
using Plus.HabboHotel.Rooms.Trading;
using System.Data.SqlClient;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;
using Plus.HabboHotel.Rooms.AI.Responses;
using Plus.HabboHotel.Roleplay.Guilds;
using Plus.HabboHotel.Roleplay.Misiones;
using Plus.HabboHotel.Roleplay.Combate;
using Plus.HabboRoleplay.Games.Tetris;
using Plus.HabboHotel.Roleplay.Enemys;
using Plus.HabboRoleplay.Games.Snow;
using Plus.Communication.Packets.Outgoing.Talents;
using Plus.HabboRoleplay.Miscelanea;
using Plus.HabboHotel.Roleplay.Items;
using Plus.HabboRoleplay.Communication.Packets.FuckFurnis;
using Plus.Communication.Packets.Incoming.LandingView;
using Plus.HabboHotel.Roleplay.Housing;
using Plus.HabboHotel.Badges;
using Plus.HabboHotel.Rooms.RoomInvokedItems;
using Plus.HabboHotel.Roleplay.Gangs;
using Plus.Communication.Packets.Outgoing.Rooms.Session;
using Plus.HabboHotel.Roleplay.Comandos;
using System.Collections.Concurrent;
using Plus.HabboHotel.Roleplay.Casino.Poker.Games;
using Plus.HabboHotel.Roleplay.Casino.Poker;
using Plus.HabboHotel.Roleplay.Drugs.Grow;
using Plus.HabboHotel.Roleplay.Drugs;
using Plus.HabboHotel.Roleplay.Extras;
using Plus.HabboRoleplay.Services.NumberSystem;
using Plus.HabboHotel.Roleplay.Highschool;
using Plus.HabboHotel.Roleplay.Highschool.Exams;
using Plus.HabboRoleplay.Services.Sqlite;
using Plus.HabboHotel.Roleplay.Pickup;
using Plus.HabboHotel.Roleplay.Pickup.Mates;
using Plus.HabboHotel.Roleplay.Pickup.Pickups;
using Plus.HabboHotel.Roleplay.Pickup.Cubicles;
using Plus.HabboHotel.Roleplay.Casino;
using Plus.HabboHotel.Roleplay.Burger;
using Plus.Communication.Packets.Outgoing.Users;
using Newtonsoft.Json;
using Plus.HabboHotel.Roleplay.Police;
using Plus.HabboHotel.Roleplay.Trade;
using Plus.HabboHotel.Roleplay.Bots;
using Plus.HabboHotel.Roleplay.Bots.Messages;
using Plus.HabboHotel.Roleplay.Bots.Messages.Mail;
using Plus.HabboRoleplay.Groups.Banking;
using Plus.HabboHotel.Roleplay.Players;
using Plus.HabboHotel.Roleplay.Banking;
using Plus.HabboHotel.Roleplay.Celebrations;
using Plus.HabboHotel.Roleplay.Casino.Roulette;
using Plus.HabboRoleplay.Trade;
using Plus.HabboHotel.Roleplay.Cooldown;

namespace Plus.HabboHotel.Roleplay.Eventos
{
    /// <summary>
    /// One scheduled automatic event: the mode to launch and the time of day, given as Hour and
    /// Minute.
    /// </summary>
    public class EventosAutomaticos
    {
        public Eventos Mode;
        public int Hour;
        public int Minute;

        /// <summary>
        /// Flag for this schedule entry. Every new entry starts with it false.
        /// </summary>
        public bool Activated;

        /// <summary>
        /// Hour and Minute are stored exactly as passed. No range check keeps them within 0–23 or
        /// 0–59.
        /// </summary>
        public EventosAutomaticos(Eventos Mode, int Hour, int Minute)
        {
            this.Mode = Mode;
            this.Hour = Hour;
            this.Minute = Minute;

            Activated = false;
        }
    }
}
