/*
 * Drives the game from text lines, one player action per line. Ejecutar splits each line into at
 * most three words. It stops on "quit", sends "login NAME" to Conectar, and hands any other line
 * of two or more words to Accion as name, verb and rest. Accion finds the connected client by
 * username and handles "enter" and "logout" without needing a room, but it requires a room user
 * for "walk", "say" and "use". Text sent with "say" first passes through the chat command parser,
 * and "use" picks the double-click behaviour from Interactores by the item's interaction type.
 */
using System;
using System.Collections.Generic;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Items.Interactor;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Rooms.AI;
using Plus.HabboHotel.Rooms.AI.Types;
using Plus.HabboHotel.Rooms.Chat.Commands;
using Plus.HabboHotel.Rooms.Chat.Commands.Events;
using Plus.HabboHotel.Rooms.Chat.Commands.Roleplay;
using Plus.HabboHotel.Rooms.Chat.Commands.User;

namespace Plus
{
    /// <summary>
    /// Cada línea es una acción de un jugador:
    /// "login NOMBRE", "NOMBRE enter SALA", "NOMBRE walk X Y", "NOMBRE say TEXTO",
    /// "NOMBRE use OBJETO", "NOMBRE logout" y "quit".
    /// </summary>
    public static class Consola
    {
        /// <summary>
        /// Lo que hace un doble clic en un objeto, según su tipo de interacción.
        /// </summary>
        public static Dictionary<InteractionType, IFurniInteractor> Interactores = new Dictionary<InteractionType, IFurniInteractor>
        {
            { InteractionType.DEFAULT, new InteractorSwitch() },
            { InteractionType.LETRERO, new InteractorLetrero() },
            { InteractionType.CAJERO, new InteractorCajero() },
            { InteractionType.MINA, new InteractorMina() },
            { InteractionType.TRAGAMONEDAS, new InteractorTragaMonedas() },
            { InteractionType.CAJAS, new InteractorCajas() },
            { InteractionType.ENERGIA, new InteractorEnergia() },
            { InteractionType.PIEDRA, new InteractorPiedra() },
            { InteractionType.CULTIVO, new InteractorCultivo() },
            { InteractionType.AVION, new InteractorAvion() },
            { InteractionType.BASURA, new InteractorBasura() },
            { InteractionType.OBJETO_ROBADO, new InteractorObjetoRobado() },
            { InteractionType.CAMION, new InteractorCamion() }
        };

        /// <summary>
        /// La inteligencia de cada bot de la tabla bots, según su ai_type.
        /// </summary>
        public static Dictionary<string, Func<int, BotAI>> Bots = new Dictionary<string, Func<int, BotAI>>
        {
            { "tienda", VirtualId => new TiendaBot(VirtualId) },
            { "pescador", VirtualId => new PescadorBot(VirtualId) }
        };

