/*
 * Drives the roleplay commands end to end. Each test logs players in, puts them in rooms, sets
 * fields on their Rol or RoomUser directly to skip long setup, and sends chat commands through
 * Servidor.Ejecutar, keeping the returned console text as strings. Named timers taken from
 * Temporizador are then finished with Terminar, or run once through Capturar, to reach the later
 * stages. Any state that is checked is copied into locals before Salir logs everyone out. The
 * Juego lists are static and shared across the whole game, which is why every test ends with
 * Salir.
 */
using System.Collections.Generic;
using System.Threading;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Tiempos;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Rooms.AI;
using Xunit;
using static Plus.Tests.Servidor;

namespace Plus.Tests
{
    /// <summary>
    /// Police, crime, court, combat, hospital and pets, run through the console as the players
    /// type them. Lucas is a police officer, Lucas2 SWAT, Lucas3 staff; Marta a nurse, Marta2 a
    /// paramedic; Olga a judge, Olga2 a vet; Nico and Nico2 are citizens. The first arrest starts
    /// its shift with :trabajar; the others as :trabajar leaves it (Trabajando and the roster).
    /// </summary>
    public class PoliciaCombateTests
    {
        /// <summary>
        /// Returns the roleplay state of the named client. Tests write its fields, such as
        /// Arrestado, Vida or Trabajando, to reach a case directly instead of building it up with
        /// commands.
        /// </summary>
        private static Rol Datos(string Nombre)
        {
            return Cliente(Nombre).GetRoleplay();
        }

        /// <summary>
        /// Returns the named client's RoomUser, whose X, Y, RotBody and Frozen the tests set and
        /// read.
        /// </summary>
        private static RoomUser EnSala(string Nombre)
        {
            return Cliente(Nombre).GetRoomUser();
        }

        /// <summary>
        /// Puts a player on shift without :trabajar by setting Trabajando and adding the client to
        /// the given roster. That is enough for commands that require an on-duty worker, and for
        /// radio messages sent to that roster. Nothing here takes the player back off the roster;
        /// Salir does that.
        /// </summary>
        private static void DeTurno(string Nombre, IList<GameClient> Empleados)
        {
            Datos(Nombre).Trabajando = true;
            Empleados.Add(Cliente(Nombre));
        }

        // Takes the players off every list of the game and logs them out.
        private static void Salir(params string[] Nombres)
        {
            foreach (string Nombre in Nombres)
            {
                GameClient Jugador = Cliente(Nombre);
                // Every roster, the wanted list, the riot list and the three jury lists are
                // static. A client left in any of them would still be listed for the tests that
                // follow. Removing a client that is not in a list leaves the list unchanged.
                foreach (IList<GameClient> Lista in new[] { Juego.EmpPolicia, Juego.EmpSwat, Juego.EmpParamedico, Juego.EmpHospital, Juego.EmpCorte,
                    Juego.EmpVeterinario, Juego.ListaBuscados, Juego.MotinPrisioneros, Juego.Jurado, Juego.JuradoCulpable, Juego.JuradoInocente })
                {
                    Lista.Remove(Jugador);
                }
                // Each player is taken off the lists and then logged out before the next name is
                // handled.
                Servidor.Ejecutar(Nombre + " logout");
            }
        }

        #region Policia
        /// <summary>
        /// Checks the full arrest chain. It fails step by step without the stun weapon, then
        /// succeeds, and then the jail timer runs out.
        /// </summary>
        [Fact]
        public void LaPoliciaParalizaEsposaYArrestaYElPresoCumpleSuCondena()
        {
            // Here the shift really starts with :trabajar rather than DeTurno, and the motto query
            // at the end depends on that.
            Servidor.Ejecutar("login lucas", "login nico", "lucas enter 800", "nico enter 800", "lucas say :trabajar");

            // With no stun weapon equipped, each of the three commands is refused for its own
            // reason. Paralizar asks for the weapon, esposar finds nico not stunned, and arrestar
            // finds him not cuffed.
            string Errores = Servidor.Ejecutar("lucas say :paralizar nico", "lucas say :esposar nico", "lucas say :arrestar nico 2");
            Servidor.Ejecutar("lucas say :usar paralizadora");
            // Sets the stun weapon's loaded rounds to exactly one before the single shot that
            // follows.
            Datos("lucas").ArmaEquipada.BalasCartucho = 1;
            // In this order the commands stun, cuff and jail nico for 2 minutes. The output shows
            // him forwarded to room 4, the prison, and an alert naming the 2 minutes.
            string Arresto = Servidor.Ejecutar("lucas say :paralizar nico", "lucas say :esposar nico", "lucas say :arrestar nico 2");
            Assert.True(Datos("nico").Arrestado);
            // Terminar takes nico's "prision" timer and returns the output of its end. The release
            // shout and Arrestado turning false are both checked from that.
            string Libre = Terminar(Temporizador("nico", "prision"));
            bool Preso = Datos("nico").Arrestado;
            // The shift is stopped just before logout, so the motto saved for id 800 is checked
            // after both steps.
            Servidor.Ejecutar("lucas say :parartrabajo");
            Salir("lucas", "nico");

            // Leaving right after :parartrabajo still closes the shift before saving.
            Assert.Equal("Ciudadano", Servidor.Consulta("SELECT motto FROM users WHERE id = 800"));
            Assert.Contains("[lucas] whisper: Debes equipar el arma paralizadora.", Errores);
            Assert.Contains("[lucas] whisper: El usuario no esta paralizado.", Errores);
            Assert.Contains("[lucas] whisper: nico no esta esposado.", Errores);
            Assert.Contains("disparo su arma paralizadora hacia nico, causando que se detenga*", Arresto);
            Assert.Contains("[nico] shout lucas: termina de ponerle las esposas a nico*", Arresto);
            Assert.Contains("[nico] forward: 4 Prision", Arresto);
            Assert.Contains("[nico] alert: Fuiste arrestado por lucas durante 2 minutos.", Arresto);
            Assert.Contains("[nico] shout nico: finalizo su tiempo en prision*", Libre);
            Assert.False(Preso);
        }

