/*
 * Checks the page websocket both ways: it logs bob in through the server script, connects to the
 * configured port, sends a JSON move event, waits for bob's Y to change, then enables the stats
 * bars, grants experience and expects a stats message back.
 */
using System;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Xunit;

namespace Plus.Tests
{
    /// <summary>
    /// The web page's websocket: a player's page sends events as JSON and receives the stats bars.
    /// </summary>
    public class WebSocketTests
    {
        [Fact]
        public void LaPaginaMueveAlJugadorYRecibeSusBarras()
        {
            Servidor.Ejecutar("login bob", "bob enter 3");
            GameClient Bob = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername("bob");
            using (ClientWebSocket Pagina = new ClientWebSocket())
            {
                // The path segment, the UsuarioId in the event and the expected reply prefix all
                // use the number 2.
                Pagina.ConnectAsync(new Uri("ws://127.0.0.1:" + Plus.Sockets.WebSockets.webSocketsPort + "/2"), CancellationToken.None).Wait();
                byte[] Evento = Encoding.UTF8.GetBytes("{\"UsuarioId\":2,\"Evento\":\"Mover Usuario\",\"Datos\":\"Sur\"}");
                Pagina.SendAsync(new ArraySegment<byte>(Evento), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
                // This polls up to 30 times at 500 ms, giving the move about 15 seconds to apply
                // before the check.
                for (int i = 0; i < 30 && Bob.GetRoomUser().Y == 0; i++)
                {
                    Thread.Sleep(500);
                }
                Assert.Equal(1, Bob.GetRoomUser().Y);

                // The flag is set before experience is granted so that the grant pushes a stats
                // message to the page.
                Bob.GetRoleplay().SocketsBarras = true;
                NivelesRol.darExperiencia(Bob, 1);
                byte[] Recibido = new byte[4096];
                // Only one receive into a 4096-byte buffer is read, so the first frame must carry
                // the prefix.
                WebSocketReceiveResult Resultado = Pagina.ReceiveAsync(new ArraySegment<byte>(Recibido), CancellationToken.None).Result;
                Assert.StartsWith("estadisticas:2,", Encoding.UTF8.GetString(Recibido, 0, Resultado.Count));
            }
            Servidor.Ejecutar("bob logout");
        }
    }
}
