/*
 * Plays the job and mafia commands through the shared test server with pablo (900), rosa (901) and
 * sergio (902). Each test first calls Preparar, which rewrites their job, mafia and credit columns
 * so runs start from known rows. Commands are then sent as text, and the output, in-memory state
 * and rows are checked. EjecutarHasta is used where a fixed delay is not enough. Timers are driven
 * directly, either finished with Terminar or executed by hand, and some tests put shared rows and
 * game state back afterwards.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Mafias;
using Plus.HabboHotel.Roleplay.Tiempos;
using Xunit;
using static Plus.Tests.Servidor;

namespace Plus.Tests
{
    /// <summary>
    /// Jobs and companies (hiring, shifts and pay, sanctions, ranks), the cash truck, fishing,
    /// fires and firefighters, mafias and territories, played by pablo, rosa and sergio.
    /// </summary>
    public class EmpleosMafiasTests
    {
        /// <summary>
        /// Runs the lines and waits for the condition, giving back what the players received.
        /// </summary>
        private static string EjecutarHasta(System.Func<bool> Condicion, params string[] Lineas)
        {
            // The capture surrounds both the commands and the wait, so output produced while Hasta
            // is waiting is included as well.
            return Servidor.Capturar(() =>
            {
                foreach (string Linea in Lineas)
                {
                    Consola.Ejecutar(Linea);
                }
                Hasta(Condicion);
            });
        }

        /// <summary>
        /// The players as the data has them: Pablo manages Valores Seguros and founded Los
        /// Halcones, Sergio is a firefighter; Rosa, unless told otherwise, has no job and no mafia.
        /// </summary>
        private static void Preparar(int RosaEmpleo = 0, int RosaMafia = 0)
        {
            // Pablo (900) gets job 900 rank 3 and mafia 900 rank 2; Sergio (902) gets job 901 rank
            // 1 and no mafia.
            Servidor.Consulta("UPDATE rol_usuarios SET id_empleo = 900, id_empleo_puesto = 3, id_mafia = 900, id_mafia_puesto = 2 WHERE id = 900");
            Servidor.Consulta("UPDATE rol_usuarios SET id_empleo = 901, id_empleo_puesto = 1, id_mafia = 0, id_mafia_puesto = 0 WHERE id = 902");
            // Rosa's ranks are 1 only where an id is given: Preparar(900) gives job 900 rank 1 and
            // mafia 0 rank 0.
            Servidor.Consulta("UPDATE rol_usuarios SET id_empleo = " + RosaEmpleo + ", id_empleo_puesto = " + (RosaEmpleo > 0 ? 1 : 0) +
                ", id_mafia = " + RosaMafia + ", id_mafia_puesto = " + (RosaMafia > 0 ? 1 : 0) + " WHERE id = 901");
            // Only Pablo and Sergio get 5000 credits; Rosa's are left as they are.
            Servidor.Consulta("UPDATE users SET credits = 5000 WHERE id IN (900, 902)");
        }

        [Fact]
        public void ContratarYUnTurnoPagado()
        {
            Preparar();
            // Without a job and rank the hire shows usage; 900 1 hires Rosa as Chofer. The wait
            // holds until her trabajo timer has counted to at least 2, so the shift is running
            // before :tiempos reports 10 minutes to pay.
            string Salida = EjecutarHasta(() => Temporizador("rosa", "trabajo").TiempoCuenta >= 2, "login pablo", "login rosa", "pablo enter 24", "rosa enter 24",
                "pablo say :contratar rosa", "pablo say :contratar rosa 900 1", "rosa say :trabajar");
            Salida += Servidor.Ejecutar("rosa say :tiempos");

            Assert.Contains("[pablo] whisper: Uso del comando - :contratar %usuario% %empleo% %puesto%", Salida);
            Assert.Contains("[rosa] whisper: Acabas de ser contratado en Valores Seguros - Chofer", Salida);
            Assert.Contains("[pablo] shout rosa: comenzo a trabajar de Chofer*", Salida);
            Assert.Contains("[rosa] look: hr-100-61.hd-180-1.ch-210-66.lg-270-82.sh-290-80.ch-3030-64.lg-3023-64\n", Salida);
            Assert.Contains("\n10 minutos para recibir tu paga.", Salida);
            Assert.Equal("900", Servidor.Consulta("SELECT id_empleo FROM rol_usuarios WHERE id = 901"));

            int Creditos = Cliente("rosa").GetHabbo().Credits;
            // Finishing the trabajo timer pays 30 and starts a new shift; the credits column read
            // after logout must equal the wallet before payment plus 30.
            string Pago = Terminar(Temporizador("rosa", "trabajo"));
            Servidor.Ejecutar("rosa logout", "pablo logout");

            Assert.Contains("[rosa] whisper: Recibiste tu pago de 30 y comenzaste un nuevo turno de trabajo", Pago);
            Assert.Equal((Creditos + 30).ToString(), Servidor.Consulta("SELECT credits FROM users WHERE id = 901"));
            // Leaving ends the shift: her own look and motto are saved, not the work clothes.
            Assert.Equal("Ciudadano", Servidor.Consulta("SELECT motto FROM users WHERE id = 901"));
        }

        [Fact]
        public void LaSancionTerminaElTurnoYRenunciarDejaSinEmpleo()
        {
            Preparar(900);
            // The wait ends once the 1 minute sanction has stopped Rosa working, and a new
            // :trabajar is then refused.
            string Salida = EjecutarHasta(() => !Cliente("rosa").GetRoleplay().Trabajando, "login pablo", "login rosa", "pablo enter 24", "rosa enter 24",
                "rosa say :trabajar", "pablo say :sancionar rosa 1");
            Salida += Servidor.Ejecutar("rosa say :trabajar");
            Rol Rosa = Cliente("rosa").GetRoleplay();
            // Forcing the sancion timer to finish lifts the sanction, and resigning sets id_empleo
            // back to 0.
            Salida += Terminar(Temporizador("rosa", "sancion"));
            Salida += Servidor.Ejecutar("rosa say :renunciar", "rosa logout", "pablo logout");

            Assert.Contains("[rosa] whisper: Fuiste sancionado durante 1 minutos.", Salida);
            Assert.Contains("[pablo] shout rosa: dejo de trabajar*", Salida);
            Assert.Contains("[rosa] whisper: No puedes hacer esto ahora.", Salida);
            Assert.Contains("[rosa] whisper: Tu sancion a terminado.", Salida);
            Assert.False(Rosa.Sancionado);
            Assert.Contains("[pablo] shout rosa: renuncio a su empleo de Chofer*", Salida);
            Assert.Equal("0", Servidor.Consulta("SELECT id_empleo FROM rol_usuarios WHERE id = 901"));
        }

        [Fact]
        public void PuestoCambiaElRangoSinCortarElTurnoYDespedirLoQuita()
        {
            Preparar(900);
            // Moving Rosa to rank 2 renames her post to Supervisor while her shift and trabajo
            // timer keep going, and the new rank is stored at once.
            string Salida = Servidor.Ejecutar(1500, "login pablo", "login rosa", "pablo enter 24", "rosa enter 24", "rosa say :trabajar", "pablo say :puesto rosa 2");
            Rol Rosa = Cliente("rosa").GetRoleplay();

            Assert.Contains("[rosa] shout pablo: cambio el puesto de rosa a Supervisor*", Salida);
            Assert.Equal("Supervisor", Rosa.Empresa.PuestoNombre);
            Assert.True(Rosa.Trabajando);
            Assert.True(Rosa.AdmTiempos.TiemposActivos.ContainsKey("trabajo"));
            Assert.Equal("2", Servidor.Consulta("SELECT id_empleo_puesto FROM rol_usuarios WHERE id = 901"));

            // Rosa is offline now: the firing is written to her row.
            Salida = Servidor.Ejecutar("rosa logout", "pablo say :despedir rosa", "pablo logout");
            Assert.Contains("[pablo] shout pablo: despidio a rosa del empleo*", Salida);
            Assert.Equal("0", Servidor.Consulta("SELECT id_empleo FROM rol_usuarios WHERE id = 901"));
        }

        [Fact]
        public void EmpresasMisComandosEmpleadosYLaRadioDeBomberos()
        {
            Preparar(900);
            // Rosa is not working, so :empleados is refused. :empresas still lists company 900 and
            // :miscomandos lists her job's commands. Sergio starts work in room 901, and his radio
            // message reaches him as well.
            string Salida = Servidor.Ejecutar("login rosa", "login sergio", "rosa enter 24", "sergio enter 901", "rosa say :empleados", "rosa say :empresas",
                "rosa say :miscomandos", "sergio say :trabajar", "sergio say :radio Fuego en el muelle");
            GameClient Sergio = Cliente("sergio");

            Assert.Contains("[rosa] whisper: Debes estar trabajando para hacer esto.", Salida);
            Assert.Contains(" - [900] Valores Seguros | Sala: 24,900\n", Salida);
            Assert.Contains("[rosa] motd:\n- Tus Comandos de Trabajo -\n\n:cargar\n:descargar\n", Salida);
            Assert.Contains("[sergio] whisper: [Radio Bomberos] sergio: Fuego en el muelle", Salida);
            // Sergio is in the firefighter list while working and is gone from it after logout.
            Assert.Contains(Sergio, Juego.EmpBombero);

            Servidor.Ejecutar("rosa logout", "sergio logout");
            Assert.DoesNotContain(Sergio, Juego.EmpBombero);
        }

        [Fact]
        public void ElCamionDeValoresSeCargaYSeEntrega()
        {
            Preparar(900);
            // Loading before getting into the truck is refused. Using item 90000 puts Rosa in the
            // Camioneta de Valores, and she loads it. Unloading in room 24 is refused and names
            // room 900 as the destination.
            string Salida = Servidor.Ejecutar("login rosa", "rosa enter 24", "rosa say :trabajar", "rosa say :cargar", "rosa use 90000", "rosa say :cargar", "rosa say :descargar");
            int Creditos = Cliente("rosa").GetHabbo().Credits;
            Salida += Servidor.Ejecutar("rosa enter 900", "rosa say :descargar");
            // The pay for the delivery in room 900 is the difference in credits, expected between
            // 500 and 8000.
            int Ganado = Cliente("rosa").GetHabbo().Credits - Creditos;
            string Fin = Servidor.Ejecutar("rosa logout");

            Assert.Contains("[rosa] whisper: Necesitas ir por el camion de carga primero.", Salida);
            Assert.Contains("[rosa] shout rosa: se sube al auto oficial (Camioneta de Valores)*", Salida);
            Assert.Contains("[rosa] shout rosa: carga su camion con ", Salida);
            Assert.Contains("[rosa] whisper: Esta no es la sala de entrega, tu destino es la 900", Salida);
            Assert.Contains("[rosa] shout rosa: llego a su destino y descargo ", Salida);
            Assert.InRange(Ganado, 500, 8000);
            // The shift ends as she leaves, and the truck is parked with it.
            Assert.Contains("[rosa] shout rosa: dejo de trabajar*", Fin);
            Assert.DoesNotContain("No estas conduciendo.", Fin);
        }

        [Fact]
        public void UnIncendioEmpiezaYUnBomberoLoApaga()
        {
            Preparar();
            // Sergio starts work and tries the hose, and using item 90001 puts him in the fire
            // truck.
            string Salida = Servidor.Ejecutar("login sergio", "sergio enter 901", "sergio say :trabajar", "sergio say :manguera", "sergio use 90001");
            // The game's incendio timer is taken from the shared timer manager so it can be run by
            // hand.
            TiempoSistema Programador = Juego.AdmTiempos.TiemposActivos["incendio"];
            // A drawn room that is the hospital, or no room, only restarts the count.
            Salida += Servidor.Capturar(() =>
            {
                // Each pass sets TiempoRestante to 1000 and runs Execute once, up to 50 times,
                // until a fire starts. The fire is announced to the working firefighter and starts
                // an incendiosala timer.
                for (int i = 0; i < 50 && !Juego.Incendio; i++)
                {
                    Programador.TiempoRestante = 1000;
                    Programador.Execute();
                }
            });
            Assert.True(Juego.Incendio);
            Assert.Contains("[sergio] whisper: [CNN] Hay un incendio en la sala", Salida);
            Assert.Contains("[sergio] whisper: [Radio Bomberos] Se reporta un incendio en la sala", Salida);
            Assert.True(Juego.AdmTiempos.TiemposActivos.ContainsKey("incendiosala"));

            Salida += Servidor.Ejecutar("sergio enter " + Juego.IncendioId, "sergio say :manguera");
            TiempoRol Manguera = Temporizador("sergio", "manguera");
            // With the fire level at 50 and the hose count pushed to 9, one Execute is run and the
            // test waits for the fire to go out, after which IncendioId is 0.
            Juego.IncendioNivel = 50;
            Salida += Servidor.Capturar(() => { Manguera.TiempoCuenta = 9; Manguera.Execute(); Hasta(() => !Juego.Incendio); });
            Servidor.Ejecutar("sergio logout");

            Assert.Contains("[sergio] whisper: Necesitas estar en una ambulancia para trasladar a alguien.", Salida);
            Assert.Contains("[sergio] shout sergio: se sube al auto oficial (Camion de Bomberos)*", Salida);
            Assert.Contains("[sergio] shout sergio: baja del camion y prepara la manguera*", Salida);
            Assert.Contains("con el agua de la manguera logra reducir", Salida);
            Assert.Contains("fue controlado.", Salida);
            Assert.False(Juego.Incendio);
            Assert.Equal(0, Juego.IncendioId);
        }

        [Fact]
        public void PescarConLaCanaJuntoAlAgua()
        {
            Preparar();
            // :pescar with no rod equipped is refused; the item under key 3 is then equipped.
            string Salida = Servidor.Ejecutar("login sergio", "sergio enter 903", "sergio say :pescar");
            Rol Sergio = Cliente("sergio").GetRoleplay();
            Sergio.ArmaEquipada = Sergio.MisArmas[3];
            // Walking is refused and leaves no fishing behind.
            Salida += Servidor.Ejecutar("sergio walk 2 2", "sergio say :pescar");
            // While walking, :pescar is refused and sets neither Pescando nor a pesca timer.
            Assert.False(Sergio.Pescando);
            Assert.False(Sergio.AdmTiempos.TiemposActivos.ContainsKey("pesca"));
            // The way to the shore crosses the water, and the lake lets go once off it.
            Hasta(() => !Cliente("sergio").GetRoomUser().IsWalking && !Sergio.Lago);

            // Once the walk has ended and Lago is false, :pescar starts fishing along with its
            // pesca timer.
            Salida += Servidor.Ejecutar("sergio say :pescar");
            Assert.True(Sergio.Pescando);
            Assert.True(Sergio.AdmTiempos.TiemposActivos.ContainsKey("pesca"));
            Servidor.Ejecutar("sergio logout");

            Assert.Contains("[sergio] whisper: Necesitas tener equipada una caña de pescar.", Salida);
            Assert.Contains("[sergio] whisper: No puedes pescar en estos momentos.", Salida);
            Assert.DoesNotContain("dejo de pescar", Salida);
            Assert.Contains("[sergio] shout sergio: comenzo a pescar*", Salida);
        }

        [Fact]
        public void UnMiembroSeInvitaAsciendeBajaYSeExpulsa()
        {
            Preparar();
            // Inviting without a name shows usage; Rosa accepts and joins Los Halcones at rank 1.
            string Salida = Servidor.Ejecutar("login pablo", "login rosa", "pablo enter 1", "rosa enter 1", "pablo say :invitarmafia", "pablo say :invitarmafia rosa", "rosa say :aceptar");

            Assert.Contains("[pablo] whisper: Uso del comando - :invitarmafia %usuario%", Salida);
            Assert.Contains("[rosa] whisper: pablo te invito a unirte a la mafia Los Halcones, usa :aceptar para unirte o ignora este mensaje.", Salida);
            Assert.Contains("[pablo] shout rosa: se unio a la mafia Los Halcones*", Salida);
            Assert.Equal("900 1", Servidor.Consulta("SELECT CONCAT(id_mafia, ' ', id_mafia_puesto) FROM rol_usuarios WHERE id = 901"));

            // Rosa, at rank 1, cannot promote. Pablo, at rank 2, moves her to rank 2, :bajarmafia
            // takes her back to 1, and expelling clears both columns.
            Salida = Servidor.Ejecutar("rosa say :ascendermafia pablo", "pablo say :ascendermafia rosa");
            Assert.Contains("[rosa] whisper: No puedes ascender a usuarios de la mafia.", Salida);
            Assert.Contains("[rosa] whisper: Fuiste ascendido en la mafia.", Salida);
            Assert.Equal("2", Servidor.Consulta("SELECT id_mafia_puesto FROM rol_usuarios WHERE id = 901"));

            Salida = Servidor.Ejecutar("pablo say :bajarmafia rosa");
            Assert.Contains("[rosa] whisper: Fuiste bajado en la mafia.", Salida);
            Assert.Equal("1", Servidor.Consulta("SELECT id_mafia_puesto FROM rol_usuarios WHERE id = 901"));

            Salida = Servidor.Ejecutar("pablo say :expulsarmafia rosa", "rosa logout", "pablo logout");
            Assert.Contains("[pablo] whisper: Expulsaste a rosa de la mafia.", Salida);
            Assert.Equal("0 0", Servidor.Consulta("SELECT CONCAT(id_mafia, ' ', id_mafia_puesto) FROM rol_usuarios WHERE id = 901"));
        }

        [Fact]
        public void MafiaChatMafiaYSalirMafia()
        {
            Preparar(0, 900);
            // The mafia's points are set to 35 for this test and back to 0 afterwards; with 35
            // points the mafia reports level 1.
            Servidor.Consulta("UPDATE rol_mafias SET puntos = 35 WHERE id = 900");
            // After :salirmafia, Rosa's own :chatmafia is refused.
            string Salida = Servidor.Ejecutar("login pablo", "login rosa", "pablo enter 1", "rosa enter 1", "pablo say :mafia", "pablo say :chatmafia Reunion en el muelle",
                "rosa say :salirmafia", "rosa say :chatmafia hola", "rosa logout", "pablo logout");
            Servidor.Consulta("UPDATE rol_mafias SET puntos = 0 WHERE id = 900");

            Assert.Contains("[pablo] whisper: Tu mafia tiene 0 muertes, 0 asesinatos, 35 puntos y es nivel 1.", Salida);
            Assert.Contains("[rosa] whisper: [Radio Mafia] pablo: Reunion en el muelle", Salida);
            Assert.Contains("[rosa] whisper: Salites de la mafia.", Salida);
            Assert.Contains("[rosa] whisper: No perteneces a ninguna mafia.", Salida);
            Assert.Equal("0", Servidor.Consulta("SELECT id_mafia FROM rol_usuarios WHERE id = 901"));
        }

        [Fact]
        public void QuienSeQuedaEnElLagoMuereYQuienSaleVive()
        {
            Preparar();
            // Sergio walks to (1,1) and Rosa to (2,2); the wait needs Rosa at x 2 and Sergio in
            // the lake.
            Servidor.Ejecutar("login sergio", "login rosa", "sergio enter 903", "rosa enter 903", "sergio walk 1 1", "rosa walk 2 2");
            Assert.True(Hasta(() => Cliente("rosa").GetRoomUser().X == 2 && Cliente("sergio").GetRoleplay().Lago));
            // Finishing Sergio's lago timer kills him by shark, while Rosa's lago timer goes away
            // once she is off the water. Sergio is revived before logout so he is saved alive.
            string Muerte = Terminar(Temporizador("sergio", "lago"));
            bool RosaSalio = Hasta(() => !Cliente("rosa").GetRoleplay().AdmTiempos.TiemposActivos.ContainsKey("lago"));
            Rol Rosa = Cliente("rosa").GetRoleplay();
            Cliente("sergio").GetRoleplay().Muerto = false;
            Cliente("sergio").GetRoleplay().Vida = 100;
            Servidor.Ejecutar("rosa logout", "sergio logout");

            Assert.Contains("[rosa] shout sergio: murio por que un tiburon se lo comio :c*", Muerte);
            Assert.True(RosaSalio);
            Assert.False(Rosa.Muerto);
        }

        [Fact]
        public void CrearMafiaAbreLaVentanaYEliminarMafiaLaBorra()
        {
            Preparar();
            // Rosa lacks the $2,500 and level 2. Sergio, holding 5000 from Preparar, gets the
            // group creation window, whose answer is then given directly to CrearMafia.
            string Salida = Servidor.Ejecutar("login rosa", "login sergio", "rosa enter 1", "sergio enter 1", "rosa say :crearmafia", "sergio say :crearmafia");
            // The page's window answers with the gang's name, badge and colours.
            Mafias.CrearMafia(Cliente("sergio"), "Los Bomberos", "b0103X", "b0103X", "#ff0000", "#00ff00", true);
            // The new gang is found by its founder, 902.
            string Id = Servidor.Consulta("SELECT id FROM rol_mafias WHERE fundador = 902");
            // The deletion is waited on until the gang's row is gone; its ranks and Sergio's
            // id_mafia are then checked to be cleared too.
            Salida += EjecutarHasta(() => Servidor.Consulta("SELECT COUNT(*) FROM rol_mafias WHERE id = " + Id) == "0", "sergio say :eliminarmafia");
            Servidor.Ejecutar("rosa logout", "sergio logout");

            Assert.Contains("[rosa] whisper: Necesitas $2,500 billetes y ser nivel 2 minimo.", Salida);
            Assert.Contains("[sergio] group creation, rooms: ", Salida);
            Assert.NotNull(Id);
            Assert.Contains("[rosa] shout sergio: elimino la mafia Los Bomberos*", Salida);
            Assert.Equal("0", Servidor.Consulta("SELECT COUNT(*) FROM rol_mafias WHERE id = " + Id));
            Assert.Equal("0", Servidor.Consulta("SELECT COUNT(*) FROM rol_mafias_puestos WHERE mafia_id = " + Id));
            Assert.Equal("0", Servidor.Consulta("SELECT id_mafia FROM rol_usuarios WHERE id = 902"));
        }

        [Fact]
        public void UnTerritorioSeCapturaSobreSuBandera()
        {
            Preparar();
            // :territorio away from the flag is refused. At (2,2) it starts, and finishing the
            // timer gives room 902 to mafia 900.
            string Salida = Servidor.Ejecutar("login pablo", "pablo enter 902", "pablo say :territorio", "pablo walk 2 2");
            Hasta(() => Cliente("pablo").GetRoomUser().X == 2 && Cliente("pablo").GetRoomUser().Y == 2);
            Salida += Servidor.Ejecutar("pablo say :territorio");
            Salida += Terminar(Temporizador("pablo", "territorio"));
            string Dueno = Servidor.Consulta("SELECT mafia_id FROM rol_territorios WHERE sala_id = 902");
            Salida += Servidor.Ejecutar("pablo say :territorios", "pablo logout");
            // The territory's owner and the mafia's achievements are reset, and only then is
            // AdmTerritorios.Init run again, so it reads the rows with no owner.
            Servidor.Consulta("UPDATE rol_territorios SET mafia_id = 0 WHERE sala_id = 902");
            Servidor.Consulta("DELETE FROM rol_mafias_logros WHERE mafia = 900");
            AdmTerritorios.Init();

            Assert.Contains("[pablo] whisper: No te encuentras en la posicion correcta.", Salida);
            Assert.Contains("[pablo] shout pablo: comenzo a capturar el territorio*", Salida);
            Assert.Contains("[pablo] shout pablo: capturo el territorio Callejon en nombre de Los Halcones *", Salida);
            Assert.Equal("900", Dueno);
            Assert.Contains("Callejon [Sala: 902] Dominada por : Los Halcones\n", Salida);
        }
    }
}