        /// <summary>
        /// Covers the police commands that need no stun or cuffs. Each is run with lucas put on
        /// duty directly.
        /// </summary>
        [Fact]
        public void LaPoliciaBuscaLiberaPideApoyoLocalizaYAncla()
        {
            Servidor.Ejecutar("login lucas", "login nico", "lucas enter 800", "nico enter 800");
            DeTurno("lucas", Juego.EmpPolicia);

            // Adds nico to Juego.ListaBuscados with "robo" as the reason, which nico is told in a
            // whisper.
            string Buscado = Servidor.Ejecutar("lucas say :buscar nico robo");
            Assert.Contains(Cliente("nico"), Juego.ListaBuscados);
            // The first :eliminarbuscado removes nico. The second, sent straight after, is
            // answered with the Relajate cooldown message instead.
            string Borrado = Servidor.Ejecutar("lucas say :eliminarbuscado nico", "lucas say :eliminarbuscado nico");
            Assert.DoesNotContain(Cliente("nico"), Juego.ListaBuscados);
            // Arrestado is set directly so that :liberar has a prisoner to free.
            Datos("nico").Arrestado = true;
            // "nadie" matches no player and gives "No se encontro el usuario". Anchoring nico then
            // stores 800 in his AncladoTrabajadorId. Walking lucas to X 3 afterwards is what makes
            // nico move.
            string Otros = Servidor.Ejecutar("lucas say :liberar nico", "lucas say :apoyo", "lucas say :localizar nico", "lucas say :anclar nadie", "lucas say :anclar nico", "lucas walk 3 0");
            Assert.False(Datos("nico").Arrestado);
            Assert.Equal(800, Datos("nico").AncladoTrabajadorId);
            // The anchored player follows, a tile behind.
            Assert.True(Hasta(() => EnSala("lucas").X == 3 && EnSala("nico").X == 2 && EnSala("nico").Y == 0));
            Salir("lucas", "nico");

            Assert.Contains("[nico] whisper: Fuiste agregado a la lista de buscados por: robo", Buscado);
            Assert.Contains("[nico] shout lucas: elimino a nico de la lista de buscados*", Borrado);
            Assert.Contains("[lucas] whisper: Relajate! [10/10]", Borrado);
            Assert.Contains("[nico] shout lucas: libero a nico de la prisión*", Otros);
            Assert.Contains("[lucas] whisper: [Radio Policia] lucas: Solicito apoyo en Callejon(800)", Otros);
            Assert.Contains("[lucas] whisper: [Radio Policia] lucas: Estoy localizando a nico", Otros);
            Assert.Contains("[lucas] whisper: No se encontro el usuario.", Otros);
        }

        /// <summary>
        /// Frozen is set by hand, so the only thing that changes between the two attempts is the
        /// room lucas is in.
        /// </summary>
        [Fact]
        public void DesparalizarPideEstarCercaEnLaMismaSala()
        {
            Servidor.Ejecutar("login lucas", "login nico", "lucas enter 1", "nico enter 800");
            DeTurno("lucas", Juego.EmpPolicia);
            EnSala("nico").Frozen = true;

            // lucas is in room 1 and nico in 800, so the command is refused and nico stays frozen.
            string Lejos = Servidor.Ejecutar("lucas say :desparalizar nico");
            bool SeguiaParalizado = EnSala("nico").Frozen;
            // After entering 800 lucas is not moved, so his entry position is already close enough
            // for the command to work.
            string Cerca = Servidor.Ejecutar("lucas enter 800", "lucas say :desparalizar nico");
            bool Paralizado = EnSala("nico").Frozen;
            Salir("lucas", "nico");

            Assert.Contains("[lucas] whisper: Debes estar mas cerca del usuario para dezparalizarlo.", Lejos);
            Assert.True(SeguiaParalizado);
            Assert.Contains("le retira el objeto paralizante a nico permitiendole moverse nuevamente*", Cerca);
            Assert.False(Paralizado);
        }

        /// <summary>
        /// Places the staff member at (3, 3) with body rotation 4, then tries the escort twice:
        /// once from nico's entry position and once from an adjacent tile.
        /// </summary>
        [Fact]
        public void ElStaffEscoltaAlUsuarioDetrasDeEl()
        {
            Servidor.Ejecutar("login lucas3", "login nico", "lucas3 enter 800", "nico enter 800");
            RoomUser Oficial = EnSala("lucas3");
            Oficial.X = 3;
            Oficial.Y = 3;
            Oficial.RotBody = 4;

            // From where nico entered the room, the escort is refused as too far for the patrol
            // car.
            string Lejos = Servidor.Ejecutar("lucas3 say :escoltar nico");
            // (2, 2) is diagonally adjacent to the officer at (3, 3).
            EnSala("nico").X = 2;
            EnSala("nico").Y = 2;
            string Escolta = Servidor.Ejecutar(200, "lucas3 say :escoltar nico");
            int X = EnSala("nico").X, Y = EnSala("nico").Y;
            Salir("nico", "lucas3");

            Assert.Contains("[lucas3] whisper: El usuario esta demasiado lejos como para subirlo a la patrulla", Lejos);
            Assert.Contains("[nico] shout lucas3: Subio a nico en la patrulla*", Escolta);
            // The escorted user ends at (3, 2), one step off the officer's Y. The test's name
            // calls that behind him.
            Assert.Equal(3, X);
            Assert.Equal(2, Y);
        }

