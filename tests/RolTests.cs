/*
 * Drives the running server through Servidor's console lines and checks three things: the text
 * players received, the Rol objects of connected clients, and the database rows behind them. Each
 * test logs its players in, enters rooms by number, issues chat commands and logs them out again
 * before returning. Tests that depend on timers set the counters and call Execute directly inside
 * Capturar instead of waiting for them. All tests share one server started on first use, and the
 * assembly attribute in Servidor keeps them from running in parallel.
 */
using System.Threading;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Tiempo;
using Plus.HabboHotel.Roleplay.Tiempos;
using Xunit;
using static Plus.Tests.Servidor;

namespace Plus.Tests
{
    /// <summary>
    /// The roleplay player: what is loaded at login and saved at logout, the commands that show
    /// it, the cooldowns, hunger, levels and the game clock.
    /// </summary>
    public class RolTests
    {
        [Fact]
        public void YoMuestraLoCargadoDeLaBase()
        {
            // Every line runs inside one capture, so the logout output is also part of Salida. The
            // expected strings are what login loaded for ana.
            string Salida = Servidor.Ejecutar("login ana", "ana enter 1", "ana say :yo", "ana logout");

            Assert.Contains("Billetera: $500", Salida);
            Assert.Contains("Cuenta Bancaria: Visita el Banco", Salida);
            Assert.Contains("Botiquines: 2", Salida);
            Assert.Contains("- glock  con 36 balas totales", Salida);
            Assert.Contains("Desempleado", Salida);
        }

        [Fact]
        public void ElEmpleoYLaMafiaSeCarganAlEntrar()
        {
            // Contains searches the combined output of both :yo commands, so each expected line
            // may come from either player.
            string Salida = Servidor.Ejecutar("login carlos", "login bob", "carlos enter 2", "bob enter 2", "carlos say :yo", "bob say :yo", "carlos logout", "bob logout");

            Assert.Contains("Empleo: Policia", Salida);
            Assert.Contains("Puesto Empleo: Cadete", Salida);
            Assert.Contains("Cuenta Bancaria: $0", Salida);
            Assert.Contains("Mafia: Los Lobos", Salida);
            Assert.Contains("Mafia Puesto: Fundador", Salida);
        }

        [Fact]
        public void CiudadanoMuestraLaBilleteraSoloAlStaff()
        {
            // The logouts run in a separate call afterwards, which keeps their output out of
            // Salida. Both bob and carlos ask about ana, and only the carlos reply is expected to
            // show the wallet amount.
            string Salida = Servidor.Ejecutar("login ana", "login bob", "login carlos", "ana enter 2", "bob enter 2", "carlos enter 2", "bob say :ciudadano ana", "carlos say :ciudadano ana");
            Servidor.Ejecutar("ana logout", "bob logout", "carlos logout");

            Assert.Contains("[bob] motd:\nEstadisticas de ana:\n\nBilletera: Informacion no disponible", Salida);
            Assert.Contains("[carlos] motd:\nEstadisticas de ana:\n\nBilletera: $500", Salida);
        }

        [Fact]
        public void MochilaArmasYAutosListanLoQueTiene()
        {
            // eva is expected to own no weapons, which exercises the empty-list reply; it comes as
            // a whisper rather than a motd.
            string Salida = Servidor.Ejecutar("login ana", "login bob", "login eva", "ana enter 2", "bob enter 2", "eva enter 2", "ana say :mochila", "ana say :armas", "bob say :autos", "eva say :armas");
            Servidor.Ejecutar("ana logout", "bob logout", "eva logout");

            Assert.Contains("Botiquines: 2", Salida);
            Assert.Contains("[ana] motd:\n-- Tus armas --\n\n- glock\n- bate", Salida);
            Assert.Contains("Sedán Familiar - ¡Puedes usar en tu garage!", Salida);
            Assert.Contains("[eva] whisper: No tienes armas.", Salida);
        }

        [Fact]
        public void PreciosListaElCatalogoDeLaTienda()
        {
            // The same command is tried in two rooms. Room 1 is expected to list the catalogue,
            // and room 5 to give the no-price-list whisper.
            string Salida = Servidor.Ejecutar("login bob", "bob enter 1", "bob say :precios", "bob enter 5", "bob say :precios", "bob logout");

            Assert.Contains("[bob] motd:\n| glock\n- Tipo: Arma\n- Daño: 8 a 15", Salida);
            Assert.Contains("[bob] whisper: En esta sala no hay lista de precios.", Salida);
        }

