/*
 * Runs a Fleck WebSocket server that pairs browser connections with game players by the numeric
 * user id in the connection path, and keeps every open connection in the static allSockets map.
 * Incoming JSON messages are checked against that path id and then sent to a handler by event
 * name. Closing a connection closes and forgets every connection that shares its user id.
 * EnviarEventoID and EnviarEventoGeneral push text to one player or to every eligible player,
 * finding the socket by the same path id. webSocketsIp and webSocketsPort must be set before a
 * WebSockets instance is created, and Init must then run to start listening.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Fleck;

using Plus.Database.Interfaces;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.Sockets.Entradas;

using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.Core;

using Newtonsoft.Json;

using log4net;
using log4net.Appender;
using log4net.Core;
using Plus.Communication.Packets.Outgoing;

namespace Plus.Sockets
{
    /// <summary>
    /// Tracks one connection: the user id from its path, a name set to empty on open, a closed
    /// flag, and the connection itself.
    /// </summary>
    public class WebSocketUser
    {
        public string Usuario { get; set; }
        public int Id { get; set; }
        public bool Cerrado { get; set; }
        public IWebSocketConnection Conexion { get; set; }
        public WebSocketUser(int Id, string Usuario, IWebSocketConnection Conexion)
        {
            this.Id = Id;
            this.Usuario = Usuario;
            this.Cerrado = false;
            this.Conexion = Conexion;
        }

        /// <summary>
        /// Clears id and name and marks the entry closed; the connection is left alone and closed
        /// separately by DeactivateSocket.
        /// </summary>
        public void Dispose()
        {
            Id = 0;
            Usuario = null;
            Cerrado = true;
        }
    }

    public class WebSockets
    {
        private static readonly ILog log = LogManager.GetLogger("Plus.HabboHotel.Sockets");
        public WebSocketServer server = new WebSocketServer("ws://" + webSocketsIp + ":" + webSocketsPort);
        public static string webSocketsIp = "";
        public static int webSocketsPort = 0;

        /// <summary>
        /// Shared across all instances and threads and keyed by connection, so one user id can own
        /// several entries.
        /// </summary>
        public static ConcurrentDictionary<IWebSocketConnection, WebSocketUser> allSockets = new ConcurrentDictionary<IWebSocketConnection, WebSocketUser>();

        public void Init()
        {
            // Fleck runs this setup once for each new connection to attach its callbacks.
            server.Start(socket =>
            {
                socket.OnOpen = () =>
                {
                    // The id comes from the path, so "/42" gives 42; a path that cannot be parsed
                    // throws inside this callback.
                    int UsuarioId = GetSocketsUserID(socket);
                    allSockets.TryAdd(socket, new WebSocketUser(UsuarioId,"",socket));
                    // Blocks this open callback for eight seconds before calling OnOpening.
                    System.Threading.Thread.Sleep(8000);
                    OnOpening(socket.ConnectionInfo.Id, socket.ConnectionInfo.Path);
                };
                socket.OnClose = () =>
                {
                    // Closes and removes every tracked connection with the same user id, including
                    // this one.
                    CloseSimilarSockets(WebSockets.GetSocketsUserID(socket));
                    OnClosing(socket.ConnectionInfo.Id);
                };
                socket.OnMessage = evento =>
                {
                    // Each text message goes through parsing, the id check and dispatch in
                    // SocketsEventos.
                    SocketsEventos(socket, evento);
                };
            });
        }

        /// <summary>
        /// Any exception is logged through ExceptionLogger and does not reach Fleck.
        /// </summary>
        private void SocketsEventos(IWebSocketConnection UsuarioSocket, string Evento)
        {
            try
            {
                WebEntrada jsonEntrada = JsonConvert.DeserializeObject<WebEntrada>(Evento);
                GameClient usuario = PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(jsonEntrada.UsuarioId);
                // The id in the message must equal the id in the socket path, so a connection can
                // act only for the user named in its path; a mismatch is logged and dropped.
                int socketID = GetSocketsUserID(UsuarioSocket);

                //Evitar / Proteger los Eventos...
                if (jsonEntrada.UsuarioId != socketID)
                {
                    WebSockets.log.Info(socketID + " intento mandar datos como si fuera " + jsonEntrada.UsuarioId);
                    return;
                }

                // Empty event names and users who are not connected to the game are ignored
                // without logging.
                if (string.IsNullOrEmpty(jsonEntrada.Evento)) return;
                if (usuario == null) return;
                // An exact, case-sensitive name match picks the handler, and each handler gets the
                // raw Datos string.
                if (jsonEntrada.Evento == "Realizar Accion ATM")
                {
                    Cajero.Movimientos(usuario, jsonEntrada.Datos);
                }
                else if (jsonEntrada.Evento == "Comprar Terreno")
                {
                    // A non-numeric payload makes Convert.ToInt32 throw, and the outer catch logs
                    // it.
                    ComprarTerreno.Compra(usuario, Convert.ToInt32(jsonEntrada.Datos));
                }
                else if (jsonEntrada.Evento == "Mover Usuario")
                {
                    MoverUsuario.Mover(usuario, jsonEntrada.Datos);
                }
                else if (jsonEntrada.Evento == "Crear Mafia")
                {
                    CrearMafia.NuevaMafia(usuario, jsonEntrada.Datos);
                }
                else if (jsonEntrada.Evento == "Usar Objeto")
                {
                    Objetos.Usar(usuario, jsonEntrada.Datos);
                }
                else if (jsonEntrada.Evento == "Solicitar Taxi")
                {
                    Taxi.Solicitar(usuario, jsonEntrada.Datos);
                }
                else
                {
                    // Unknown event names are logged and nothing else happens.
                    WebSockets.log.Info("Evento Desconocido: " + jsonEntrada.Evento);
                    return;
                }
                
            }
            catch (Exception e)
            {
                ExceptionLogger.LogSocketsException(e);
            }
        }
        

        #region Funciones Perdidas | after Installation Update...
        /// <summary>
        /// Only checks for null and does not look at whether the connection is open.
        /// </summary>
        public static bool SocketReady(IWebSocketConnection Socket)
        {
            if (Socket == null) return false;
            return true;
        }
        /// <summary>
        /// A client counts as ready when its Habbo and roleplay data are both loaded.
        /// </summary>
        public static bool SocketReady(GameClient User)
        {
            if (User == null) return false;
            if (User.GetHabbo() == null) return false;
            if (User.GetRoleplay() == null) return false;
            return true;
        }

        /// <summary>
        /// Returns the first tracked connection whose path id equals the player's id, or null when
        /// none matches, since an empty search yields a pair with a null key.
        /// </summary>
        public IWebSocketConnection GetUsersConnection(GameClient User)
        {
            IWebSocketConnection mSocket = null;
            mSocket = allSockets.Where(MySockets => GetSocketsUserID(MySockets.Key) == User.GetHabbo().Id
                                                    && SocketReady(MySockets.Key)).FirstOrDefault().Key;

            if(!SocketReady(mSocket)) return null;
            return mSocket;
        }

        /// <summary>
        /// Collects the matches first and then deactivates them, so allSockets is not changed while
        /// GetSimilarSockets enumerates it.
        /// </summary>
        public void CloseSimilarSockets(int Id)
        {
           List<IWebSocketConnection> UserSockets = GetSimilarSockets(Id);
            foreach (IWebSocketConnection Socket in UserSockets)
            {
                DeactivateSocket(Socket);
            }
        }

        /// <summary>
        /// Marks, disposes and removes the tracked entry if there is one, then closes the
        /// connection in every case.
        /// </summary>
        public void DeactivateSocket(IWebSocketConnection Socket)
        {
            if (allSockets.ContainsKey(Socket))
            {
                WebSocketUser Eliminar = null;
                allSockets[Socket].Cerrado = true;
                allSockets[Socket].Dispose();
                allSockets.TryRemove(Socket, out Eliminar);
            }
            Socket.Close();
        }

        /// <summary>
        /// Skips entries with a null key or value, and reads each id from the key's path rather
        /// than from the stored WebSocketUser.
        /// </summary>
        public List<IWebSocketConnection> GetSimilarSockets(int Id)
        {
            List<IWebSocketConnection> Sockets = new List<IWebSocketConnection>();
            foreach (KeyValuePair<IWebSocketConnection, WebSocketUser> entry in allSockets)
            {
                if (entry.Value == null) continue;
                if (entry.Key == null) continue;
                if (GetSocketsUserID(entry.Key) == Id) Sockets.Add(entry.Key);
            }
            return Sockets;
        }
        /// <summary>
        /// The path is split on '/' and its second piece parsed, so "/42" gives the pieces "" and
        /// "42" and returns 42. A null or empty path returns 0, and a path with no '/' or a
        /// non-numeric piece throws.
        /// </summary>
        public static int GetSocketsUserID(IWebSocketConnection Socket)
        {
            if (Socket == null) return 0;
            if (Socket.ConnectionInfo == null) return 0;
            if (Socket.ConnectionInfo.Path == null) return 0;
            if (string.IsNullOrEmpty(Socket.ConnectionInfo.Path)) return 0;
            return Convert.ToInt32(Socket.ConnectionInfo.Path.Trim().Split('/')[1]);
        }
        /// <summary>
        /// Called from OnClose after the user's connections are closed; its body is empty.
        /// </summary>
        public static void OnClosing(Guid id)
        {
        }

        /// <summary>
        /// Called from OnOpen after the eight-second wait; its body is empty.
        /// </summary>
        public static void OnOpening(Guid id, string path)
        {
        }

       
        #endregion
        #region Sockets Mandar Eventos
        //Envíos generales...
        public static void EnviarEventoID(string evento = "", int id = 0)
        {
            // Null text and ids of 0 or less send nothing.
            if (evento != null)
            {
                if (id > 0)
                {
                    try
                    {
                        IWebSocketConnection mSocket;
                        // Picks the first connection whose path id equals id; if none matches, the
                        // null key makes Send throw, and the catch logs it.
                        mSocket = WebSockets.allSockets.Where(MySockets => WebSockets.GetSocketsUserID(MySockets.Key) == id
                                                                        && WebSockets.SocketReady(MySockets.Key)).FirstOrDefault().Key;

                        mSocket.Send(evento);
                    }
                    catch (Exception ex) { ExceptionLogger.LogSocketsException(ex); }
                }
            }
        }
        /// <summary>
        /// Sends the same text to every game client that is ready and has SocketsCuadros set, using
        /// one connection for each.
        /// </summary>
        public static void EnviarEventoGeneral(string evento)
        {
            if (evento != null)
            {
                foreach (GameClient Jugador in PlusEnvironment.GetGame().GetClientManager().GetClients)
                {
                    if(!SocketReady(Jugador))continue;
                    if(!Jugador.GetRoleplay().SocketsCuadros)continue;
                    // Each player has its own try block, so a player without a matching socket is
                    // logged and the loop goes on.
                    try
                    {
                        IWebSocketConnection mSocket;
                        mSocket = WebSockets.allSockets.Where(MySockets => WebSockets.GetSocketsUserID(MySockets.Key) == Jugador.GetHabbo().Id
                                                                        && WebSockets.SocketReady(MySockets.Key)).FirstOrDefault().Key;

                        mSocket.Send(evento);
                    }
                    catch (Exception ex) { ExceptionLogger.LogSocketsException(ex); }
                }
                // Logged once for each broadcast, after the loop.
                WebSockets.log.Info("Enviando evento general.");
            }
        }




        #endregion
    }
}