        /// <summary>
        /// Builds a riot with one member and an escape with a helper directly on Juego. The gas
        /// bomb must then stun the room and clear both.
        /// </summary>
        [Fact]
        public void LaBombaDeGasAturdeALaSalaYRompeElMotinYLaFuga()
        {
            Servidor.Ejecutar("login lucas2", "login nico", "login nico2", "lucas2 enter 800", "nico enter 800", "nico2 enter 800");
            DeTurno("lucas2", Juego.EmpSwat);
            Juego.MotinPrisioneros.Add(Cliente("nico"));
            Datos("nico").Motin = true;
            Juego.FugaAyudante = Cliente("nico2");
            Juego.Fuga = true;

            // The first :gasbomba stuns nico and nico2 and ends the riot and the escape. The
            // second is refused with the Relajate cooldown message.
            string Bomba = Servidor.Ejecutar("lucas2 say :gasbomba", "lucas2 say :gasbomba");
            bool Paralizados = EnSala("nico").Frozen && EnSala("nico2").Frozen;
            bool Fuga = Juego.Fuga;
            // Finishing nico's "paralizar" timer is what unfreezes him; the whisper and the Frozen
            // flag are checked afterwards.
            string Despierta = Terminar(Temporizador("nico", "paralizar"));
            bool NicoParalizado = EnSala("nico").Frozen;
            Salir("lucas2", "nico", "nico2");

            Assert.Contains("[nico] whisper: El gas bomba te aturdio.", Bomba);
            Assert.Contains("[nico2] whisper: El gas bomba te aturdio.", Bomba);
            Assert.Contains("[lucas2] whisper: Relajate! [120/120]", Bomba);
            Assert.True(Paralizados);
            Assert.Empty(Juego.MotinPrisioneros);
            Assert.False(Fuga);
            Assert.Null(Juego.FugaAyudante);
            Assert.Contains("[nico] whisper: El efecto paralizante termino", Despierta);
            Assert.False(NicoParalizado);
        }
        #endregion

        #region Crimen
        /// <summary>
        /// Three arrested players start a riot from the prison, room 4, while two police officers
        /// are on the roster to hear the radio.
        /// </summary>
        [Fact]
        public void TresPresosEmpiezanUnMotin()
        {
            Servidor.Ejecutar("login lucas", "login lucas2", "login nico", "login nico2", "login olga", "nico enter 4", "nico2 enter 4", "olga enter 800");
            DeTurno("lucas", Juego.EmpPolicia);
            DeTurno("lucas2", Juego.EmpPolicia);
            // Arrestado is set directly on all three, including olga, who is still in room 800.
            foreach (string Preso in new[] { "nico", "nico2", "olga" })
            {
                Datos(Preso).Arrestado = true;
            }

            // Being arrested is not enough: olga is refused until she is inside room 4.
            string Fuera = Servidor.Ejecutar("olga say :motin");
            // Each :motin adds a prisoner. The second to join is announced to the first. The third
            // starts the riot, which is announced to the rioters and radioed to every officer on
            // duty.
            string Motin = Servidor.Ejecutar("olga enter 4", "nico say :motin", "nico2 say :motin", "olga say :motin");
            bool Empezo = Juego.Motin;
            // Salir only clears lists, so the static Motin flag is reset here before the players
            // leave.
            Juego.Motin = false;
            Salir("lucas", "lucas2", "nico", "nico2", "olga");

            Assert.Contains("[olga] whisper: Debes estar en la prision.", Fuera);
            Assert.Contains("[nico] whisper: nico2 se acaba de unir al motin", Motin);
            Assert.Contains("[olga] whisper: El motin a comenzado, acaba con todos los policias.", Motin);
            Assert.Contains("[lucas] whisper: [Radio Policia] Tenemos un motin en la prisión, todas las unidades acudan de manera urgente.", Motin);
            Assert.True(Empezo);
        }

        /// <summary>
        /// A helper outside and a prisoner inside run an escape to the end through its timer.
        /// </summary>
        [Fact]
        public void ElPresoSeFugaConSuAyudante()
        {
            Servidor.Ejecutar("login lucas", "login lucas2", "login nico", "login nico2", "nico enter 4", "nico2 enter 800");
            DeTurno("lucas", Juego.EmpPolicia);
            DeTurno("lucas2", Juego.EmpPolicia);
            Datos("nico").Arrestado = true;

            string Fuera = Servidor.Ejecutar("nico2 say :fuga");
            // The helper's :fuga is answered with a wait message. The prisoner's :fuga then starts
            // the process, and both of them are told.
            string Inicio = Servidor.Ejecutar("nico2 enter 4", "nico2 say :fuga", "nico say :fuga");
            bool EnCurso = Juego.Fuga;
            // Ending nico's "fuga" timer completes the escape. It sets Fugado, clears Juego.Fuga
            // and FugaUsuario, and radios the police with both names.
            string Fuga = Terminar(Temporizador("nico", "fuga"));
            bool Fugado = Datos("nico").Fugado;
            Salir("lucas", "lucas2", "nico", "nico2");

            Assert.Contains("[nico2] whisper: Debes estar en la prision.", Fuera);
            Assert.Contains("[nico2] whisper: Bien, ahora solo toca esperar...", Inicio);
            Assert.Contains("[nico] whisper: Comenzando proceso de fuga...", Inicio);
            Assert.Contains("[nico2] whisper: Comenzando proceso de fuga...", Inicio);
            Assert.True(EnCurso);
            Assert.Contains("[nico] shout nico: logro escapar de la prision*", Fuga);
            Assert.Contains("[lucas] whisper: [Radio Policia] nico escapo de la prision con ayuda de nico2.", Fuga);
            Assert.True(Fugado);
            Assert.False(Juego.Fuga);
            Assert.Null(Juego.FugaUsuario);
        }

