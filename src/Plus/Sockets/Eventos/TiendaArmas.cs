/*
 * Declares TiendaArmas with one static method, DevolverArmas, taking a GameClient; its body holds
 * no statements, so a call returns at once.
 */
using Newtonsoft.Json;
using Plus.HabboHotel.GameClients;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.Database.Interfaces;
using System.Security.Cryptography.X509Certificates;
using log4net.Plugin;
using log4net.Util;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Roleplay.Mafias;

namespace Plus.Sockets.Eventos
{
    class TiendaArmas
    {
        public static void DevolverArmas(GameClient Session)
        {

        }
    }
}