        /// <summary>
        /// Binds each word a player types as a chat command to a fresh handler instance. The key is
        /// the word, not the class name, so "aceptar" runs ComprarComando, "vendercasa" runs
        /// VenderTerrenoComando and "drogarse" runs UsarDrogaComando. The calls are kept in
        /// alphabetical order of the words, so a new command goes in its place in the list.
        /// </summary>
        public static void RegistrarComandos(CommandManager Comandos)
        {
            Comandos.Register("abrazo", new AbrazoComando());
            Comandos.Register("abrirpurga", new AbrirPurgaComando());
            Comandos.Register("aceptar", new ComprarComando());
            Comandos.Register("activarbomba", new ActivarBombaComando());
            Comandos.Register("actualizarusuario", new ActualizarUsuarioComando());
            Comandos.Register("alertahotel", new AlertaHotelComando());
            Comandos.Register("ambulancia", new AmbulanciaComando());
            Comandos.Register("anclar", new AnclajeComandos());
            Comandos.Register("apoyo", new ApoyoComando());
            Comandos.Register("armas", new ArmasComando());
            Comandos.Register("arrestar", new ArrestarComando());
            Comandos.Register("arrestostaff", new ArrestoStaffComando());
            Comandos.Register("ascendermafia", new SubirMafiaComando());
            Comandos.Register("atacar", new AtacarComando());
            Comandos.Register("ataqueavion", new AvionAtaqueComando());
            Comandos.Register("aterrizar", new AterrizarComando());
            Comandos.Register("autografo", new AutografoComando());
            Comandos.Register("autos", new AutosComando());
            Comandos.Register("autosuario", new AutosUsuarioComando());
            Comandos.Register("aviondisparar", new AvionDispararComando());
            Comandos.Register("bajarmafia", new BajarMafiaComando());
            Comandos.Register("besar", new BesarComando());
            Comandos.Register("bloquear", new BloquearComando());
            Comandos.Register("bofetada", new BofetadaComando());
            Comandos.Register("buscados", new BuscadosComando());
            Comandos.Register("buscar", new BuscarComando());
            Comandos.Register("cajamasiva", new CajaMasivaComando());
            Comandos.Register("cambiarcolor", new CambiarColorComando());
            Comandos.Register("cambiarmodo", new ModoComando());
            Comandos.Register("cambiarmoneda", new CambiarMonedaComando());
            Comandos.Register("cambiarpuesto", new CambiarPuestoComando());
            Comandos.Register("cancelarventaterreno", new CancelarVentaTerrenoComando());
            Comandos.Register("cargar", new CargarComando());
            Comandos.Register("cerrarpurga", new CerrarPurgaComando());
            Comandos.Register("chatmafia", new ChatMafiaComando());
            Comandos.Register("ciudadano", new CiudadanoComando());
            Comandos.Register("cnn", new CNNComando());
            Comandos.Register("colorarma", new ColorArmaComando());
            Comandos.Register("comer", new ComerComando());
            Comandos.Register("comprararma", new ComprarArmaComando());
            Comandos.Register("comprararmamento", new ComprarArmamentoComando());
            Comandos.Register("comprarauto", new ComprarAutoComando());
            Comandos.Register("compraravion", new ComprarAvionComando());
            Comandos.Register("comprarmedicina", new ComprarMedicinaComando());
            Comandos.Register("comprarmunicion", new ComprarMunicionComando());
            Comandos.Register("comprarproteccion", new ComprarProteccionComando());
            Comandos.Register("comprartienda", new ComprarTiendaComando());
            Comandos.Register("conducir", new ConducirComando());
            Comandos.Register("conectados", new ConectadosComando());
            Comandos.Register("contratar", new ContratarComando());
            Comandos.Register("correr", new CorrerComando());
            Comandos.Register("crearmafia", new CrearMafiaComando());
            Comandos.Register("curar", new CurarComando());
            Comandos.Register("dar", new DarComando());
            Comandos.Register("dararma", new DarArmaComando());
            Comandos.Register("darauto", new DarAutoComando());
            Comandos.Register("daravion", new DarAvionComando());
            Comandos.Register("darcaja", new DarCajaComando());
            Comandos.Register("darestadistica", new DarEstadisticaComando());
            Comandos.Register("darmunicion", new DarMunicionComando());
            Comandos.Register("decisionjuicio", new DecisionJuicioComando());
            Comandos.Register("dejaratacar", new DejarAtacarComando());
            Comandos.Register("dejarpasear", new MascotaDejarPasearComando());
            Comandos.Register("depositar", new DepositarComando());
            Comandos.Register("desbloquear", new DesbloquearComando());
            Comandos.Register("descargar", new DescargarComando());
            Comandos.Register("desparalizar", new DesparalizarComando());
            Comandos.Register("despedir", new DespedirComando());
            Comandos.Register("devolverauto", new DevolverAutoComando());
            Comandos.Register("disparar", new DispararComando());
            Comandos.Register("drogarse", new UsarDrogaComando());
            Comandos.Register("eliminarbuscado", new EliminarBuscadoComando());
            Comandos.Register("eliminarmafia", new EliminarMafiaComando());
            Comandos.Register("empleados", new EmpleadosComando());
            Comandos.Register("empresas", new EmpresasComando());
            Comandos.Register("entrenar", new EntrenarComando());
            Comandos.Register("enviarsala", new EnviarSalaoComando());
            Comandos.Register("enviarusuario", new EnviarUsuarioComando());
            Comandos.Register("escoltar", new EscoltarComando());
            Comandos.Register("escupir", new EscupirComando());
            Comandos.Register("esposar", new EsposarComando());
            Comandos.Register("estacionarse", new EstacionarseComando());
            Comandos.Register("estado", new EstadosComando());
            Comandos.Register("eventalert", new EventAlertCommand());
            Comandos.Register("evento", new EventoComando());
            Comandos.Register("expulsarmafia", new ExpulsarMafiaComando());
            Comandos.Register("fianza", new FianzaComando());
            Comandos.Register("filtro", new FiltroComando());
            Comandos.Register("fuga", new FugaComando());
            Comandos.Register("garage", new GarageComando());
            Comandos.Register("gasbomba", new BombaGasComando());
            Comandos.Register("gasolina", new GasolinaComando());
            Comandos.Register("girar", new GirarComando());
            Comandos.Register("golpear", new GolpearComando());
            Comandos.Register("hangar", new HangarComando());
            Comandos.Register("incendiotiempo", new IncendioTiempoComando());
            Comandos.Register("invitarmafia", new InvitarMafiaComando());
            Comandos.Register("juicio", new JuicioComando());
            Comandos.Register("lamerpies", new LamerPiesComando());
            Comandos.Register("leer", new LeerComando());
            Comandos.Register("liberar", new LiberarComando());
            Comandos.Register("listaempleados", new ListaEmpleadosComando());
            Comandos.Register("localizar", new LocalizarComando());
            Comandos.Register("mafia", new MafiaComando());
            Comandos.Register("manguera", new MangueraComando());
            Comandos.Register("mapa", new MapaComando());
            Comandos.Register("matar", new MatarUsuarioComando());
            Comandos.Register("medicina", new UsarMedicinaComando());
            Comandos.Register("mejorararma", new MejorarArmaComando());
            Comandos.Register("mejorarauto", new MejorarAutoComando());
            Comandos.Register("mejoraravion", new MejorarAvionComando());
            Comandos.Register("miscomandos", new MisComandosComando());
            Comandos.Register("mochila", new MochilaComando());
            Comandos.Register("moco", new MocoComando());
            Comandos.Register("motin", new MotinComando());
            Comandos.Register("movil", new MovilComando());
            Comandos.Register("multa", new MultaComando());
            Comandos.Register("oferta", new OfertaComando());
            Comandos.Register("pagarmulta", new PagarMultaComando());
            Comandos.Register("paralizar", new ParalizarComando());
            Comandos.Register("pararlectura", new PararLecturaComando());
            Comandos.Register("parartaxi", new PararTaxiComando());
            Comandos.Register("parartrabajarstaff", new PararTrabajarStaffComando());
            Comandos.Register("parartrabajo", new PararTrabajoComando());
            Comandos.Register("participar", new ParticiparComando());
            Comandos.Register("pasearmascota", new MascotaPasearComando());
            Comandos.Register("patada", new PatearComando());
            Comandos.Register("pesas", new PesasComando());
            Comandos.Register("pescar", new PescarComando());
            Comandos.Register("policia", new PoliciaComando());
            Comandos.Register("poof", new PoofComando());
            Comandos.Register("precios", new PreciosComando());
            Comandos.Register("proteccion", new ProteccionComando());
            Comandos.Register("puesto", new PuestoComando());
            Comandos.Register("quitar", new QuitarComando());
            Comandos.Register("quitarmulta", new QuitarMultaComando());
            Comandos.Register("quitarobjeto", new QuitarObjetoComando());
            Comandos.Register("radio", new RadioComando());
            Comandos.Register("recargar", new RecargarComando());
            Comandos.Register("rechazar", new RechazarComando());
            Comandos.Register("recompensa", new RecompensaComando());
            Comandos.Register("relacion", new RelacionComando());
            Comandos.Register("renunciar", new RenunciarComando());
            Comandos.Register("repararauto", new RepararAutoComando());
            Comandos.Register("repararavion", new RepararAvionComando());
            Comandos.Register("respawn", new RespawnComando());
            Comandos.Register("respirar", new RespirarComando());
            Comandos.Register("responder", new ResponderComando());
            Comandos.Register("retirar", new RetirarComando());
            Comandos.Register("revivirmascota", new MascotaRevivirComando());
            Comandos.Register("revivirsala", new RevivirSalaComando());
            Comandos.Register("robar", new RobarComando());
            Comandos.Register("robarauto", new RobarAutoComando());
            Comandos.Register("robarboveda", new RobarBovedaComando());
            Comandos.Register("robarcajero", new RobarCajero());
            Comandos.Register("robarsala", new RobarSalaComando());
            Comandos.Register("salaid", new SalaIdComando());
            Comandos.Register("salasactivas", new SalasActivasComando());
            Comandos.Register("saldo", new SaldoComando());
            Comandos.Register("salir", new SalirComando());
            Comandos.Register("salirmafia", new SalirMafiaComando());
            Comandos.Register("saltar", new SaltarComando());
            Comandos.Register("sancionar", new SancionarComando());
            Comandos.Register("saterrizar", new SAterrizarComando());
            Comandos.Register("sdc", new SDcComando());
            Comandos.Register("serjurado", new SerJuradoComando());
            Comandos.Register("servir", new ServirComando());
            Comandos.Register("suicidarse", new SuicidarseComando());
            Comandos.Register("svolar", new SVolarComando());
            Comandos.Register("taxi", new TaxiComando());
            Comandos.Register("terminarevento", new TerminarEventoComando());
            Comandos.Register("territorio", new TerritorioComando());
            Comandos.Register("territorios", new TerritoriosComando());
            Comandos.Register("tiempos", new TiemposComando());
            Comandos.Register("trabajar", new TrabajarComando());
            Comandos.Register("trabajarstaff", new TrabajarStaffComando());
            Comandos.Register("tuami", new TuAMiComando());
            Comandos.Register("usar", new UsarComando());
            Comandos.Register("venderarma", new VenderArmaComando());
            Comandos.Register("venderauto", new VenderAutoComando());
            Comandos.Register("venderavion", new VenderAvionComando());
            Comandos.Register("vendercasa", new VenderTerrenoComando());
            Comandos.Register("venderdroga", new VenderDrogaComando());
            Comandos.Register("vendermedicina", new VenderMedicinaComando());
            Comandos.Register("vida", new VidaComando());
            Comandos.Register("vip", new VipComando());
            Comandos.Register("volar", new VolarComando());
            Comandos.Register("vomitar", new VomitarComando());
            Comandos.Register("votarjuicio", new VotarJuicioComando());
            Comandos.Register("yo", new YoComando());
            Comandos.Register("yoati", new YoAtiComando());
        }