        /// <summary>
        /// Starts an escape, then arrests the helper and runs the escape timer once to see it give
        /// up.
        /// </summary>
        [Fact]
        public void ArrestarAlAyudanteCortaLaFuga()
        {
            Servidor.Ejecutar("login lucas", "login lucas2", "login nico", "login nico2", "nico enter 4", "nico2 enter 4", "lucas enter 4");
            DeTurno("lucas", Juego.EmpPolicia);
            DeTurno("lucas2", Juego.EmpPolicia);
            Datos("nico").Arrestado = true;
            Servidor.Ejecutar("nico2 say :fuga", "nico say :fuga");

            // The helper is cuffed by flag so that :arrestar nico2 1 can go through straight away.
            Datos("nico2").Esposado = true;
            Servidor.Ejecutar("lucas say :arrestar nico2 1");
            bool Fuga = Juego.Fuga;
            // Capturar runs one Execute of the "fuga" timer and returns its output. Because the
            // escape was already cleared by the arrest, that step announces that nico gave up.
            string Corte = Servidor.Capturar(Temporizador("nico", "fuga").Execute);
            Salir("lucas", "lucas2", "nico", "nico2");

            Assert.False(Fuga);
            Assert.Contains("[nico] shout nico: dejo de intentar la fuga*", Corte);
        }

        /// <summary>
        /// Room 2 is the hospital, as the "2 Hospital" forwards elsewhere show. There :robar is
        /// refused.
        /// </summary>
        [Fact]
        public void RobarAUnJugadorSoloDondeSePuede()
        {
            Servidor.Ejecutar("login nico", "login nico2", "nico enter 2", "nico2 enter 2");
            Cliente("nico").GetHabbo().Credits = 500;
            Cliente("nico2").GetHabbo().Credits = 1000;

            string Hospital = Servidor.Ejecutar("nico say :robar nico2");
            // In room 800 the robbery goes through, but it only moves credits between the two
            // players. The sum therefore stays 500 + 1000 = 1500, and the "robar" cooldown entry
            // is left at 60.
            Servidor.Ejecutar("nico enter 800", "nico2 enter 800", "nico say :robar nico2");
            int Total = Cliente("nico").GetHabbo().Credits + Cliente("nico2").GetHabbo().Credits;
            int Espera = Datos("nico").MultiplesColisiones["robar"];
            Salir("nico", "nico2");

            Assert.Contains("[nico] whisper: No puedes hacer esto ahora.", Hospital);
            Assert.Equal(1500, Total);
            Assert.Equal(60, Espera);
        }

        /// <summary>
        /// The thief is in room 801, the jewellery shop, while the officer on duty is in room 800
        /// and only hears the radio.
        /// </summary>
        [Fact]
        public void ElAsaltoAUnaSalaSeCancelaOTerminaConSuBotin()
        {
            Servidor.Ejecutar("login lucas", "login nico", "lucas enter 800", "nico enter 801");
            DeTurno("lucas", Juego.EmpPolicia);

            string SinArma = Servidor.Ejecutar("nico say :robarsala");
            string Asalto = Servidor.Ejecutar("nico say :usar glock", "nico say :robarsala");
            // Saying :robarsala again while robbing cancels the robbery, so RobandoSala turns
            // false.
            Servidor.Ejecutar("nico say :robarsala");
            bool Cancelado = !Datos("nico").RobandoSala;
            // One Execute of the "sala" timer after the cancel prints that nico stopped robbing.
            string Deja = Servidor.Capturar(Temporizador("nico", "sala").Execute);
            // The "robar_sala" cooldown is zeroed so that a second robbery can start at once.
            Datos("nico").MultiplesColisiones["robar_sala"] = 0;
            Servidor.Ejecutar("nico say :robarsala");
            string Fin = Terminar(Temporizador("nico", "sala"));
            bool Robando = Datos("nico").RobandoSala;
            Salir("lucas", "nico");

            Assert.Contains("[nico] whisper: Necesitas tener un arma equipada para robar una sala.", SinArma);
            Assert.Contains("[nico] shout nico: nico amaga contra el personal de la sala con su glock*", Asalto);
            Assert.Contains("[lucas] whisper: [Radio Policia] Tenemos un reporte de robo a una sala en Joyeria (ID: 801)", Asalto);
            Assert.True(Cancelado);
            Assert.Contains("dejo de robar la sala*", Deja);
            // The loot is not fixed. Either ending, nothing stolen or some money, is accepted, as
            // long as RobandoSala is false afterwards.
            Assert.True(Fin.Contains("[nico] whisper: No lograste robar nada.") || Fin.Contains("[nico] whisper: Lograste robar $"));
            Assert.False(Robando);
        }