        [Fact]
        public void TiemposConectadosSalasYMapaResponden()
        {
            string Salida = Servidor.Ejecutar("login ana", "login bob", "ana enter 8", "bob enter 8", "ana say :tiempos", "bob say :conectados", "bob say :salaid", "ana say :salasactivas", "ana say :mapa");
            Servidor.Ejecutar("ana logout", "bob logout");

            // The hour is read from the live Tiempo clock after the commands ran. Only the hour
            // and the colon are matched, so the minutes may have moved on.
            Assert.Contains("Hora: " + Tiempo.Rol_Horas + ":", Salida);
            Assert.Contains("No tienes ningun tiempo activo actualmente.", Salida);
            Assert.Contains("- ana\n- bob", Salida);
            Assert.Contains("[bob] whisper: La sala actual es 8", Salida);
            Assert.Contains("Banco: 2 usuarios en la sala.", Salida);
            Assert.Contains(" - [8]: Banco (2 Usuarios)", Salida);
        }

        [Fact]
        public void UnComandoRepetidoEsperaSusSegundos()
        {
            // The 5500 ms wait happens inside this capture, after the last command, so the :yo in
            // Despues runs only after that pause. The :yo sent right after :tiempos is the one
            // expected to be refused.
            string Salida = Servidor.Ejecutar(5500, "login bob", "bob enter 3", "bob say :tiempos", "bob say :yo");
            string Despues = Servidor.Ejecutar("bob say :yo", "bob logout");

            Assert.Contains("[bob] whisper: Relajate! [5/5]", Salida);
            Assert.Contains("[bob] motd:\nTus Estadisticas:", Despues);
        }

        [Fact]
        public void ElHambreBajaYSinComidaBajaLaVida()
        {
            Servidor.Ejecutar("login dani", "dani enter 3");
            Rol Dani = Cliente("dani").GetRoleplay();
            // The hunger timer is taken from the live dictionary so the test can drive it by hand.
            TiempoRol Hambre = Dani.AdmTiempos.TiemposActivos["hambre"];
            Dani.Hambre = 10;
            Dani.Vida = 50;

            // Setting TiempoCuenta to 299 before Execute forces a tick without waiting. Starting
            // from Hambre 10, the range 6 to 9 accepts a drop of 1 to 4.
            string Hambriento = Servidor.Capturar(() => { Hambre.TiempoCuenta = 299; Hambre.Execute(); });
            Assert.InRange(Dani.Hambre, 6, 9);
            Assert.Contains("[dani] whisper: Tienes mucha hambre ve a comer.", Hambriento);

            Dani.Hambre = 0;
            // With hunger at 0, two forced ticks should cost health instead. Starting from Vida
            // 50, the range 42 to 48 accepts a total loss of 2 to 8.
            string SinComida = Servidor.Capturar(() => { Hambre.TiempoCuenta = 299; Hambre.Execute(); Hambre.TiempoCuenta = 299; Hambre.Execute(); });
            Assert.InRange(Dani.Vida, 42, 48);
            Assert.Contains("[dani] whisper: Estas perdiendo salud por falta de comida.", SinComida);
            // The hunger timer must stay registered after health starts dropping.
            Assert.True(Dani.AdmTiempos.TiemposActivos.ContainsKey("hambre"));
            Servidor.Ejecutar("dani logout");
        }

        [Fact]
        public void LaExperienciaSubeElNivelEnSuUmbral()
        {
            Servidor.Ejecutar("login dani", "dani enter 3");
            GameClient Dani = Cliente("dani");
            Dani.GetRoleplay().Nivel = 1;
            Dani.GetRoleplay().Experiencia = 0;

            // Giving niveles[2] minus 1 points leaves the player one short of the level-2
            // threshold. If niveles[2] were 100, 99 points keep Nivel at 1, and the single point
            // added next reaches 100 and raises it to 2.
            NivelesRol.darExperiencia(Dani, NivelesRol.niveles[2] - 1);
            Assert.Equal(1, Dani.GetRoleplay().Nivel);
            string Salida = Servidor.Capturar(() => NivelesRol.darExperiencia(Dani, 1));
            Servidor.Ejecutar("dani logout");

            Assert.Equal(2, Dani.GetRoleplay().Nivel);
            Assert.Contains("shout dani: subio su nivel de jugador a 2*", Salida);
        }

