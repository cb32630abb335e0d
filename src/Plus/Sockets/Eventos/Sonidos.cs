/*
 * MandarSonido returns the given sound name unchanged, or null when the client is null; it sends
 * nothing itself.
 */
using System.Net.Sockets;
using Newtonsoft.Json;
using Plus;
using Plus.Sockets;
using Plus.Core;
using Plus.Sockets.Entradas;
using Plus.HabboHotel.Rooms;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;

namespace Plus.Sockets.Eventos
{
    public class Sonidos
    {

        public static string MandarSonido(GameClient Usuario, string Sonido)
        {
            if (Usuario == null)
                return null;
            return Sonido;
        }
    }
}