        /// <summary>
        /// In room 800, (3, 2) is a tile where :robarcajero is accepted and the entry tile is not.
        /// </summary>
        [Fact]
        public void ElRoboDelCajeroPagaAlTerminar()
        {
            Servidor.Ejecutar("login nico", "nico enter 800");
            int Antes = Cliente("nico").GetHabbo().Credits;

            string Lejos = Servidor.Ejecutar("nico say :robarcajero");
            EnSala("nico").X = 3;
            EnSala("nico").Y = 2;
            string Robo = Servidor.Ejecutar("nico say :robarcajero");
            string Fin = Terminar(Temporizador("nico", "cajero"));
            int Despues = Cliente("nico").GetHabbo().Credits;
            Salir("nico");

            Assert.Contains("[nico] whisper: No estas cerca de algun cajero.", Lejos);
            Assert.Contains("[nico] shout nico: nico comenzo a robar el cajero", Robo);
            Assert.Contains("[nico] shout nico: completo el robo al cajero*", Fin);
            // The payout from finishing the "cajero" timer must fall between 60 and 499 credits.
            Assert.InRange(Despues - Antes, 60, 499);
        }

        /// <summary>
        /// The vault command only works in room 10. A robbery is started there and then stopped,
        /// and a second one is run to the end.
        /// </summary>
        [Fact]
        public void LaBovedaSeRobaEnSuSalaYSePuedeDejar()
        {
            Servidor.Ejecutar("login nico", "nico enter 800");
            int Antes = Cliente("nico").GetHabbo().Credits;

            string Fuera = Servidor.Ejecutar("nico say :robarboveda");
            // The second :robarboveda while robbing is not answered with a cooldown message, which
            // the DoesNotContain below checks.
            string Robo = Servidor.Ejecutar("nico enter 10", "nico say :robarboveda", "nico say :robarboveda");
            // One Execute of the "boveda" timer after that second command prints that nico stopped
            // robbing the vault.
            string Deja = Servidor.Capturar(Temporizador("nico", "boveda").Execute);
            // The "boveda" cooldown is zeroed before the robbery that runs to completion.
            Datos("nico").MultiplesColisiones["boveda"] = 0;
            Servidor.Ejecutar("nico say :robarboveda");
            string Fin = Terminar(Temporizador("nico", "boveda"));
            int Despues = Cliente("nico").GetHabbo().Credits;
            Salir("nico");

            Assert.Contains("[nico] whisper: No te encuentras en la boveda.", Fuera);
            Assert.Contains("[nico] shout nico: nico comenzo a robar la boveda", Robo);
            Assert.DoesNotContain("Relajate!", Robo);
            Assert.Contains("[nico] shout nico: dejo de robar la boveda*", Deja);
            Assert.Contains("[nico] shout nico: completo el robo a la boveda*", Fin);
            // The vault payout must fall between 10 and 29999 credits.
            Assert.InRange(Despues - Antes, 10, 29999);
        }

        /// <summary>
        /// nico only logs in, so his car stays listed with key 1 in MisAutos while nico2 steals it
        /// from tile (8, 8) of room 800.
        /// </summary>
        [Fact]
        public void ElRoboDeUnAutoSeEmpiezaEncimaDelAutoYDejaElBotin()
        {
            Servidor.Ejecutar("login nico", "login nico2", "nico2 enter 800");
            // Trabajando is set just for one command, which is refused as a worker, and is cleared
            // again.
            Datos("nico2").Trabajando = true;
            string Trabajando = Servidor.Ejecutar("nico2 say :robarauto");
            Datos("nico2").Trabajando = false;
            EnSala("nico2").X = 8;
            EnSala("nico2").Y = 8;
            Rol Ladron = Datos("nico2");
            // The alarm may go off; the thief tries again until the door opens.
            string Robo = "";
            // Each failed attempt leaves the "robar_auto" cooldown set, so it is zeroed before
            // every try. The loop stops once RobandoAuto is true or after 50 tries, and the output
            // of all tries is concatenated.
            for (int i = 0; i < 50 && !Ladron.RobandoAuto; i++)
            {
                Ladron.MultiplesColisiones["robar_auto"] = 0;
                Robo += Servidor.Ejecutar("nico2 say :robarauto");
            }

            // Ending the "roboauto" timer gives the car to nico2 as an inventory item, tells nico,
            // and removes key 1 from his MisAutos.
            string Fin = Terminar(Temporizador("nico2", "roboauto"));
            bool Robando = Ladron.RobandoAuto;
            bool SigueSuyo = Datos("nico").MisAutos.ContainsKey(1);
            Salir("nico", "nico2");

            Assert.Contains("[nico2] whisper: No puedes hacer esto mientras trabajas.", Trabajando);
            Assert.Matches("le rompe el cristal al automovil|Lograste abrir la puerta sin ninguna sospecha", Robo);
            Assert.Contains("[nico2] shout nico2: logra robar el automovil haciendose con el*", Fin);
            Assert.Contains("[nico2] inventory add: item", Fin);
            Assert.Contains("[nico] whisper: Acaban de robar tu automovil.", Fin);
            Assert.False(SigueSuyo);
            Assert.False(Robando);
        }

        [Fact]
        public void DrogarseGastaLaDrogaQueSeTiene()
        {
            Servidor.Ejecutar("login nico", "nico enter 800");
            // Gives nico exactly one extra mushroom and reads the count, so the check after the
            // command is relative to it.
            Datos("nico").AgregarObjeto(Rol.ObjetoMochila.Hongos, 1);
            int Hongos = Datos("nico").MisObjetos(Rol.ObjetoMochila.Hongos);

            // :drogarse lsd is refused because nico has none, and :drogarse hongos takes one
            // mushroom from the backpack.
            string Salida = Servidor.Ejecutar("nico say :drogarse lsd", "nico say :drogarse hongos");
            int Quedan = Datos("nico").MisObjetos(Rol.ObjetoMochila.Hongos);
            Salir("nico");

            Assert.Contains("[nico] whisper: No tienes lsd entre tus cosas, corre a comprar.", Salida);
            Assert.Contains("[nico] shout nico: saca unos hongos de su bolsa*", Salida);
            Assert.Equal(Hongos - 1, Quedan);
        }
        #endregion