        /// <summary>
        /// Ejecuta una línea; devuelve false con "quit", tras desconectar a todos.
        /// </summary>
        public static bool Ejecutar(string Linea)
        {
            string[] Partes = Linea.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            // A blank or whitespace-only line is skipped and still returns true, so the caller
            // keeps reading.
            if (Partes.Length == 0)
            {
                return true;
            }
            // Only the first word is compared, so "quit now" also stops. This check sits outside
            // the try, asks each connected client to disconnect, and returns false to tell the
            // caller to stop feeding lines.
            if (Partes[0] == "quit")
            {
                foreach (GameClient Cliente in PlusEnvironment.GetGame().GetClientManager().GetClients)
                {
                    Cliente.Disconnect(true);
                }
                return false;
            }
            // Any exception while handling the line is printed together with the line, for example
            // a FormatException from Convert.ToInt32 on "ana enter abc". The method still returns
            // true, so one bad line does not stop the console.
            try
            {
                // "login" needs exactly two words. "login ana extra" has three, so it goes to
                // Accion with name "login" and verb "ana", and normally prints "login no esta
                // conectado.".
                if (Partes[0] == "login" && Partes.Length == 2)
                {
                    Conectar(Partes[1]);
                }
                else if (Partes.Length >= 2)
                {
                    Accion(Partes[0], Partes[1], Partes.Length > 2 ? Partes[2] : "");
                }
                else
                {
                    // Reached by any single word other than "quit", such as "ana" on its own.
                    Console.WriteLine("No se entiende: " + Linea);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error en \"" + Linea + "\": " + e);
            }
            // Every path except "quit" ends here with true.
            return true;
        }

