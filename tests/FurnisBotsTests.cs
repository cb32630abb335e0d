/*
 * Drives furniture double-clicks and bot chat through console commands run by Servidor.Ejecutar,
 * and checks both the text each player receives and the state read back from player objects and
 * the items table. A test logs players in, then either moves them onto a tile with Junto or puts
 * an item back in place with Poner, then sends "use" or "say" commands. Tests that wait on a game
 * timer fetch it with Temporizador and pass it to Terminar, then assert on the text that comes
 * out. Before logging out, each test puts back anything it changed: credits, the jackpot, arrest,
 * health, collision counters and the police list.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Permissions;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Tiempos;
using Plus.HabboHotel.Rooms;
using Xunit;
using static Plus.Tests.Servidor;

namespace Plus.Tests
{
    /// <summary>
    /// The furniture a player double-clicks (each interactor under its interaction type, placed and
    /// picked up through the item layer) and the bots the rooms load from the bots table.
    /// </summary>
    public class FurnisBotsTests
    {
        // Puts the player on the tile at once, without walking there.
        private static void Junto(string Nombre, int X, int Y)
        {
            RoomUser Usuario = Cliente(Nombre).GetRoomUser();
            Usuario.X = X;
            Usuario.Y = Y;
            // The coordinates are overwritten directly, so any pending movement is cleared too.
            // The tests need the user to stay on the exact tile they set, such as 3,2 beside the
            // ATM.
            Usuario.ClearMovement(false);
        }

        // Places the item again, as the data has it, through the room's item layer.
        private static Item Poner(int Id, int Dueno, int Base, int SalaId, int X, int Y)
        {
            // REPLACE INTO lets the same id be put back after a test has removed its row. The
            // arrest test relies on this, since it calls Poner with 120013 on every try. The row
            // starts with extra_data 'x', z 0 and rotation 4.
            Servidor.Consulta("REPLACE INTO items (id, user_id, base_item, room_id, extra_data, x, y, z, rot) VALUES (" + Id + ", " + Dueno + ", " + Base + ", " + SalaId + ", 'x', " + X + ", " + Y + ", 0, 4)");
            Room Sala = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(SalaId);
            // The in-memory item is built from the same values written to the row, so the room
            // item and the database start out matching.
            Item Objeto = new Item(Id, SalaId, Base, "x", X, Y, 0, 4, Dueno, 0, 0, 0, "", Sala);
            Sala.GetRoomItemHandler().SetFloorItem(null, Objeto, X, Y, 4, true, false, true, false, 0);
            return Objeto;
        }

        [Fact]
        public void ElCajeroPideLosCuadrosYAbreJuntoAlCajero()
        {
            Servidor.Ejecutar("login yago", "yago enter 8");
            Rol Yago = Cliente("yago").GetRoleplay();
            // The same item is used three times. With SocketsCuadros off it is refused and the
            // player is sent to the bank. With it on but far away, no card shout appears. Only
            // after Junto puts the player at 3,2 does the card shout appear.
            Yago.SocketsCuadros = false;
            string SinCuadros = Servidor.Ejecutar("yago use 120001");
            Yago.SocketsCuadros = true;
            string Lejos = Servidor.Ejecutar("yago use 120001");
            Junto("yago", 3, 2);
            string Cerca = Servidor.Ejecutar("yago use 120001", "yago logout");

            Assert.Contains("[yago] whisper: No puedes hacer esto debido a la configuración de tu juego, dirigete al banco.", SinCuadros);
            Assert.DoesNotContain("tarjeta", Lejos);
            Assert.Contains("[yago] shout yago: ingresa su tarjeta de debito en el cajero e ingresa su PIN*", Cerca);
        }

        [Fact]
        public void LaMinaSePicaDeCercaYDaSuHallazgoAlTerminar()
        {
            Servidor.Ejecutar("login yago", "yago enter 16");
            Rol Yago = Cliente("yago").GetRoleplay();
            string Lejos = Servidor.Ejecutar("yago use 120002");
            Junto("yago", 4, 5);
            string Empieza = Servidor.Ejecutar("yago use 120002");
            // The finishing text is matched against either the end-of-mining shout or a death
            // shout, so the test passes whichever way the timer ends.
            string Fin = Terminar(Temporizador("yago", "mina"));
            bool Minando = Yago.Minando;
            // The run may leave yago dead, so he is revived with full health before logout and
            // later tests start from a living player.
            Yago.Muerto = Yago.Paramedico = false;
            Yago.Vida = Yago.VidaMaxima;
            Servidor.Ejecutar("yago logout");

            Assert.Contains("[yago] whisper: Acercate más al objeto para picarlo.", Lejos);
            Assert.Contains("[yago] item 120002 state: 1", Empieza);
            Assert.Contains("[yago] shout yago: comenzo a minar*", Empieza);
            Assert.Matches("shout yago: (termina de picar la mina|muere a causa)", Fin);
            Assert.False(Minando);
        }

        [Fact]
        public void LaTragaMonedasCobraLaApuestaSoloJuntoALaMaquina()
        {
            Servidor.Ejecutar("login yago", "yago enter 1");
            GameClient Yago = Cliente("yago");
            // Starting from 1000 credits, the far-away use leaves 1000. The first use next to the
            // machine takes the $250 bet, leaving 750. So Premio is whatever was paid back: 0,
            // 400, 650 or the jackpot read beforehand. The second use only gets the 10-second
            // wait.
            Yago.GetHabbo().Credits = 1000;
            int Bote = PlusEnvironment.TragaMonedas;
            Servidor.Ejecutar("yago use 120003");
            int Lejos = Yago.GetHabbo().Credits;
            Junto("yago", 8, 3);
            string Juega = Servidor.Ejecutar("yago use 120003", "yago use 120003");
            int Premio = Yago.GetHabbo().Credits - 750;
            // The jackpot is a shared static value, so it is set back to what it was before the
            // spin.
            PlusEnvironment.TragaMonedas = Bote;
            Servidor.Ejecutar("yago logout");

            Assert.Equal(1000, Lejos);
            Assert.Contains("[yago] shout yago: pone $250 en la maquina traga momendas*", Juega);
            Assert.Contains(Premio, new[] { 0, 400, 650, Bote });
            Assert.Contains("[yago] whisper: Espera... [10/10]", Juega);
        }

        [Fact]
        public void LasCajasLasAbreSoloSuDuenoYSeQuitan()
        {
            // Both boxes belong to user 1200, whom the test treats as yago. zoe's use of the first
            // box removes nothing. zoe's output then shows both items removed once yago opens
            // them, and both rows are gone from the table.
            Item Diaria = Poner(120004, 1200, 208, 24, 2, 2);
            Poner(120005, 1200, 209, 24, 4, 2);
            Servidor.Ejecutar("login yago", "login zoe", "yago enter 24", "zoe enter 24");
            string Ajena = Servidor.Ejecutar("zoe use 120004");
            string Abre = Servidor.Ejecutar("yago use 120004", "yago use 120005", "yago logout", "zoe logout");

            Assert.Equal("0", Diaria.ExtraData);
            Assert.DoesNotContain("removed", Ajena);
            Assert.Matches("\\[zoe\\] shout yago: recibio .+ de su caja", Abre);
            Assert.Contains("[zoe] item 120004 removed", Abre);
            Assert.Contains("[zoe] item 120005 removed", Abre);
            Assert.Equal("0", Servidor.Consulta("SELECT COUNT(*) FROM items WHERE id IN (120004, 120005)"));
        }

        [Fact]
        public void LaMaquinaDeEnergiaCobraYSubeLaEnergia()
        {
            Servidor.Ejecutar("login zoe", "zoe enter 14");
            GameClient Zoe = Cliente("zoe");
            Rol Rol = Zoe.GetRoleplay();
            // Energy starts at 50 and credits at 500. The use next to the machine raises energy 50
            // to 75, and the next raises it 75 to 100, which is full. A third use is refused.
            // Across all four uses the credits drop by 50 in total.
            Rol.Energia = 50;
            Zoe.GetHabbo().Credits = 500;
            string Lejos = Servidor.Ejecutar("zoe use 120006");
            Junto("zoe", 3, 2);
            string Toma = Servidor.Ejecutar("zoe use 120006");
            int Energia = Rol.Energia;
            // The counter is zeroed before each later use so the machine's wait between uses does
            // not block the next use.
            Rol.MultiplesColisiones["energia_colision"] = 0;
            string Llena = Servidor.Ejecutar("zoe use 120006");
            Rol.MultiplesColisiones["energia_colision"] = 0;
            string Mas = Servidor.Ejecutar("zoe use 120006", "zoe logout");

            Assert.Contains("[zoe] whisper: Actualmente no puedes tomar energia.", Lejos);
            Assert.Contains("[zoe] whisper: Ahora tienes 75 de 100 energia posible.", Toma);
            Assert.Equal(75, Energia);
            Assert.Contains("[zoe] whisper: Tu energia esta completa", Llena);
            Assert.Equal(100, Rol.Energia);
            Assert.Contains("[zoe] whisper: No puedes tener más energia.", Mas);
            Assert.Equal(450, Zoe.GetHabbo().Credits);
        }

        [Fact]
        public void LaPiedraReduceLaSentenciaDelPrisioneroQueLaPica()
        {
            Servidor.Ejecutar("login yago", "yago enter 4");
            Rol Yago = Cliente("yago").GetRoleplay();
            string Libre = Servidor.Ejecutar("yago use 120007");
            // A prisoner is simulated with a sentence of 5 and a "prision" timer. Picking the
            // stone takes the sentence from 5 to 4, and running the timer once afterwards shows
            // its remaining time was cut as well.
            Yago.Arrestado = true;
            Yago.ArrestadoDurante = 5;
            Yago.AdmTiempos.CrearTiempo("prision", 1000, false);
            string Lejos = Servidor.Ejecutar("yago use 120007");
            Junto("yago", 5, 4);
            string Pica = Servidor.Ejecutar("yago use 120007");
            string Fin = Terminar(Temporizador("yago", "piedra"));
            int Sentencia = Yago.ArrestadoDurante;
            TiempoRol Prision = Temporizador("yago", "prision");
            Capturar(Prision.Execute);
            int Restante = Prision.TiempoRestante;
            // The arrest is cleared so logout and later tests see a free player.
            Yago.Arrestado = false;
            Yago.ArrestadoDurante = 0;
            Servidor.Ejecutar("yago logout");

            Assert.Contains("[yago] whisper: Solo los prisioneros pueden picar piedras.", Libre);
            Assert.Contains("[yago] whisper: Debes estar junto a la piedra para comenzar a picarla.", Lejos);
            Assert.Contains("[yago] shout yago: comenzo a trabajar para reducir su sentencia*", Pica);
            Assert.Contains("[yago] whisper: Se te reducio un minuto de sentencia en la prision.", Fin);
            Assert.Equal(4, Sentencia);
            // The minute taken off also comes off the jail timer.
            Assert.InRange(Restante, 1, 240000);
        }

        [Fact]
        public void ElCultivoLoSiembraQuienTrabajaYDaSuCosecha()
        {
            Servidor.Ejecutar("login zoe", "zoe enter 15");
            Rol Zoe = Cliente("zoe").GetRoleplay();
            Junto("zoe", 3, 4);
            string Libre = Servidor.Ejecutar("zoe use 120008");
            // Without Trabajando the use produces no cultivation text at all. Once it is set, the
            // crop is sown, and its timer adds between 1 and 4 mushrooms to the backpack.
            Zoe.Trabajando = true;
            string Siembra = Servidor.Ejecutar("zoe use 120008");
            int Hongos = Zoe.MisObjetos(Rol.ObjetoMochila.Hongos);
            string Cosecha = Terminar(Temporizador("zoe", "cultivo"));
            Zoe.Trabajando = false;
            Servidor.Ejecutar("zoe logout");

            Assert.DoesNotContain("cultivar", Libre);
            Assert.Contains("[zoe] shout zoe: comenzo a cultivar hongos*", Siembra);
            Assert.Contains("[zoe] shout zoe: termino de cultivar y recoge su cosecha de Hongos*", Cosecha);
            Assert.InRange(Zoe.MisObjetos(Rol.ObjetoMochila.Hongos) - Hongos, 1, 4);
        }

        [Fact]
        public void ElAvionEstacionadoDiceDeQuienEs()
        {
            Servidor.Ejecutar("login yago", "login zoe", "yago enter 7", "zoe enter 7");
            Rol Zoe = Cliente("zoe").GetRoleplay();
            string Conectado = Servidor.Ejecutar("yago use 120010", "zoe use 120010");
            // The collision counter is zeroed between zoe's uses so each plane answers instead of
            // the wait between clicks.
            Zoe.MultiplesColisiones["avion_colision"] = 0;
            string Gobierno = Servidor.Ejecutar("zoe use 120011", "yago logout");
            Zoe.MultiplesColisiones["avion_colision"] = 0;
            // After yago logs out, his plane still names him as owner, but with the shorter
            // message that has no suggestion to contact him.
            string Desconectado = Servidor.Ejecutar("zoe use 120010", "zoe logout");

            Assert.Contains("[yago] whisper: Este es tu avión ¿lo estabas buscando?", Conectado);
            Assert.Contains("[zoe] whisper: Este avión le pertenece a yago, si quieres recibir información sobre el contactalo.", Conectado);
            Assert.Contains("[zoe] whisper: No se encontro la información de este avión, quizá le pertenece al gobierno.", Gobierno);
            Assert.Contains("[zoe] whisper: Este avión le pertenece a yago.", Desconectado);
        }

        [Fact]
        public void ElBoteDeBasuraSeRegistraDeCercaYLuegoHayQueEsperar()
        {
            Servidor.Ejecutar("login zoe", "zoe enter 1");
            // The bin's state is set to "0" first, so the test does not depend on a search left
            // over from an earlier run.
            PlusEnvironment.GetGame().GetRoomManager().LoadRoom(1).GetRoomItemHandler().GetItem(120012).ExtraData = "0";
            string Lejos = Servidor.Ejecutar("zoe use 120012");
            // Using the bin from afar whispers a warning and also starts the user walking toward
            // it.
            bool Camina = Cliente("zoe").GetRoomUser().IsWalking;
            Junto("zoe", 10, 9);
            // Next to the bin, the first use searches it and sets its state to 1. The second use
            // only shows the full 240 wait.
            string Busca = Servidor.Ejecutar("zoe use 120012", "zoe use 120012", "zoe logout");

            Assert.Contains("[zoe] whisper: Acercate más al bote de basura.", Lejos);
            Assert.True(Camina);
            Assert.Contains("[zoe] item 120012 state: 1", Busca);
            Assert.Contains("[zoe] shout zoe: encontro ", Busca);
            Assert.Contains("[zoe] whisper: Espera... [240/240]", Busca);
        }

        [Fact]
        public void ElObjetoRobadoLoVendeSuDuenoAlTercerClic()
        {
            Item Robado = Poner(120013, 1200, 155, 24, 6, 6);
            Servidor.Ejecutar("login yago", "login zoe", "yago enter 24", "zoe enter 24");
            GameClient Yago = Cliente("yago");
            int Duckets = Yago.GetHabbo().Duckets;
            // With police on duty a sale that is noticed is only told on their radio.
            Juego.EmpPolicia.Add(Cliente("zoe"));
            string Ajeno = Servidor.Ejecutar("zoe use 120013");
            // State "1" is set before the owner's clicks. Across three clicks, with the collision
            // counter cleared each time, the first two whisper prompts and the third sells.
            // Afterwards the state is back to "0", the row is deleted, and the owner is paid
            // between 100 and 299 duckets.
            Robado.ExtraData = "1";
            string Vende = Servidor.Capturar(() =>
            {
                for (int Clic = 0; Clic < 3; Clic++)
                {
                    Consola.Ejecutar("yago use 120013");
                    Yago.GetRoleplay().MultiplesColisiones["objeto_robado_colision"] = 0;
                }
            });
            // zoe is taken off the police list before any assert, so a failing assert cannot leave
            // her there for other tests.
            Juego.EmpPolicia.Remove(Cliente("zoe"));
            int Pago = Yago.GetHabbo().Duckets - Duckets;
            Servidor.Ejecutar("yago logout", "zoe logout");

            Assert.Contains("[zoe] whisper: Al parecer este objeto tiene reporte de robo.", Ajeno);
            Assert.Contains("[yago] whisper: Si deseas vender este objeto en el mercado negro, vuelve a dar doble click.", Vende);
            Assert.Contains("[yago] whisper: Para confirmar la venta de este objeto da doble click nuevamente.", Vende);
            Assert.Contains("[yago] shout yago: acaba de vender un cuadro del museo (objeto robado) al mercado negro*", Vende);
            Assert.InRange(Pago, 100, 299);
            Assert.Equal("0", Robado.ExtraData);
            Assert.Equal("0", Servidor.Consulta("SELECT COUNT(*) FROM items WHERE id = 120013"));
        }

        [Fact]
        public void TrasElArrestoPorVenderSePuedeElegirOtroObjetoRobado()
        {
            Servidor.Ejecutar("login yago", "yago enter 24");
            Rol Yago = Cliente("yago").GetRoleplay();
            string Venta = "";
            // With no police on duty a sale that is noticed (one in two at level 2) ends in prison.
            for (int Intento = 0; Intento < 15 && !Yago.Arrestado; Intento++)
            {
                Poner(120013, 1200, 155, 24, 6, 6);
                Venta = Servidor.Capturar(() =>
                {
                    for (int Clic = 0; Clic < 3; Clic++)
                    {
                        Consola.Ejecutar("yago use 120013");
                        Yago.MultiplesColisiones["objeto_robado_colision"] = 0;
                    }
                });
            }
            // A fresh copy of the item is placed in room 4 after the arrest. The first click on it
            // gets the opening prompt again, showing the sale starts over.
            Item Otro = Poner(120013, 1200, 155, 4, 6, 6);
            string Elige = Servidor.Ejecutar("yago use 120013");
            // The extra item in room 4 is taken out again so that room keeps its usual furniture.
            Juego.QuitarFurni(null, Otro, false, PlusEnvironment.GetGame().GetRoomManager().LoadRoom(4));
            Yago.Arrestado = false;
            Yago.ArrestadoDurante = 0;
            Servidor.Ejecutar("yago logout");

            Assert.Contains("[yago] whisper: [CNN] yago fue arrestado por la policia después de ser sorprendido vendiendo un objeto robado.", Venta);
            Assert.Contains("[yago] whisper: Si deseas vender este objeto en el mercado negro, vuelve a dar doble click.", Elige);
        }

        [Fact]
        public void ElPescadorCompraElPescadoDeLaMochila()
        {
            Servidor.Ejecutar("login yago", "yago enter 18");
            GameClient Yago = Cliente("yago");
            Rol Rol = Yago.GetRoleplay();
            // The backpack is set to exactly 12 sardines and no octopus. Selling octopus finds
            // nothing. The 12 sardines pay $60, so credits rise by exactly 60. The trout request
            // meets the 10-second wait and pays nothing.
            Rol.AgregarObjeto(Rol.ObjetoMochila.Sardina, 12 - Rol.MisObjetos(Rol.ObjetoMochila.Sardina));
            Rol.EliminarObjeto(Rol.ObjetoMochila.Pulpo, Rol.MisObjetos(Rol.ObjetoMochila.Pulpo));
            int Creditos = Yago.GetHabbo().Credits;
            string Salida = Servidor.Ejecutar("yago say vender pulpo", "yago say vender sardinas", "yago say vender truchas", "yago logout");

            Assert.Contains("[yago] shout Pescador: yago al parecer no tienes nada que venderme.", Salida);
            Assert.Contains("[yago] shout Pescador: De acuerdo yago, aquí tienes $60 por tu(s) 12 sardina(s).", Salida);
            Assert.Equal(Creditos + 60, Yago.GetHabbo().Credits);
            Assert.Equal(0, Rol.MisObjetos(Rol.ObjetoMochila.Sardina));
            Assert.Contains("[yago] whisper: Relajate! [10/10]", Salida);
        }

        [Fact]
        public void ElArmeroMandaSusListasYMejoraPorCodigo()
        {
            Servidor.Ejecutar("login zoe");
            string Listas = Servidor.Ejecutar("zoe enter 5", "zoe say armas", "zoe say mejoras", "zoe say mejorar arma");
            // Before the test command is added, "mejorar arma" gets no "Bien dime" reply. With it
            // added, the armourer asks for a code, and "cargador" upgrades the glock.
            PermissionCommand Pruebas = new PermissionCommand("pruebas", 1, 0);
            PermissionManager.Commands.Add(Pruebas);
            string Mejora = Servidor.Ejecutar("zoe say mejorar arma", "zoe say cargador");
            // The command is removed from the shared list so other tests see the usual
            // permissions.
            PermissionManager.Commands.Remove(Pruebas);
            Servidor.Ejecutar("zoe logout");

            Assert.Contains("[zoe] room: 5 Armeria (Armero, zoe)", Listas);
            Assert.Contains("[zoe] motd:\n| Lista de Armas |", Listas);
            Assert.Contains("[zoe] chat Armero: Ahora mismo te mando la lista de armas zoe te facinaran!", Listas);
            Assert.Contains("- Código: cargador", Listas);
            Assert.DoesNotContain("Bien dime", Listas);
            Assert.Contains("[zoe] chat Armero: Bien dime ¿que arma quieres mejorar? Unicamente el código zoe", Mejora);
            Assert.Contains("[zoe] chat Armero: Mejorando la glock de zoe", Mejora);
        }
    }
}