        #region Corte
        /// <summary>
        /// The trial runs from the judge in room 11, with nico arrested for 1 minute and two jurors
        /// starting in other rooms.
        /// </summary>
        [Fact]
        public void UnJuicioConJuradoDevuelveAlCulpableAPrision()
        {
            Servidor.Ejecutar("login olga", "login nico", "login marta", "login nico2", "olga enter 11", "nico enter 4", "marta enter 2", "nico2 enter 1");
            DeTurno("olga", Juego.EmpCorte);
            Datos("nico").Arrestado = true;
            Datos("nico").ArrestadoDurante = 1;

            // Before :juicio, :serjurado is refused. :juicio nico then forwards nico to room 11
            // and calls for a jury, which marta hears.
            string Citacion = Servidor.Ejecutar("marta say :serjurado", "olga say :juicio nico");
            // The early decision is refused until the jury votes, and the judge cannot vote
            // because she is not on the jury. "quizas" is rejected as neither verdict, so the
            // tally ends at one guilty vote and one innocent vote.
            string Votos = Servidor.Ejecutar("marta say :serjurado", "nico2 say :serjurado", "olga say :decisionjuicio culpable 3",
                "olga say :votarjuicio culpable", "marta say :votarjuicio culpable", "nico2 say :votarjuicio quizas", "nico2 say :votarjuicio inocente");
            // His time ran out during the trial; the guilty verdict jails him again.
            Datos("nico").Arrestado = false;
            // The guilty verdict of 3 jails nico again. It sets ArrestadoDurante to 3 and forwards
            // him to room 4.
            string Fallo = Servidor.Ejecutar("olga say :decisionjuicio culpable 3");
            bool Preso = Datos("nico").Arrestado;
            int Condena = Datos("nico").ArrestadoDurante;
            // TiempoRestante is checked between 177000 and 180000. The upper end equals 3 × 60000,
            // the three-minute sentence counted in milliseconds.
            int Restante = Temporizador("nico", "prision").TiempoRestante;
            // Arrestado is cleared again before logout.
            Datos("nico").Arrestado = false;
            Salir("olga", "nico", "marta", "nico2");

            Assert.Contains("[marta] whisper: No se esta llevando a cabo ningun juicio actualmente", Citacion);
            Assert.Contains("[marta] whisper: [Corte] Empieza un juicio y se busca jurado", Citacion);
            Assert.Contains("[nico] forward: 11 Corte", Citacion);
            Assert.Contains("[olga] whisper: Espera a que el jurado vote para tomar una decisión", Votos);
            Assert.Contains("[olga] whisper: No eres parte del jurado", Votos);
            Assert.Contains("[nico2] whisper: Culpable o inocente, no hay más.", Votos);
            Assert.Contains("[marta] shout nico2: 1 voto(s) inocente", Votos);
            Assert.Contains("es culpable con 1 voto(s) a favor y 1 en contra*", Fallo);
            Assert.Contains("[nico] forward: 4 Prision", Fallo);
            Assert.True(Preso);
            Assert.Equal(3, Condena);
            Assert.InRange(Restante, 177000, 180000);
            Assert.False(Juego.Juicio);
            Assert.Empty(Juego.Jurado);
        }
        #endregion