        private static void Conectar(string Nombre)
        {
            // Login yields null for an unknown account. On success, the message prints the
            // username stored on the Habbo rather than the typed text.
            GameClient Cliente = PlusEnvironment.GetGame().GetClientManager().Login(Nombre);
            Console.WriteLine(Cliente == null ? "No existe el usuario " + Nombre + "." : Cliente.GetHabbo().Username + " se conecto.");
        }

        /// <summary>
        /// Nombre must be the username of a client that is already logged in. The room and room
        /// user are looked up once, before the verb is known, and both are null when the player is
        /// in no room.
        /// </summary>
        private static void Accion(string Nombre, string Verbo, string Resto)
        {
            GameClient Cliente = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Nombre);
            if (Cliente == null)
            {
                Console.WriteLine(Nombre + " no esta conectado.");
                return;
            }
            Room Sala = Cliente.GetHabbo().CurrentRoom;
            // Testing Sala first keeps this lookup from failing for a player who logged in but
            // never entered a room.
            RoomUser Usuario = Sala == null ? null : Sala.GetRoomUserManager().GetRoomUserByHabbo(Cliente.GetHabbo().Id);

            switch (Verbo)
            {
                case "enter":
                    // Resto must be a numeric room id. LoadRoom returns null for an unknown id,
                    // which is reported instead of adding the user.
                    Room Nueva = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(Convert.ToInt32(Resto));
                    if (Nueva == null)
                    {
                        Console.WriteLine("No existe la sala " + Resto + ".");
                        return;
                    }
                    // Sala and Usuario are not consulted on this path, so "enter" works whether
                    // the player is in no room or in another one.
                    Nueva.GetRoomUserManager().AddUser(Cliente);
                    return;
                case "logout":
                    // Handled before the room check, so a player can log out from anywhere. The
                    // printed name is read from the client after the disconnect call.
                    Cliente.Disconnect(true);
                    Console.WriteLine(Cliente.GetHabbo().Username + " se desconecto.");
                    return;
            }

