/*
 * Turns a text name into an Eventos value. GetGameModeType lowercases its argument before
 * matching, so case does not matter, and returns Eventos.None for any name it does not know.
 */
using System;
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
    public static class ListaEventos
    {
        public static Eventos GetGameModeType(string Evento)
        {
            // Example: "NASCAR" becomes "nascar" and returns Eventos.Nascar, while " nascar" with
            // a leading space matches no case because nothing is trimmed. A null argument throws
            // NullReferenceException here, since ToLower is called on it without a check.
            switch (Evento.ToLower())
            {
                case "unovsuno":
                    {
                        return Eventos.UnoVsUno;
                    }
                case "nascar":
                    {
                        return Eventos.Nascar;
                    }
                // An unknown name is signalled only by this value, never by an exception, so
                // callers have to compare the result against Eventos.None themselves.
                default:
                    {
                        return Eventos.None;
                    }
            }
        }
    }
}