        #region Combate y hospital
        /// <summary>
        /// Follows one death through the hospital staff, with a nurse on the hospital roster and a
        /// paramedic on the paramedic roster.
        /// </summary>
        [Fact]
        public void UnaPeleaHastaLaMuerteTerminaConLaAmbulanciaYLaEnfermera()
        {
            Servidor.Ejecutar("login nico", "login nico2", "login marta", "login marta2", "nico enter 800", "nico2 enter 800", "marta enter 2", "marta2 enter 800");
            DeTurno("marta", Juego.EmpHospital);
            DeTurno("marta2", Juego.EmpParamedico);
            // Energy 100 lets nico punch. Protection 0 makes the punch come off nico2's Vida of
            // 100 directly.
            Datos("nico").Energia = 100;
            Datos("nico2").Vida = 100;
            Datos("nico2").Proteccion = 0;

            // The punch lowers nico2's life, while :disparar is refused because no weapon is
            // equipped yet.
            string Golpe = Servidor.Ejecutar("nico say :golpear nico2", "nico say :disparar nico2");
            int Vida = Datos("nico2").Vida;
            Servidor.Ejecutar("nico say :usar glock");
            Datos("nico").ArmaEquipada.BalasCartucho = 12;
            // With 12 rounds loaded and only 5 life left, one glock shot kills nico2.
            Datos("nico2").Vida = 5;
            string Muerte = Servidor.Ejecutar("nico say :disparar nico2");
            // Death leaves nico2 marked dead and frozen with an "ambulancia" timer running, and
            // the on-duty paramedic gets a radio report naming room 800.
            bool Muerto = Datos("nico2").Muerto && EnSala("nico2").Frozen && Datos("nico2").AdmTiempos.TiemposActivos.ContainsKey("ambulancia");
            // :ambulancia nico is refused because nico is not dead. For nico2 it forwards him to
            // the hospital, room 2, and starts the "muerto" timer.
            string Traslado = Servidor.Ejecutar("marta2 say :ambulancia nico", "marta2 say :ambulancia nico2");
            bool Esperando = Datos("nico2").AdmTiempos.TiemposActivos.ContainsKey("muerto");
            // The "hambre" timer is removed while the player is dead; Hasta gets that condition
            // and its result is asserted.
            Assert.True(Hasta(() => !Datos("nico2").AdmTiempos.TiemposActivos.ContainsKey("hambre")));
            // The nurse revives nico2 with full life and clears the Paramedico flag.
            string Revive = Servidor.Ejecutar("marta say :vida nico2");
            Rol Paciente = Datos("nico2");
            // Revived, hunger drops again.
            Paciente.Hambre = 100;
            // The hunger counter is set to 299, and the test then waits for Hambre to fall below
            // 100.
            Temporizador("nico2", "hambre").TiempoCuenta = 299;
            Assert.True(Hasta(() => Paciente.Hambre < 100));
            Salir("nico", "nico2", "marta", "marta2");

            Assert.Contains("[nico2] shout nico: golpea con su  puño a nico2, causandole", Golpe);
            Assert.Contains("[nico] whisper: No tienes una arma equipada.", Golpe);
            Assert.True(Vida < 100);
            Assert.Contains("[nico2] shout nico: disparo su glock contra nico2, matandolo*", Muerte);
            Assert.Contains("[nico2] alert: Fuiste asesinado por nico", Muerte);
            Assert.Contains("[marta2] whisper: [Radio Hospital] nico2 acaba de ser reportado como muerto en la sala 800", Muerte);
            Assert.True(Muerto);
            Assert.Contains("[marta2] whisper: Este usuario no necesita ser trasladado al hospital", Traslado);
            Assert.Contains("[nico2] forward: 2 Hospital", Traslado);
            Assert.True(Esperando);
            Assert.Contains("[nico2] shout marta: revivio a nico2 despues de", Revive);
            Assert.False(Paciente.Muerto);
            Assert.False(Paciente.Paramedico);
            Assert.Equal(Paciente.VidaMaxima, Paciente.Vida);
        }

        /// <summary>
        /// Dies with no paramedic on duty, comes back when the "muerto" timer ends, and then dies
        /// again once a paramedic is on duty.
        /// </summary>
        [Fact]
        public void ElMuertoVuelveSoloALaVidaYLaAmbulanciaVuelveAPorEl()
        {
            Servidor.Ejecutar("login nico", "login nico2", "nico enter 800", "nico2 enter 800");
            Datos("nico").Energia = 100;
            Datos("nico2").Vida = 1;
            Datos("nico2").Proteccion = 0;

            // With 1 life the punch kills. With no paramedic on the roster, the same command
            // already forwards nico2 to the hospital.
            string Muerte = Servidor.Ejecutar("nico say :golpear nico2");
            Assert.True(Hasta(() => !Datos("nico2").AdmTiempos.TiemposActivos.ContainsKey("hambre")));
            // Ending the "muerto" timer revives nico2 with full life, and the "hambre" timer is
            // active again.
            string Revive = Terminar(Temporizador("nico2", "muerto"));
            bool Vivo = !Datos("nico2").Muerto && Datos("nico2").Vida == Datos("nico2").VidaMaxima;
            Assert.True(Datos("nico2").AdmTiempos.TiemposActivos.ContainsKey("hambre"));

            // nico2 is sent back to room 800 from the hospital before the second death.
            Servidor.Ejecutar("login marta2", "nico2 enter 800");
            DeTurno("marta2", Juego.EmpParamedico);
            Datos("nico2").Vida = 1;
            Servidor.Ejecutar("nico say :golpear nico2");
            // This time the "ambulancia" timer does the transfer. At its end nico2 is forwarded to
            // room 2, and the paramedic is told he was moved automatically.
            string Ambulancia = Terminar(Temporizador("nico2", "ambulancia"));
            Salir("nico", "nico2", "marta2");

            Assert.Contains("[nico2] forward: 2 Hospital", Muerte);
            Assert.Contains("[nico2] shout nico2: volvio a la vida nico2*", Revive);
            Assert.True(Vivo);
            Assert.Contains("[nico2] forward: 2 Hospital", Ambulancia);
            Assert.Contains("[marta2] whisper: [Radio Hospital] nico2 ya fue trasladado al hospital automaticamente.", Ambulancia);
        }

        [Fact]
        public void LasArmasSeUsanRecarganGuardanYLaProteccionSePone()
        {
            Servidor.Ejecutar("login nico", "nico enter 800");
            // Adds one protection item so that :proteccion has something to put on.
            Datos("nico").AgregarObjeto(Rol.ObjetoMochila.Protecciones, 1);

            // :usar without a name finds no weapon; :usar glock equips it.
            string Salida = Servidor.Ejecutar("nico say :usar", "nico say :usar glock");
            // The magazine is emptied so that :recargar visibly refills it to 12.
            Datos("nico").ArmaEquipada.BalasCartucho = 0;
            Salida += Servidor.Ejecutar("nico say :recargar");
            int Cartucho = Datos("nico").ArmaEquipada.BalasCartucho;
            // The first :quitar stores the glock and the second finds nothing equipped.
            // :proteccion then sets Proteccion to 200.
            Salida += Servidor.Ejecutar("nico say :quitar", "nico say :quitar", "nico say :proteccion");
            int Proteccion = Datos("nico").Proteccion;
            Salir("nico");

            Assert.Contains("[nico] whisper: No se encontro el arma.", Salida);
            Assert.Contains("[nico] shout nico: abre su mochila para sacar un glock*", Salida);
            Assert.Contains("[nico] shout nico: recargando glock*", Salida);
            Assert.Equal(12, Cartucho);
            Assert.Contains("[nico] shout nico: retira su glock y la guarda en su mochila*", Salida);
            Assert.Contains("[nico] whisper: No tienes ningun arma equipada.", Salida);
            Assert.Contains("[nico] shout nico: se pone proteccion [200 Proteccion]*", Salida);
            Assert.Equal(200, Proteccion);
        }