            // Every verb below acts inside the current room, so a logged-in player who has not
            // sent "enter" gets this message instead.
            if (Usuario == null)
            {
                Console.WriteLine(Nombre + " no esta en ninguna sala.");
                return;
            }
            switch (Verbo)
            {
                case "walk":
                    // Resto splits on single spaces into X and Y, so "3 4" moves the player to X
                    // 3, Y 4. With fewer than two numbers, the index or the conversion throws and
                    // Ejecutar prints the error.
                    string[] Posicion = Resto.Split(' ');
                    Usuario.MoveTo(Convert.ToInt32(Posicion[0]), Convert.ToInt32(Posicion[1]));
                    break;
                case "say":
                    // Parse returns true when the text was handled as a registered chat command.
                    // Only otherwise is the text said aloud in the room, so command text is not
                    // also shown as chat.
                    if (!PlusEnvironment.GetGame().GetChatManager().GetCommands().Parse(Cliente, Resto))
                    {
                        Usuario.OnChat(0, Resto, false);
                    }
                    break;
                case "use":
                    // Resto is the item id within the current room. A missing item is reported,
                    // while an item whose interaction type has no entry in Interactores is
                    // silently ignored.
                    Item Objeto = Sala.GetRoomItemHandler().GetItem(Convert.ToInt32(Resto));
                    IFurniInteractor Interactor;
                    if (Objeto == null)
                    {
                        Console.WriteLine("No hay objeto " + Resto + " en la sala.");
                    }
                    else if (Interactores.TryGetValue(Objeto.GetBaseItem().InteractionType, out Interactor))
                    {
                        // HasRights is true only when the player owns the room, and the request
                        // value passed is always 0.
                        Interactor.OnTrigger(Cliente, Objeto, 0, Sala.OwnerId == Cliente.GetHabbo().Id);
                    }
                    break;
                default:
                    // Unknown verbs, such as "ana dance", are echoed back with all three parts.
                    Console.WriteLine("No se entiende: " + Nombre + " " + Verbo + " " + Resto);
                    break;
            }
        }
    }
}
