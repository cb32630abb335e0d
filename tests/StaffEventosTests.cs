/*
 * Tests that drive the running server through console lines, where each line is one named player's
 * action (login, enter, say, walk, logout), and then check the captured transcript of what players
 * received, the in-memory roleplay state and database rows. Each test sets up players with Entrar,
 * and sometimes with direct SQL or by editing the shared static lists in Juego and AdmEventos. It
 * reads any state it needs while the players are still connected, logs them out with Salir, and
 * then restores shared settings. Assertions come after this cleanup, so a failing assertion still
 * leaves the players logged out and the settings restored.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Eventos;
using Plus.HabboHotel.Roleplay.Eventos.Tipos;
using Plus.HabboHotel.Roleplay.Tiempo;
using Plus.HabboHotel.Roleplay.Tiempos;
using Plus.HabboHotel.Rooms;
using Xunit;
using Modo = Plus.HabboHotel.Roleplay.Eventos.Eventos;
using static Plus.Tests.Servidor;

namespace Plus.Tests
{
    /// <summary>
    /// The staff commands (tomas, rank 7) on ursula and victor, and the events: purge, 1vs1,
    /// Nascar, the announced events, the automatic events and the bomb.
    /// </summary>
    public class StaffEventosTests
    {
        /// <summary>
        /// Logs the players in, alive and free, and walks each into the room.
        /// </summary>
        private static void Entrar(int Sala, params string[] Nombres)
        {
            // Each name is logged in first, because Cliente only finds a player after the login
            // line has run. Its roleplay object is then reset before it enters, so a player left
            // dead, arrested or hurt by an earlier test starts the same way every time.
            foreach (string Nombre in Nombres)
            {
                Servidor.Ejecutar("login " + Nombre);
                Rol Datos = Cliente(Nombre).GetRoleplay();
                Datos.Muerto = false;
                Datos.Arrestado = false;
                Datos.ArrestadoDurante = 0;
                Datos.Vida = Datos.VidaMaxima;
                // The player enters only after the reset, so they arrive in the room already
                // alive, free and at full health.
                Servidor.Ejecutar(Nombre + " enter " + Sala);
            }
        }

        /// <summary>
        /// Logs out only the names that are still connected, so a test can list a player that a
        /// command such as :sdc or a logout line already removed.
        /// </summary>
        private static void Salir(params string[] Nombres)
        {
            foreach (string Nombre in Nombres)
            {
                if (Cliente(Nombre) != null)
                {
                    // Health goes back to VidaMaxima before the logout line, so the player leaves
                    // at full health even after a test that hurt them.
                    Cliente(Nombre).GetRoleplay().Vida = Cliente(Nombre).GetRoleplay().VidaMaxima;
                    Servidor.Ejecutar(Nombre + " logout");
                }
            }
        }

        [Fact]
        public void CnnAlertaHotelYTrabajarStaffLleganATodos()
        {
            Entrar(1, "tomas", "ursula");
            // Each command runs once without text to reach its usage branch, and trabajarstaff and
            // parartrabajarstaff each run twice to reach their "already" branches. While staff
            // work is on, the same :cnn and :alertahotel messages come out prefixed with the
            // sender's name.
            string Salida = Servidor.Ejecutar("tomas say :cnn", "tomas say :cnn Noticia de hoy", "tomas say :alertahotel Hola ciudad",
                "tomas say :trabajarstaff", "tomas say :trabajarstaff", "tomas say :cnn Firmada", "tomas say :alertahotel Firmado",
                "tomas say :parartrabajarstaff", "tomas say :parartrabajarstaff", "ursula say :cnn hola");
            Salir("tomas", "ursula");

            Assert.Contains("[tomas] whisper: Olvidaste el mensaje.", Salida);
            Assert.Contains("[ursula] whisper: [CNN] Noticia de hoy", Salida);
            Assert.Contains("[ursula] alert: [Hotel] Hola ciudad", Salida);
            Assert.Contains("[ursula] effect tomas: 102", Salida);
            Assert.Contains("[tomas] whisper: Ya estas laborando.", Salida);
            Assert.Contains("[ursula] whisper: [CNN] tomas: Firmada", Salida);
            Assert.Contains("[ursula] alert: [Hotel] tomas: Firmado", Salida);
            Assert.Contains("[tomas] whisper: No estas laborando.", Salida);
            // The same :cnn from ursula reaches the room only as ordinary chat, so the command did
            // not run for her.
            Assert.Contains("[ursula] chat ursula: :cnn hola", Salida);
        }

        [Fact]
        public void DarYQuitarObjetosCambianLoQueTiene()
        {
            // Clears user 1002's weapons, cars, planes and items first, so the counts asserted
            // below start from zero.
            Servidor.Consulta("DELETE FROM rol_usuarios_armas WHERE usuario_id = 1002");
            Servidor.Consulta("DELETE FROM rol_usuarios_autos WHERE usuario_id = 1002");
            Servidor.Consulta("DELETE FROM rol_usuarios_aviones WHERE usuario_id = 1002");
            Servidor.Consulta("DELETE FROM items WHERE user_id = 1002");
            Entrar(1, "tomas", "victor");
            // The repeated glock reaches the "already had it" branch. The box count works out to
            // 2: one from :darcaja diaria and one from :cajamasiva diaria, which also reaches
            // victor while he is online. ":darcaja victor caja" gives a syntax error and
            // ":cajamasiva zzz" finds no box type, so neither adds one.
            string Salida = Servidor.Ejecutar("tomas say :dararma victor glock", "tomas say :dararma victor glock", "tomas say :darauto victor sedan",
                "tomas say :daravion victor avioneta", "tomas say :darmunicion victor 10", "tomas say :autosuario victor",
                "tomas say :darcaja victor diaria", "tomas say :darcaja victor caja", "tomas say :cajamasiva diaria", "tomas say :cajamasiva zzz",
                "tomas say :quitarobjeto victor arma glock", "tomas say :quitarobjeto victor casa glock");
            // The weapon row is written straight to the table and bypasses the game. MisArmas
            // holding key 7 afterwards therefore shows that ":actualizarusuario victor armas"
            // reloads weapons from the database.
            Servidor.Consulta("INSERT INTO rol_usuarios_armas (usuario_id, arma_id, efecto, imagen) VALUES (1002, 7, 170, 'bate.png')");
            string Actualizado = Servidor.Ejecutar("tomas say :actualizarusuario victor armas", "tomas say :actualizarusuario victor xx");
            // Read before Salir, because Cliente returns null once the player has logged out.
            bool TieneBate = Cliente("victor").GetRoleplay().MisArmas.ContainsKey(7);
            Salir("tomas", "victor");

            Assert.Contains("[victor] shout victor: recibio un glock (arma nueva) por parte de un staff*", Salida);
            Assert.Contains("[tomas] shout tomas: intento darle un arma a victor, pero ya contaba con ella*", Salida);
            Assert.Contains("[victor] effect victor: 21", Salida);
            Assert.Contains("[victor] whisper: Recibiste 10 balas para tu arma actual, ahora tienes 10 balas.", Salida);
            Assert.Contains("| 1 - sedan - 0 - 0 - 0 - 0", Salida);
            Assert.Contains("[victor] shout victor: recibio una caja diaria por parte de un staff*", Salida);
            Assert.Contains("[tomas] whisper: Error en la sintaxis del comando - :darcaja", Salida);
            Assert.Contains("[tomas] whisper: [CNN] La ciudad completa recibio una caja (diaria).", Salida);
            Assert.Contains("[tomas] whisper: No se encontro el tipo de caja.", Salida);
            Assert.Contains("[tomas] shout tomas:  le quito a victor la arma glock*", Salida);
            Assert.Contains("[tomas] whisper: Uso del comando - :quitarobjeto", Salida);
            // One sedan and one avioneta each leave exactly one row for user 1002.
            Assert.Equal("1", Servidor.Consulta("SELECT COUNT(*) FROM rol_usuarios_autos WHERE usuario_id = 1002"));
            Assert.Equal("1", Servidor.Consulta("SELECT COUNT(*) FROM rol_usuarios_aviones WHERE usuario_id = 1002"));
            Assert.Equal("2", Servidor.Consulta("SELECT COUNT(*) FROM items WHERE user_id = 1002 AND base_item = 208"));
            Assert.True(TieneBate);
            Assert.Contains("[victor] whisper: Un STAFF actualizo tus armas", Actualizado);
            Assert.Contains("[tomas] whisper: No se encontro la sección espesificada.", Actualizado);
        }

        [Fact]
        public void DarEstadisticaCambiarColorYFiltro()
        {
            Entrar(1, "tomas", "victor");
            // Two valid calls (energia 50 and colornombre red) sit among invalid ones: a
            // non-numeric amount, an unknown section, and :filtro without a word. The last line
            // makes victor say the newly filtered word.
            string Salida = Servidor.Ejecutar("tomas say :darestadistica victor energia 50", "tomas say :darestadistica victor vida abc",
                "tomas say :cambiarcolor victor colornombre red", "tomas say :cambiarcolor victor otra red",
                "tomas say :filtro tomasfiltro", "tomas say :filtro", "victor say eres un tomasfiltro");
            // Energy is read from the connected player. The colour is checked below in the users
            // table after logout.
            int Energia = Cliente("victor").GetRoleplay().Energia;
            Salir("tomas", "victor");
            string Color = Servidor.Consulta("SELECT nombre_color FROM users WHERE id = 1002");
            // The colour and the filter word are reset before the assertions, so a failing check
            // still leaves the account and the word filter as they were.
            Servidor.Consulta("UPDATE users SET nombre_color = '' WHERE id = 1002");
            Servidor.Consulta("DELETE FROM wordfilter WHERE word = 'tomasfiltro'");

            Assert.Equal(50, Energia);
            Assert.Contains("[victor] whisper: Un STAFF actualizo tu energia.", Salida);
            Assert.Contains("[tomas] whisper: La cantidad es invalida", Salida);
            Assert.Equal("red", Color);
            Assert.Contains("[tomas] whisper: No se encontro la sección espesificada, solo colornombre, colorprefijo, prefijo.", Salida);
            Assert.Contains("[tomas] whisper: Uso del comando - :filtro %hotel/palabra%", Salida);
            // The word added by ":filtro tomasfiltro" comes out masked as **** in victor's chat.
            Assert.Contains("[tomas] chat victor: eres un ****", Salida);
        }

        [Fact]
        public void YoATiYTuAMiMuevenSobreLaCasilla()
        {
            Entrar(1, "tomas", "ursula", "victor");
            // Waits 2000 ms so both walks finish, which puts victor on 3,3 before the teleports.
            Servidor.Ejecutar(2000, "victor walk 3 3", "ursula walk 2 0");
            // ":yoati victor" moves tomas onto victor's tile, 3,3, and the second call hits the
            // "already there" branch. ":tuami ursula" then pulls ursula onto tomas's tile, so she
            // also ends on 3,3.
            string Salida = Servidor.Ejecutar("tomas say :yoati nadie", "tomas say :yoati victor", "tomas say :yoati victor", "tomas say :tuami", "tomas say :tuami ursula");
            // The RoomUser references are taken before Salir, because Cliente returns null after
            // logout.
            RoomUser Tomas = Cliente("tomas").GetRoomUser();
            RoomUser Ursula = Cliente("ursula").GetRoomUser();
            Salir("tomas", "ursula", "victor");

            Assert.Contains("[tomas] whisper: No se encontro el usuario", Salida);
            Assert.Contains("[tomas] whisper: Ya te encuentras en el lugar del usuario", Salida);
            Assert.Contains("[tomas] whisper: :tuami %usuario%", Salida);
            Assert.Equal((3, 3), (Tomas.X, Tomas.Y));
            Assert.Equal((3, 3), (Ursula.X, Ursula.Y));
        }

        [Fact]
        public void EnviarUsuarioLeDejaSuPropiaArmaYEnviarSalaMueveATodos()
        {
            // Clears both sender's and target's weapons, so each ends up holding only the weapon
            // given below.
            Servidor.Consulta("DELETE FROM rol_usuarios_armas WHERE usuario_id IN (1000, 1002)");
            Servidor.Consulta("DELETE FROM rol_usuarios_autos WHERE usuario_id = 1002");
            Entrar(1, "tomas", "ursula", "victor");
            // Sender and target get different weapons, so the effect seen on victor after the move
            // shows which weapon he holds.
            Servidor.Ejecutar("tomas say :dararma tomas glock", "tomas say :dararma victor escopeta", "tomas say :darauto victor sedan");
            string Salida = Servidor.Ejecutar("tomas say :enviarusuario victor abc", "tomas say :enviarusuario victor 2",
                "tomas say :enviarsala 9999", "tomas say :enviarsala 3");
            Salir("tomas", "ursula", "victor");

            Assert.Contains("[tomas] whisper: Ingresa una sala valida", Salida);
            Assert.Contains("[victor] effect victor: 171", Salida);
            Assert.Contains("[victor] room: 2 Hospital", Salida);
            Assert.Contains("[tomas] whisper: Esta sala no existe", Salida);
            Assert.Contains("[ursula] room: 3 Casa de Ana", Salida);
        }

        [Fact]
        public void ActualizarSusAutosEstacionaElAutoDondeEstaSuDueno()
        {
            Servidor.Consulta("DELETE FROM rol_usuarios_autos WHERE usuario_id = 1002");
            // Victor is in room 1 and the staff player in room 2, so the car is parked from
            // another room.
            Entrar(1, "victor");
            Entrar(2, "tomas");
            Servidor.Ejecutar("tomas say :darauto victor sedan");
            // The position is set directly, without a walk, so the stored parking spot comes out
            // as room 1 at 3,3, read below as "1 3 3".
            Cliente("victor").GetRoomUser().X = 3;
            Cliente("victor").GetRoomUser().Y = 3;
            Servidor.Ejecutar("tomas say :actualizarusuario victor autos");
            string Estacionado = Servidor.Consulta("SELECT CONCAT(sala_id, ' ', posicion_x, ' ', posicion_y) FROM rol_usuarios_autos WHERE usuario_id = 1002");
            Room Calle = Cliente("victor").GetHabbo().CurrentRoom;
            // Removes the parked car furniture from the room and then its database row, so later
            // runs start without it.
            foreach (Item Auto in Calle.GetRoomItemHandler().GetFloor.Where(x => x.BaseItem == 101 && x.GetX == 3 && x.GetY == 3).ToArray())
            {
                Calle.GetRoomItemHandler().RemoveFurniture(null, Auto.Id, true);
            }
            Servidor.Consulta("DELETE FROM rol_usuarios_autos WHERE usuario_id = 1002");
            Salir("tomas", "victor");

            Assert.Equal("1 3 3", Estacionado);
        }

        [Fact]
        public void MatarLlevaAlHospitalYRevivirSalaLoLevanta()
        {
            Entrar(1, "tomas", "victor");
            // Targeting oneself is rejected. The second kill sends victor to room 2, as the
            // transcript shows.
            string Salida = Servidor.Ejecutar("tomas say :matar tomas", "tomas say :matar victor");
            bool Muerto = Cliente("victor").GetRoleplay().Muerto;
            // Polls for up to 20 s until the kill's handling has removed the hunger timer.
            Assert.True(Hasta(() => !Cliente("victor").GetRoleplay().AdmTiempos.TiemposActivos.ContainsKey("hambre")));
            // The staff player moves into room 2, where victor lies, and revives everyone in that
            // room.
            string Revive = Servidor.Ejecutar("tomas enter 2", "tomas say :revivirsala");
            Rol Victor = Cliente("victor").GetRoleplay();
            // Revival restarts the hunger timer that the death removed.
            bool ConHambre = Victor.AdmTiempos.TiemposActivos.ContainsKey("hambre");
            Salir("tomas", "victor");

            Assert.Contains("[tomas] whisper: No se encontro el usuario o eres tu mismo", Salida);
            Assert.True(Muerto);
            Assert.Contains("[victor] room: 2 Hospital", Salida);
            Assert.Contains("[victor] alert: Fuiste asesinado por tomas", Salida);
            Assert.Contains("[victor] whisper: Fuiste revivido por un staff.", Revive);
            Assert.False(Victor.Muerto);
            // Revived, a later death waits for the ambulance again.
            Assert.False(Victor.Paramedico);
            Assert.Equal(Victor.VidaMaxima, Victor.Vida);
            Assert.True(ConHambre);
        }

        [Fact]
        public void ArrestoStaffLlevaALaPrision()
        {
            Entrar(1, "tomas", "ursula");
            Cliente("ursula").GetRoleplay().Buscado = true;
            // The player is marked wanted both by flag and by list entry, so Buscada catches
            // either one if the arrest fails to clear it.
            Juego.ListaBuscados.Add(Cliente("ursula"));
            // Runs an invalid duration, a self-arrest, a valid 2-minute arrest and then a repeat,
            // which reaches the "already arrested" branch.
            string Salida = Servidor.Ejecutar("tomas say :arrestostaff ursula abc", "tomas say :arrestostaff tomas 2",
                "tomas say :arrestostaff ursula 2", "tomas say :arrestostaff ursula 2");
            Rol Ursula = Cliente("ursula").GetRoleplay();
            bool Arrestada = Ursula.Arrestado;
            int Minutos = Ursula.ArrestadoDurante;
            bool Buscada = Ursula.Buscado || Juego.ListaBuscados.Contains(Cliente("ursula"));
            // The arrest is cleared by hand before logging out, because Entrar only resets the
            // player on their next login.
            Ursula.Arrestado = false;
            Ursula.ArrestadoDurante = 0;
            Salir("tomas", "ursula");

            Assert.Contains("[tomas] whisper: No se encontro el usuario o eres tu mismo", Salida);
            Assert.True(Arrestada);
            Assert.Equal(2, Minutos);
            Assert.False(Buscada);
            Assert.Contains("[ursula] room: 4 Prision", Salida);
            Assert.Contains("[ursula] alert: Fuiste arrestado por tomas durante 2 minutos.", Salida);
            Assert.Contains("[tomas] whisper: El usuario ya esta arrestado", Salida);
        }

        [Fact]
        public void ListaEmpleadosMuestraQuienTrabaja()
        {
            // The job is set in the table before login and reset after logout. Adding victor to
            // EmpPolicia directly lists him as on duty without a work command.
            Servidor.Consulta("UPDATE rol_usuarios SET id_empleo = 1, id_empleo_puesto = 1 WHERE id = 1002");
            Entrar(1, "tomas", "victor");
            Juego.EmpPolicia.Add(Cliente("victor"));
            // "banco" has no one on duty and "nada" matches no company, which covers the list's
            // two empty branches.
            string Salida = Servidor.Ejecutar("tomas say :listaempleados policia", "tomas say :listaempleados banco", "tomas say :listaempleados nada");
            Juego.EmpPolicia.Remove(Cliente("victor"));
            Salir("tomas", "victor");
            Servidor.Consulta("UPDATE rol_usuarios SET id_empleo = 0, id_empleo_puesto = 0 WHERE id = 1002");

            Assert.Contains("[tomas] notification Empleados de policia:  - victor(Cadete)", Salida);
            Assert.Contains("[tomas] notification Empleados de banco: No hay empleados trabajando", Salida);
            Assert.Contains("[tomas] notification Empleados de nada: No se encontro la empresa", Salida);
        }

        [Fact]
        public void EstadoApagaLosIncendiosEIncendioTiempoFijaLaEspera()
        {
            // Keeps the shared fire timer and its remaining time so they can be restored. Other
            // tests use the same Juego state.
            TiempoSistema Incendio = Juego.AdmTiempos.TiemposActivos["incendio"];
            int Restante = Incendio.TiempoRestante;
            Entrar(1, "tomas");
            string Salida = Servidor.Ejecutar("tomas say :estado nada", "tomas say :estado incendios", "tomas say :incendiotiempo abc", "tomas say :incendiotiempo 5");
            bool Apagados = !Juego.Incendios;
            // Forces the timer's last second while fires are off. Nothing in the output then
            // mentions incendio.
            string SinIncendios = Servidor.Capturar(() => { Incendio.TiempoRestante = 1000; Incendio.Execute(); });
            // After the forced tick the timer restarted with the new 5-minute wait, 5 × 60000 =
            // 300000 ms. The range allows for ticks that ran in between.
            int Espera = Incendio.TiempoRestante;
            // Turns fires back on and forces another last second. That tick announces a reset for
            // lack of firefighters.
            string ConIncendios = Servidor.Ejecutar("tomas say :estado incendios");
            ConIncendios += Servidor.Capturar(() => { Incendio.TiempoRestante = 1000; Incendio.Execute(); });
            // Restores the wait to 22 and the timer to its saved remaining time.
            Juego.IncendioTiempo = 22;
            Incendio.TiempoRestante = Restante;
            Salir("tomas");

            Assert.Contains("[tomas] whisper: Uso del comando - :estado %incendios%", Salida);
            Assert.Contains("[tomas] alert: tomas: tomas desactivo los incendios.", Salida);
            Assert.True(Apagados);
            Assert.Contains("[tomas] whisper: Cantidad invalida.", Salida);
            Assert.Contains("[tomas] alert: tomas: tomas cambio el tiempo de los incendios a 5 minutos.", Salida);
            Assert.DoesNotContain("incendio", SinIncendios);
            Assert.InRange(Espera, 298000, 300000);
            Assert.Contains("[tomas] alert: tomas: tomas activo los incendios.", ConIncendios);
            Assert.Contains("[tomas] alert: Se reinicio el conteo de incendio por falta de bomberos.", ConIncendios);
            Assert.True(Juego.Incendios);
        }

        [Fact]
        public void RespawnColocaLasPatrullasSinRepetirlas()
        {
            Entrar(1000, "tomas");
            // "coches" gives the syntax error. Patrols are respawned twice, and exactly two
            // patrols at 2,2 and 2,4 show the second run added none.
            string Salida = Servidor.Ejecutar("tomas say :respawn coches", "tomas say :respawn patrullas", "tomas say :respawn patrullas");
            // Room 22 is loaded to count its patrol furniture both in memory and in the items
            // table.
            Room Sala = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(22);
            Item[] Patrullas = Sala.GetRoomItemHandler().GetFloor.Where(x => x.BaseItem == Juego.FurniPatrulla).ToArray();
            string EnBase = Servidor.Consulta("SELECT COUNT(*) FROM items WHERE room_id = 22 AND base_item = " + Juego.FurniPatrulla);
            foreach (Item Patrulla in Patrullas)
            {
                // Removes the patrols from the room and the table, so each run starts with none.
                Sala.GetRoomItemHandler().RemoveFurniture(null, Patrulla.Id, true);
            }
            Servidor.Consulta("DELETE FROM items WHERE room_id = 22 AND base_item = " + Juego.FurniPatrulla);
            Salir("tomas");

            Assert.Contains("[tomas] whisper: Error en la sintaxis del comando - :respawn", Salida);
            Assert.Contains("[tomas] shout tomas: hizo respawn de las patrullas*", Salida);
            Assert.Equal(new[] { (2, 2), (2, 4) }, Patrullas.Select(x => (x.GetX, x.GetY)).OrderBy(x => x).ToArray());
            Assert.Equal("2", EnBase);
        }

        [Fact]
        public void VipCambiarPuestoYSdc()
        {
            Entrar(1, "tomas", "ursula", "victor");
            string Salida = Servidor.Ejecutar("tomas say :vip victor 5", "tomas say :vip victor 2", "tomas say :cambiarpuesto victor 8",
                "tomas say :cambiarpuesto victor 2", "tomas say :sdc", "tomas say :sdc ursula");
            // Checks that neither victor nor ursula is still connected after these commands. This
            // is why only tomas is passed to Salir.
            bool Conectados = Cliente("victor") != null || Cliente("ursula") != null;
            // Reads rank and VIP rank together, expected as "2 2", then resets them to 1 and 0.
            string Vip = Servidor.Consulta("SELECT CONCAT(`rank`, ' ', rank_vip) FROM users WHERE id = 1002");
            Servidor.Consulta("UPDATE users SET `rank` = 1, rank_vip = 0 WHERE id = 1002");
            Salir("tomas");

            Assert.Contains("[tomas] whisper: El nuevo puesto debe ser entre 1 y 10.", Salida);
            Assert.Contains("[victor] whisper: Un STAFF actualizo tu nivel VIP, reinicia para ver los cambios.", Salida);
            Assert.Contains("[tomas] whisper: No puedes cambiar el puesto de este usuario.", Salida);
            Assert.Contains("[tomas] whisper: Please enter the username of the user you wish to disconnect.", Salida);
            Assert.Contains("[tomas] whisper: Se desconecto a ursula", Salida);
            Assert.False(Conectados);
            Assert.Equal("2 2", Vip);
        }

        [Fact]
        public void LaBombaCuentaYExplotaFueraDelHospital()
        {
            // Victor stands with the staff player in room 1, and ursula is in room 2, the
            // hospital.
            Entrar(1, "tomas", "victor");
            Entrar(2, "ursula");
            string Salida = Servidor.Capturar(() =>
            {
                Consola.Ejecutar("tomas say :activarbomba");
                Consola.Ejecutar("tomas say :activarbomba");
                // Moves the bomb timer to its last second. The 17.5 s sleep covers the 15-second
                // countdown that follows, with margin.
                Juego.AdmTiempos.TiemposActivos["bomba"].TiempoRestante = 1000;
                Thread.Sleep(17500);
            });
            bool VictorMuerto = Cliente("victor").GetRoleplay().Muerto;
            bool UrsulaMuerta = Cliente("ursula").GetRoleplay().Muerto;
            Salir("tomas", "ursula", "victor");

            // Both activations are announced, so the alert appears twice.
            Assert.Equal(2, Regex.Matches(Salida, "\\[tomas\\] alert: tomas: Active la bomba nuclear.").Count);
            Assert.Contains("[victor] whisper: [CNN] La bomba nuclear esta por explotar... (15 segundos)", Salida);
            Assert.Contains("[victor] alert: La bomba nuclear exploto y la radioactividad te afecto.", Salida);
            Assert.Contains("[ursula] whisper: [CNN] La bomba nuclear exploto y por suerte las defensas del hospital inpidieron que afectara.", Salida);
            // Two deaths are reported: tomas and victor, the two players in room 1. Ursula in the
            // hospital is spared.
            Assert.Contains("[ursula] whisper: [CNN] La empresa encargada de la planta nuclear anuncia 2 muertes a causar del percance nuclear.", Salida);
            Assert.True(VictorMuerto);
            Assert.False(UrsulaMuerta);
            Assert.False(Juego.EstadoBomba);
        }

        [Fact]
        public void LaPurgaLiberaPresosYAlCerrarPremiaSusPuntos()
        {
            // Victor starts arrested, so opening the purge must free him.
            Entrar(5, "tomas", "victor");
            Rol Victor = Cliente("victor").GetRoleplay();
            Victor.Arrestado = true;
            // Closing a purge that isn't open reaches the "closed" branch. The 12500 ms wait lets
            // the opening countdown finish.
            string Abierta = Servidor.Ejecutar(12500, "tomas say :cerrarpurga", "tomas say :abrirpurga");
            bool Purga = Juego.EstadoPurga;
            bool Arrestado = Victor.Arrestado;
            string Repetida = Servidor.Ejecutar("tomas say :abrirpurga");
            // A robbery during the purge pays 1 or 2 points, enough for the reward from 49.
            Victor.PuntosPurga = 49;
            // Closing with points above the threshold pays the reward and resets the points to 0.
            // The second close reaches the "closed" branch.
            string Cerrada = Servidor.Ejecutar("victor say :robar tomas", "tomas say :cerrarpurga", "tomas say :cerrarpurga");
            int Puntos = Victor.PuntosPurga;
            Salir("tomas", "victor");

            Assert.Contains("[tomas] whisper: La purga esta cerrada.", Abierta);
            Assert.Contains("[victor] whisper: La purga esta por comenzar.", Abierta);
            Assert.Contains("[victor] whisper: La purga esta activada, todo crimen es legal.", Abierta);
            Assert.True(Purga);
            Assert.False(Arrestado);
            Assert.Contains("[tomas] whisper: Ya esta en progreso el evento de purga.", Repetida);
            Assert.Contains("[victor] whisper: Un administrador termino el evento de purga!", Cerrada);
            Assert.Matches("puntos en la purga", Cerrada);
            Assert.Contains("[tomas] whisper: La purga esta cerrada.", Cerrada);
            Assert.Equal(0, Puntos);
            Assert.False(Juego.EstadoPurga);
        }

        [Fact]
        public void UnoVsUnoEmpiezaConDosYTerminaConUnGanador()
        {
            // The two players are in the 1vs1 room 1000. Tomas is in room 1, where :participar
            // finds no event.
            Entrar(1000, "ursula", "victor");
            Entrar(1, "tomas");
            // Ursula's second :participar reaches the "already in" branch. The 13000 ms wait lets
            // the round start.
            string Salida = Servidor.Ejecutar(13000, "tomas say :participar", "ursula say :participar", "victor say :participar", "ursula say :participar");
            // Victor logging out leaves ursula as the only player, so she wins within the 1500 ms
            // wait and the game is removed.
            string Fin = Servidor.Ejecutar(1500, "victor logout");
            bool SinEvento = Cliente("ursula").GetRoleplay().Evento == null;
            Salir("tomas", "ursula");

            Assert.Contains("[tomas] whisper: No hay eventos en esta sala.", Salida);
            Assert.Contains("[ursula] changes ursula: Jugando 1vs1.", Salida);
            Assert.Contains("[ursula] whisper: Ya estas en un evento de 1vs1.", Salida);
            Assert.Contains("[victor] whisper: ¡Comienza el juego!", Salida);
            Assert.Contains("[ursula] alert: ¡Felicidades! Ganaste la ronda.", Fin);
            Assert.Contains("[ursula] whisper: [1vs1] ursula gano la ronda.", Fin);
            Assert.True(SinEvento);
            Assert.False(AdmEventos.RunningGames.ContainsKey(Modo.UnoVsUno));
        }

        [Fact]
        public void NascarSumaALosQueParticipan()
        {
            // Both players are in room 1001. Victor's repeated :participar is rejected, so the
            // count stays at 2.
            Entrar(1001, "ursula", "victor");
            string Salida = Servidor.Ejecutar("ursula say :participar", "victor say :participar", "victor say :participar");
            Nascar Carrera = (Nascar)AdmEventos.GetGame(Modo.Nascar);
            int Jugadores = Carrera.GetPlayerCount();
            bool Unida = Cliente("ursula").GetRoleplay().Evento == Carrera;
            // Stopping the race must remove it from RunningGames, which is checked before Salir.
            Carrera.Stop();
            Assert.False(AdmEventos.RunningGames.ContainsKey(Modo.Nascar));
            Salir("ursula", "victor");

            Assert.Contains("[victor] changes ursula: Jugando Carreras Nascar.", Salida);
            Assert.Contains("[victor] whisper: Ya estas en un evento de nascar.", Salida);
            Assert.Equal(2, Jugadores);
            Assert.True(Unida);
        }

        [Fact]
        public void EventAlertAbreLaSalaAEventoHastaTerminarEvento()
        {
            Entrar(1001, "tomas");
            Entrar(1, "ursula");
            // The first :evento finds no event, and :eventalert without text shows its usage. Once
            // announced, "abc" is rejected and 1001 moves ursula there. Ending the event twice
            // reaches the "no event" branch.
            string Salida = Servidor.Ejecutar("ursula say :evento 1001", "tomas say :eventalert", "tomas say :eventalert Carrera de hoy",
                "ursula say :evento abc", "ursula say :evento 1001", "tomas say :terminarevento", "tomas say :terminarevento", "ursula enter 1", "ursula say :evento 1001");
            Salir("tomas", "ursula");

            Assert.Contains("[ursula] whisper: En esta sala no hay ningun evento", Salida);
            Assert.Contains("[tomas] whisper: Uso del comando :eventalert %texto%", Salida);
            Assert.Contains("<i>Carrera de hoy<br>", Salida);
            Assert.Contains("Para asistir al evento usa ':evento 1001'", Salida);
            Assert.Contains("[ursula] whisper: El evento no es valido.", Salida);
            Assert.Contains("[ursula] room: 1001 Pista Nascar", Salida);
            Assert.Contains("[tomas] whisper: El evento fue finalizado.", Salida);
            Assert.Contains("[tomas] whisper: En esta sala no hay ningun evento.", Salida);
            // Ending the event removes room 1001 from Juego.Eventos.
            Assert.DoesNotContain(1001, Juego.Eventos);
        }

        [Fact]
        public void UnEventoAutomaticoSeAnunciaUnaVezASuHora()
        {
            Entrar(1, "ursula");
            // Waits until the in-game second is 40 or less, so the hour and minute captured next
            // still hold for the 2.5 s window that follows.
            while (Tiempo.Rol_Segundos > 40)
            {
                Thread.Sleep(250);
            }
            // Schedules Nascar for the current in-game hour and minute, so it is due at once.
            EventosAutomaticos Programado = new EventosAutomaticos(Modo.Nascar, Tiempo.Rol_Horas, Tiempo.Rol_Minutos);
            string Salida = Servidor.Capturar(() =>
            {
                // The schedule is added and removed inside the capture, so every announcement it
                // causes is recorded. Single then proves the scheduler announced it only once
                // across repeated checks.
                AdmEventos.Programados.Add(Programado);
                Thread.Sleep(2500);
                AdmEventos.Programados.Remove(Programado);
            });
            Salir("ursula");

            Assert.Single(Regex.Matches(Salida, "\\[ursula\\] whisper: \\[CNN\\] Abrio el evento Nascar, ve a su sala y usa :participar."));
        }
    }
}