        /// <summary>
        /// The nurse's :curar in the hospital room starts a gradual heal on the hurt player only.
        /// </summary>
        [Fact]
        public void LaEnfermeraCuraPocoAPocoEnElHospital()
        {
            Servidor.Ejecutar("login marta", "login nico", "login nico2", "marta enter 2", "nico enter 2", "nico2 enter 2");
            DeTurno("marta", Juego.EmpHospital);
            // nico is set to full life, so the nurse's attempt on him ends with the "perfectamente
            // sano" shout.
            Datos("nico").Vida = Datos("nico").VidaMaxima;
            Datos("nico2").Vida = 40;

            string Salida = Servidor.Ejecutar("marta say :curar nico", "marta say :curar nico2");
            bool Curandose = Datos("nico2").Curado;
            // Ending the "vida" timer on nico2 whispers the new life value. That value must be
            // between 54 and 70, starting from 40.
            string Cura = Terminar(Temporizador("nico2", "vida"));
            int Vida = Datos("nico2").Vida;
            Salir("marta", "nico", "nico2");

            Assert.Contains("[marta] shout marta: intento curar a nico pero esta perfectamente sano*", Salida);
            Assert.Contains("[nico2] shout marta: mejoro la salud de nico2*", Salida);
            Assert.True(Curandose);
            Assert.Contains("[nico2] whisper: Tu vida ahora es " + Vida + "/", Cura);
            Assert.InRange(Vida, 54, 70);
        }
        #endregion

        #region Mascotas
        /// <summary>
        /// nico's pet Rex is walked, sent to attack, called back and put away, and its PetData
        /// flags are checked at the end.
        /// </summary>
        [Fact]
        public void LaMascotaPaseaAtacaYVuelveConSuDueno()
        {
            Servidor.Ejecutar("login nico", "login nico2", "nico enter 800", "nico2 enter 800");
            Datos("nico2").Vida = 100;

            // nico2 cannot walk Rex because it is not his. nico cannot order an attack because Rex
            // is not being walked yet.
            string Errores = Servidor.Ejecutar("nico2 say :pasearmascota Rex", "nico say :atacar nico2", "nico say :dejaratacar");
            string Orden = Servidor.Ejecutar("nico say :pasearmascota Rex", "nico say :atacar nico2");
            // Capturar collects what the room prints during a 2500 ms sleep. Rex's attack may land
            // or miss, so the Matches below accepts either shout.
            string Ataque = Servidor.Capturar(() => Thread.Sleep(2500));
            string Vuelta = Servidor.Ejecutar("nico say :dejaratacar", "nico say :dejarpasear Rex");
            // Rex is looked up by name in the room's pets only when nico no longer has a Mascota
            // attached. If he still has one, Rex stays null and NotNull fails.
            Pet Rex = EnSala("nico").Mascota == null ? Cliente("nico").GetHabbo().CurrentRoom.GetRoomUserManager().GetPetByName("Rex").PetData : null;
            Salir("nico", "nico2");

            Assert.Contains("[nico2] whisper: Esta no es tu mascota.", Errores);
            Assert.Contains("[nico] whisper: No tienes una mascota paseando.", Errores);
            Assert.Contains("[nico2] shout nico: saco de paseo a Rex*", Orden);
            Assert.Contains("[nico2] shout nico: le ordeno a Rex que ataque a nico2*", Orden);
            Assert.Matches(@"\[nico2\] shout Rex: \*(ataco a nico2|intento atacar a nico2)", Ataque);
            Assert.Contains("[nico] shout nico: le ordeno a Rex que vuelva con el*", Vuelta);
            Assert.Contains("[nico] shout nico: dejo de pasear a Rex*", Vuelta);
            Assert.NotNull(Rex);
            Assert.False(Rex.Atacando || Rex.Paseo);
        }

        [Fact]
        public void LaVeterinariaReviveLaMascotaDeSuDueno()
        {
            // The vet stands in room 800 while nico and the pet wait in room 23.
            Servidor.Ejecutar("login olga2", "login nico", "olga2 enter 800", "nico enter 23");
            DeTurno("olga2", Juego.EmpVeterinario);

            // Outside room 23, :revivirmascota is refused.
            string Fuera = Servidor.Ejecutar("olga2 say :revivirmascota nico Misi");
            string Cura = Servidor.Ejecutar("olga2 enter 23", "olga2 say :revivirmascota nico Misi");
            Pet Misi;
            // Pet 801 is nico's Misi. Its VidaActual must be 40 both in the inventory object and
            // in the bots_petdata row.
            Cliente("nico").GetHabbo().GetInventoryComponent().TryGetPet(801, out Misi);
            Salir("olga2", "nico");

            Assert.Contains("[olga2] whisper: No te encuentras en el veterinario.", Fuera);
            Assert.Contains("[nico] shout olga2: curo a Misi mascota de nico*", Cura);
            Assert.Equal(40, Misi.VidaActual);
            Assert.Equal("40", Servidor.Consulta("SELECT vida_actual FROM bots_petdata WHERE id = 801"));
        }
        #endregion
    }
}
