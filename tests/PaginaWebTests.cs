/*
 * Exercises the web page channel through one shared Pagina fixture. The fixture starts the server,
 * opens a WebSocket on path /1100, and collects every incoming frame in a list from a background
 * task. Tests send page events as JSON with Enviar and take matching frames with Frame. Player
 * text is captured by swapping Console.Out for a locked StringWriter, so output written on other
 * threads can be polled with Vio while an event is being handled. Each test puts back the credits,
 * ownership and list entries it changes, because the connection and the data are shared by the
 * next test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.Sockets;
using Xunit;
using static Plus.Tests.Servidor;

namespace Plus.Tests
{
    /// <summary>
    /// The web page channel: Walter's page (one connection for all the tests, since the server
    /// waits 8 s before reading a new page) sends the page's events and reads the frames back.
    /// </summary>
    public class PaginaWebTests : IClassFixture<PaginaWebTests.Pagina>
    {
        public class Pagina : IDisposable
        {
            private readonly ClientWebSocket Socket = new ClientWebSocket();
            private readonly List<string> Recibidos = new List<string>();

            public Pagina()
            {
                Servidor.Iniciar();
                // The path /1100 matches the UsuarioId sent in every event and walter's id in the
                // tables the tests query.
                Socket.ConnectAsync(new Uri("ws://127.0.0.1:" + WebSockets.webSocketsPort + "/1100"), CancellationToken.None).Wait();
                // Runs until the socket leaves the Open state. Each received chunk, up to 8192
                // bytes, is decoded and stored as its own entry.
                Task.Run(async () =>
                {
                    byte[] Buffer = new byte[8192];
                    while (Socket.State == WebSocketState.Open)
                    {
                        WebSocketReceiveResult Resultado = await Socket.ReceiveAsync(new ArraySegment<byte>(Buffer), CancellationToken.None);
                        // Frame reads and removes entries from the test thread, so every access to
                        // the list takes this lock.
                        lock (Recibidos)
                        {
                            Recibidos.Add(Encoding.UTF8.GetString(Buffer, 0, Resultado.Count));
                        }
                    }
                });
            }

            public void Enviar(string Evento, string Datos)
            {
                // Datos carries the event's arguments separated by commas. For example, "1,300"
                // deposits 300 and "2,100" withdraws 100 in the ATM test.
                byte[] Json = Encoding.UTF8.GetBytes("{\"UsuarioId\":1100,\"Evento\":\"" + Evento + "\",\"Datos\":\"" + Datos + "\"}");
                Socket.SendAsync(new ArraySegment<byte>(Json), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
            }

            /// <summary>
            /// Takes the first frame that starts with the prefix, waiting up to 20 s; null if none.
            /// </summary>
            public string Frame(string Prefijo)
            {
                string Encontrado = null;
                Hasta(() =>
                {
                    lock (Recibidos)
                    {
                        // The first match is taken and removed, so asking again for the same
                        // prefix waits for a new frame. When nothing matches, Remove is given null
                        // and changes nothing.
                        Encontrado = Recibidos.Find(f => f.StartsWith(Prefijo));
                        Recibidos.Remove(Encontrado);
                    }
                    return Encontrado != null;
                });
                return Encontrado;
            }

            public void Dispose()
            {
                // Wait(2000) keeps disposal from hanging if the close never completes.
                Socket.CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None).Wait(2000);
            }
        }

        /// <summary>
        /// What the players receive, readable while the page's events are handled on other threads.
        /// </summary>
        private class Salida : StringWriter
        {
            /// <summary>
            /// Every write and ToString take the same lock, so text written by event threads and a
            /// poll from Vio never interleave.
            /// </summary>
            public override void Write(char value) { lock (this) { base.Write(value); } }
            public override void Write(string value) { lock (this) { base.Write(value); } }
            public override void Write(char[] buffer, int index, int count) { lock (this) { base.Write(buffer, index, count); } }
            public override string ToString() { lock (this) { return base.ToString(); } }

            public bool Vio(string Texto)
            {
                // Polls the captured text through Hasta until the given line appears.
                return Hasta(() => ToString().Contains(Texto));
            }
        }

        private readonly Pagina Walter;

        public PaginaWebTests(Pagina Walter)
        {
            this.Walter = Walter;
        }

        /// <summary>
        /// Declared in this class, so it is the Capturar that these tests resolve to, ahead of the
        /// one imported from Servidor. The finally block restores Console.Out even when an assert
        /// inside Accion fails.
        /// </summary>
        private static string Capturar(Action<Salida> Accion)
        {
            Salida Texto = new Salida();
            TextWriter Antes = Console.Out;
            Console.SetOut(Texto);
            try
            {
                Accion(Texto);
            }
            finally
            {
                Console.SetOut(Antes);
            }
            return Texto.ToString();
        }

        [Fact]
        public void LaPaginaFundaUnaMafiaConDosColores()
        {
            string Salida = Capturar(Texto =>
            {
                Consola.Ejecutar("login walter");
                Consola.Ejecutar("walter enter 1100");
                Cliente("walter").GetHabbo().Credits = 5000;
                // Identical primary and secondary colours are refused, and no mafia is set. With
                // distinct colours the mafia is founded, and credits go from 5000 to 4000.
                Walter.Enviar("Crear Mafia", "Los Cuervos,b0202X,#0000ff,#0000ff,b0303X");
                Assert.True(Texto.Vio("[walter] whisper: El color primario y el secundario no pueden ser los mismos."));
                Assert.NotNull(Walter.Frame("cerrar_cuadro:CUADRO_MAFIA_C"));
                Assert.Null(Cliente("walter").GetRoleplay().MiMafia);

                Walter.Enviar("Crear Mafia", "Los Cuervos,b0202X,#0000ff,#ffffff,b0303X");
                Assert.NotNull(Walter.Frame("cerrar_cuadro:CUADRO_MAFIA_C"));
            });
            Assert.Contains("creo la mafia Los Cuervos", Salida);
            Assert.Equal("Los Cuervos", Cliente("walter").GetRoleplay().MiMafia.Nombre);
            Assert.Equal(4000, Cliente("walter").GetHabbo().Credits);
            Assert.Equal("1100", Servidor.Consulta("SELECT fundador FROM rol_mafias WHERE nombre = 'Los Cuervos'"));

            Servidor.Ejecutar("walter logout");
            // Deletes the mafia and its posts and clears walter's membership, so the name can be
            // founded again.
            Servidor.Consulta("DELETE p, m FROM rol_mafias m JOIN rol_mafias_puestos p ON p.mafia_id = m.id WHERE m.fundador = 1100");
            Servidor.Consulta("UPDATE rol_usuarios SET id_mafia = 0, id_mafia_puesto = 0 WHERE id = 1100");
        }

        [Fact]
        public void LaPaginaEquipaUnArmaSoloDondeSeUsanArmas()
        {
            string Salida = Capturar(Texto =>
            {
                Consola.Ejecutar("login walter");
                Consola.Ejecutar("walter enter 1102");
                Walter.Enviar("Usar Objeto", "arma,glock");
                Assert.True(Texto.Vio("[walter] whisper: En esta sala no se pueden usar armas."));

                Consola.Ejecutar("walter enter 1100");
                // The upper-case "GLOCK" still equips "glock". The wait is needed because the
                // event is handled off the test thread.
                Walter.Enviar("Usar Objeto", "arma,GLOCK");
                Assert.True(Hasta(() => Cliente("walter").GetRoleplay().ArmaEquipada != null));
            });
            Assert.Equal("glock", Cliente("walter").GetRoleplay().ArmaEquipada.Arma);
            Assert.Contains("[walter] whisper: Tienes 12 balas en tu cartucho, y 24 balas en tu inventario.", Salida);
            Servidor.Ejecutar("walter logout");
        }

        [Fact]
        public void LaPaginaPideUnTaxiEntreSalasConTaxi()
        {
            string Salida = Capturar(Texto =>
            {
                Consola.Ejecutar("login walter");
                Consola.Ejecutar("walter enter 1100");
                Cliente("walter").GetHabbo().Credits = 5000;
                // The taxi to 1102 is refused. The taxi to 1101 moves walter there, and the wait
                // polls his current room.
                Walter.Enviar("Solicitar Taxi", "1102");
                Assert.True(Texto.Vio("[walter] whisper: El taxi no puede llegar a tu sala o a la sala de destino, tendrás que caminar."));

                Walter.Enviar("Solicitar Taxi", "1101");
                Assert.True(Hasta(() => Cliente("walter").GetHabbo().CurrentRoomId == 1101));
            });
            Assert.Contains("solicita un taxi con direccion a Mercado (ID: 1101)", Salida);
            Servidor.Ejecutar("walter logout");
        }

        [Fact]
        public void ElLetreroMuestraElContratoYLaPaginaCompraElTerreno()
        {
            // House 1100 and room 1103 are given to user 1101, whom the contract frame shows as
            // ximena, and the house is put up for sale. They are set back after logout.
            Servidor.Consulta("UPDATE rol_casas SET owner_id = 1101, forsale = '1' WHERE id = 1100");
            Servidor.Consulta("UPDATE rooms SET owner = 1101 WHERE id = 1103");
            string Salida = Capturar(Texto =>
            {
                Consola.Ejecutar("login walter");
                Consola.Ejecutar("login ximena");
                Consola.Ejecutar("walter enter 1100");
                Consola.Ejecutar("ximena enter 1100");
                Cliente("walter").GetHabbo().Credits = 5000;
                Cliente("ximena").GetHabbo().Credits = 500;
                Consola.Ejecutar("walter use 110000");
                Assert.Equal("contratoPropiedad:1100,Plaza,1100,4x3,2000,ximena,1", Walter.Frame("contratoPropiedad:"));

                Walter.Enviar("Comprar Terreno", "1199");
                Assert.True(Texto.Vio("[walter] whisper: Lo sientimos, el terreno seleccionado NO existe actualmente."));
                Walter.Enviar("Comprar Terreno", "1100");
                // At a price of 2000, walter's 5000 credits drop to 3000 and ximena's 500 rise to
                // 2500. The unknown id 1199 is refused first.
                Assert.True(Hasta(() => Cliente("walter").GetHabbo().Credits == 3000));
            });
            Assert.Contains("[ximena] alert: ¡Buena venta!", Salida);
            Assert.Equal(2500, Cliente("ximena").GetHabbo().Credits);
            Assert.Equal("1100", Servidor.Consulta("SELECT owner_id FROM rol_casas WHERE id = 1100 AND forsale = '0'"));
            Assert.Equal("1100", Servidor.Consulta("SELECT owner FROM rooms WHERE id = 1103"));

            Servidor.Ejecutar("walter logout", "ximena logout");
            Servidor.Consulta("UPDATE rol_casas SET owner_id = 1101, forsale = '1' WHERE id = 1100");
            Servidor.Consulta("UPDATE rooms SET owner = 1101 WHERE id = 1103");
        }

        [Fact]
        public void ElCajeroAbreSuPanelYLaPaginaDepositaYRetira()
        {
            string Salida = Capturar(Texto =>
            {
                Consola.Ejecutar("login walter");
                Consola.Ejecutar("walter enter 8");
                Consola.Ejecutar("walter say :cambiarmodo cuadros");
                // walter walks to 3,2 beside the ATM and the test waits for him to arrive, because
                // using the ATM from afar gives no panel.
                Consola.Ejecutar("walter walk 3 2");
                Assert.True(Hasta(() => Cliente("walter").GetRoomUser().X == 3 && Cliente("walter").GetRoomUser().Y == 2));
                Rol Datos = Cliente("walter").GetRoleplay();
                Datos.CuentaBancaria = 0;
                Cliente("walter").GetHabbo().Credits = 5000;
                Consola.Ejecutar("walter use 120001");
                // The panel frame ends with the bank balance, which was just set to 0.
                Assert.Equal("mostrarATM:1100,walter,0", Walter.Frame("mostrarATM:"));

                Walter.Enviar("Realizar Accion ATM", "1,300");
                Assert.True(Hasta(() => Datos.CuentaBancaria == 300));
                // The collision counter is cleared between the deposit and the withdrawal so the
                // second transaction is not held back. Credits go 5000 − 300 + 100 = 4800.
                Datos.MultiplesColisiones["cajero_colision"] = 0;
                Walter.Enviar("Realizar Accion ATM", "2,100");
                Assert.True(Hasta(() => Datos.CuentaBancaria == 200));
                // The shout comes after the balance, on the page's thread.
                Assert.True(Texto.Vio("[walter] shout walter: hace una transacción y retira $100 en su cuenta bancaria*"));
            });
            Assert.Contains("[walter] shout walter: hace una transacción y retira $100 en su cuenta bancaria*", Salida);
            Assert.Equal(4800, Cliente("walter").GetHabbo().Credits);
            Servidor.Ejecutar("walter logout");
            // The stored balance is read after logout and matches the in-memory 200.
            Assert.Equal("200", Servidor.Consulta("SELECT cuenta_bancaria FROM rol_usuarios WHERE id = 1100"));
        }

        [Fact]
        public void BuscadosLeMandaLaListaALaPagina()
        {
            Servidor.Ejecutar("login walter", "login ximena", "walter enter 1100", "ximena enter 1100");
            GameClient Ximena = Cliente("ximena");
            Ximena.GetRoleplay().Buscado = true;
            Ximena.GetRoleplay().NivelBuscado = 2;
            Ximena.GetRoleplay().UltimaSala = 1100;
            // ListaBuscados is shared with server threads, so it is changed only under its lock.
            // The finally block removes ximena even when an assert fails.
            lock (Juego.ListaBuscados)
            {
                Juego.ListaBuscados.Add(Ximena);
            }
            try
            {
                Servidor.Ejecutar("walter say :cambiarmodo cuadros", "walter say :buscados");

                Assert.NotNull(Walter.Frame("abrir_buscados:abrir"));
                // The frame carries ximena's look, name, wanted level 2, last room 1100, then 1.
                Assert.Equal("buscados:" + Ximena.GetHabbo().Look + ",ximena,2,1100,1", Walter.Frame("buscados:"));
            }
            finally
            {
                lock (Juego.ListaBuscados)
                {
                    Juego.ListaBuscados.Remove(Ximena);
                }
                Servidor.Ejecutar("walter logout", "ximena logout");
            }
        }

        [Fact]
        public void LaSalaVeQueAlguienSeDesconectaSalvoSiLoSacaron()
        {
            // A plain logout shows the room a sleeping ximena and a disconnect shout.
            string Salida = Servidor.Ejecutar("login walter", "login ximena", "walter enter 1101", "ximena enter 1101", "ximena logout");
            Assert.Contains("[walter] sleeps: ximena", Salida);
            Assert.Contains("[walter] shout ximena: *se desconecto*", Salida);

            Servidor.Ejecutar("login ximena", "ximena enter 1101");
            // With Desconexion set, the logout only makes her leave, with no disconnect shout.
            Cliente("ximena").GetRoleplay().Desconexion = true;
            Salida = Servidor.Ejecutar("ximena logout", "walter logout");
            Assert.DoesNotContain("ximena: *se desconecto*", Salida);
            Assert.Contains("[walter] leaves: ximena", Salida);
        }
    }
}