        [Fact]
        public void LoCambiadoSigueTrasSalirYEntrar()
        {
            Servidor.Ejecutar("login dani");
            Rol Dani = Cliente("dani").GetRoleplay();
            Dani.Hambre = 42;
            Dani.Nivel = 3;
            Cliente("dani").GetHabbo().Credits = 777;
            // The counts are read before adding because the saved rows may carry values from
            // earlier runs. The assertions compare against these baselines plus the amounts added.
            int Muertes = Dani.CuentaEstadisticas(Rol.TipoEstadistica.Muertes);
            int Oro = Dani.MisObjetos(Rol.ObjetoMochila.Oro);
            Dani.AgregarEstadistica(Rol.TipoEstadistica.Muertes, 1);
            Dani.AgregarObjeto(Rol.ObjetoMochila.Oro, 2);
            Servidor.Ejecutar("dani logout", "login dani");
            // The client is looked up again because the new login gives a new session. Reading the
            // old Dani reference would not show what was loaded.
            Dani = Cliente("dani").GetRoleplay();

            Assert.Equal(42, Dani.Hambre);
            Assert.Equal(3, Dani.Nivel);
            Assert.Equal(777, Cliente("dani").GetHabbo().Credits);
            Assert.Equal(Muertes + 1, Dani.CuentaEstadisticas(Rol.TipoEstadistica.Muertes));
            Assert.Equal(Oro + 2, Dani.MisObjetos(Rol.ObjetoMochila.Oro));
            Servidor.Ejecutar("dani logout");
        }

        [Fact]
        public void UnJugadorNuevoRecibeSuFilaAlEntrar()
        {
            // Removing player 5's rows makes the next login take the new-player path. The expected
            // defaults are Nivel 1 and Hambre 100, and Consulta returns the row count as the
            // string "1".
            Servidor.Consulta("DELETE FROM rol_usuarios WHERE id = 5");
            Servidor.Consulta("DELETE FROM rol_estadisticas WHERE id = 5");
            Servidor.Ejecutar("login eva");

            Assert.Equal(1, Cliente("eva").GetRoleplay().Nivel);
            Assert.Equal(100, Cliente("eva").GetRoleplay().Hambre);
            Assert.Equal("1", Servidor.Consulta("SELECT COUNT(*) FROM rol_usuarios WHERE id = 5"));
            Servidor.Ejecutar("eva logout");
        }

        [Fact]
        public void ElRelojAvanzaYSeGuarda()
        {
            string Antes = Servidor.Consulta("SELECT CONCAT(rol_hours, ':', rol_minutes) FROM rol_tiempo");
            string Ahora = Antes;
            // Polls up to 40 times at 500 ms intervals, about 20 s in all, and stops as soon as
            // the saved clock differs from the first read.
            for (int i = 0; i < 40 && Ahora == Antes; i++)
            {
                Thread.Sleep(500);
                Ahora = Servidor.Consulta("SELECT CONCAT(rol_hours, ':', rol_minutes) FROM rol_tiempo");
            }

            Assert.NotEqual(Antes, Ahora);
            // The saved time must match the in-memory clock joined with a colon.
            Assert.Equal(Tiempo.Rol_Horas + ":" + Tiempo.Rol_Minutos, Ahora);

            // The lighting pass dims the street's lamp and leaves the one of Ana's house alone.
            Servidor.Consulta("INSERT INTO items (id, base_item, room_id) VALUES (99001, 1805, 3), (99002, 1805, 1100)");
            Servidor.Consulta("INSERT INTO room_items_moodlight (item_id, preset_one) VALUES (99001, '#FF0000,200,0'), (99002, '#FF0000,200,0')");
            // Item 99001 sits in room 3 and item 99002 in room 1100, and both start from the same
            // preset. After the call, only the first is expected to read #000000,60,0.
            EstadoDias.CambiarInterruptores(1, "#000000", 60, false);
            string Lamparas = Servidor.Consulta("SELECT GROUP_CONCAT(preset_one ORDER BY item_id SEPARATOR ' ') FROM room_items_moodlight WHERE item_id IN (99001, 99002)");
            // The test rows are deleted before the assertion, so a mismatch still leaves both
            // tables as they were.
            Servidor.Consulta("DELETE FROM items WHERE id IN (99001, 99002)");
            Servidor.Consulta("DELETE FROM room_items_moodlight WHERE item_id IN (99001, 99002)");
            Assert.Equal("#FF0000,200,0 #000000,60,0", Lamparas);
        }
    }
}
