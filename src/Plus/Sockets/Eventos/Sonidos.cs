using System.Net.Sockets;
using System.Windows.Forms;
using Newtonsoft.Json;
using Plus;
using Plus.Sockets;
using Plus.Core;
using Plus.Miscellaneous;
using Plus.Sockets.Entradas;
using Plus.Structs;
using Plus.HabboHotel.Cache;
using Plus.HabboHotel.Navigators;
using Plus.HabboHotel.Cache.Type;
using Plus.HabboHotel.Rooms;
using Plus.Database.Manager.Database.Session_Details.Interfaces;
using Plus.Database.Manager.Database.Session_Details;
using Plus.Communication.Packets.Incoming.LandingView;
using Plus.Database.Interfaces;
using Plus.Util;
using Plus.Communication.Packets.Outgoing.PixelManager;
using Plus.HabboHotel.GameClients;

namespace Plus.Sockets.Eventos
{
    public class Sonidos
    {

        /// <summary>
        /// Returns the sound name unchanged, or null when there is no client.
        /// </summary>
        public static string MandarSonido(GameClient Usuario, string Sonido)
        {
            if (Usuario == null)
                return null;
            return Sonido;
        }
    }
}
