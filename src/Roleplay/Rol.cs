/*
 * Keeps a connected player's roleplay state and moves it between memory and the rol_* tables. The
 * constructor loads the main row in rol_usuarios, creating it and a rol_estadisticas row for a
 * first-time player. It then loads statistics, backpack, block list, weapons, cars, planes, job,
 * name colours and mafia, all through one query adapter. Guardar writes the main row, the
 * counters, the backpack and every vehicle back, while narrower Guardar* methods save one piece as
 * it changes. The other members change this state in memory and check ranges against room
 * furniture and other users, through the player's RoomUser, which is null outside a room.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Roleplay.Armas;
using Plus.HabboHotel.Roleplay.Autos;
using Plus.HabboHotel.Roleplay.Aviones;
using Plus.HabboHotel.Roleplay.Empleos;
using Plus.HabboHotel.Roleplay.Eventos;
using Plus.HabboHotel.Roleplay.Mafias;
using Plus.HabboHotel.Roleplay.Mejoras;
using Plus.HabboHotel.Roleplay.Tiempos;
using Plus.HabboHotel.Rooms;
using Plus.Sockets;
using Plus.Sockets.Eventos;

namespace Plus.HabboHotel.Roleplay
{
    /// <summary>
    /// El estado de rol de un jugador conectado: se carga de rol_usuarios y sus tablas al entrar
    /// y se guarda al salir.
    /// </summary>
    public class Rol
    {
        #region Tipos
        /// <summary>
        /// Backpack item kinds. Their names are stored as text in rol_usuarios_mochila.objeto and
        /// matched back with Enum.TryParse on load, so a renamed member makes existing rows with
        /// the old name be skipped. Ninguna also stands for "nothing offered" in DrogaOferta and
        /// MedicinaOferta.
        /// </summary>
        public enum ObjetoMochila
        {
            Ninguna, Botiquines, Energizantes, Protecciones, Marihuana, Heroina, Extasis, Lsd, Cocaina, Hongos,
            Sardina, Trucha, Cangrejo, Langosta, Pulpo, Tiburon, Oro, Rubi, Diamante, Esmeralda, Explosivos
        }

        /// <summary>
        /// Lifetime counters. Each member maps to a column named "total_" plus the member name in
        /// lower case, read by the constructor and written by Guardar; for example AsesinatosArma
        /// maps to total_asesinatosarma. A new member therefore needs that column, or reading the
        /// row fails when loading.
        /// </summary>
        public enum TipoEstadistica
        {
            Abrazos, Arrestado, Arrestos, Asesinatos, AsesinatosArma, AsesinatosGolpe, AsesinatosMafia, Curados, ExplosivosDetonados,
            GolpesDados, GolpesRecibidos, Muertes, MuertesArma, MuertesGolpe, PuntosPurga, Revividos, Suicidios, Turnos
        }

        /// <summary>
        /// Weekly counters, mapped the same way to "semanal_" columns, so Revividos maps to
        /// semanal_revividos.
        /// </summary>
        public enum TipoSemanales
        {
            Arrestado, Arrestos, Asesinatos, Curados, Muertes, Revividos, Turnos
        }

        public enum TiposEntrenamiento
        {
            Ninguna, Fuerza, Defensa
        }

        public enum TipoOferta
        {
            Ninguna, Armas, Autos, Aviones, Droga, Medicina, Proteccion, Mafia, Novios, Matrimonio, Divorcio
        }

        /// <summary>
        /// Las esperas de los comandos: los comandos las agregan mientras el contador de cada
        /// segundo las recorre, así que la colección tiene que aguantar las dos cosas a la vez.
        /// </summary>
        public class Esperas : ConcurrentDictionary<string, int>
        {
            /// <summary>
            /// Adds through TryAdd, so a key that is already present keeps its current value and
            /// nothing is thrown. A cooldown added again while it is still counting is not
            /// restarted.
            /// </summary>
            public void Add(string Clave, int Valor)
            {
                TryAdd(Clave, Valor);
            }
        }
        #endregion

        #region Datos
        /// <summary>
        /// The connection this state belongs to. Every load and save takes the Habbo Id through it.
        /// </summary>
        public GameClient Usuario;
        /// <summary>
        /// Muerte starts the "ambulancia" timer through this.
        /// </summary>
        public AdmTiempos AdmTiempos;
        public Esperas MultiplesColisiones = new Esperas();
        public int CoolDown;
        public bool CheckingCoolDown;
        public bool CheckingMultiCooldown;

        public int Nivel;
        public int Experiencia;
        public int Vida;
        public int VidaMaxima;
        public int Energia;
        public int EnergiaMaxima;
        public int Hambre;
        public int CuentaBancaria;
        public int Proteccion;
        public int ProteccionAuto;
        public int Conocimiento;
        /// <summary>
        /// Lives in rol_estadisticas.turnos, not in rol_usuarios. It is written both by Guardar and
        /// by GuardarEstadoEmpleo.
        /// </summary>
        public int Turnos;
        public int FuerzaNivel;
        public int FuerzaExperiencia;
        public int DefensaNivel;
        public int DefensaExperiencia;
        public string Libro;
        public string MiRopa;
        public int PuntosPurga;
        public int RelacionId;
        /// <summary>
        /// A Relaciones value stored as an int, from rol_usuarios.relacion: 0 none, 1 Novios, 2
        /// Matrimonio.
        /// </summary>
        public int TipoRelacion;
        /// <summary>
        /// Blocked user ids. MisBloqueado changes this list and the rol_usuarios_bloqueados table
        /// together.
        /// </summary>
        public List<int> Bloqueados = new List<int>();

        /// <summary>
        /// Null when id_empleo is 0, or when no company and rank row matches it.
        /// </summary>
        public RolEmpleo Empresa;
        public RolMafia MiMafia;
        /// <summary>
        /// Loaded even when the player has no mafia. Only GuardarEstadoMafia writes it back;
        /// Guardar does not.
        /// </summary>
        public int MafiaPuesto;
        /// <summary>
        /// Set by AdmEventos.AddPlayerToGame when the player joins an event.
        /// </summary>
        public IEvento Evento;

        /// <summary>
        /// Owned vehicles keyed by catalog id, so the player holds at most one of each model.
        /// Adding the same id again replaces the entry in memory.
        /// </summary>
        public Dictionary<int, RolArmas> MisArmas = new Dictionary<int, RolArmas>();
        public Dictionary<int, RolAutos> MisAutos = new Dictionary<int, RolAutos>();
        public Dictionary<int, RolAviones> MisAviones = new Dictionary<int, RolAviones>();
        /// <summary>
        /// The equipped items are the same objects held in the dictionaries, so changes made
        /// through them are saved by Guardar's loops.
        /// </summary>
        public RolArmas ArmaEquipada;
        public RolAutos AutoEquipado;
        public RolAviones AvionEquipado;

        /// <summary>
        /// Counts per kind. A kind never loaded or added is absent, and MisObjetos reports 0 for
        /// it.
        /// </summary>
        private readonly Dictionary<ObjetoMochila, int> Mochila = new Dictionary<ObjetoMochila, int>();
        /// <summary>
        /// The constructor fills this with every TipoEstadistica, and the same is done for
        /// Semanales, so direct indexer reads and += never miss a key.
        /// </summary>
        private readonly Dictionary<TipoEstadistica, int> Estadisticas = new Dictionary<TipoEstadistica, int>();
        private readonly Dictionary<TipoSemanales, int> Semanales = new Dictionary<TipoSemanales, int>();
        #endregion

        #region Estados
        /// <summary>
        /// Session state. None of these fields or the ones below are loaded from the database, so
        /// every connection starts with them false, zero or empty.
        /// </summary>
        public bool Muerto, Arrestado, Fugado, Esposado, Paralizado, Buscado, Sancionado, Motin, Inmunidad, Curado, Paramedico;
        public bool Jurado, EnJuicio, EnTransporte, AnclajeUsuario, AnclajeTrabajo, Desconexion, Tienda, CambioArma;
        public bool Trabajando, StaffLaborando, EmbajadorLaborando, BotLaborando, Entrenando, Leyendo, Pescando, Lago, Minando, PicandoPiedra, Cultivando, Manguera;
        public bool RobandoBoveda, RobandoCajero, RobandoSala, RobandoAuto, CapturandoTerritorio, Recompensa;
        public bool Conduciendo, Volando, Patrulla, EnPatrulla, PatrullaTransito, Ambulancia, CamionSwat, CamionValores, CamionCarga, CamionBomberos, CamionBasura, SolicitandoTaxi;
        public bool Recargando, Recargar;
        public bool SocketsBarras, SocketsCuadros, SocketsSonido, SocketsPantallas, Radio, Movil;

        public int ArrestadoDurante, NivelBuscado, UltimaSala, SancionTiempo, MuerteTiempo;
        public int TrabajoTiempo, EntrenamientoTiempo, LecturaTiempo, MinaTiempo, MinaFurni, Cultivo, CultivoTiempo, Taxi, TaxiTiempo;
        /// <summary>
        /// RoboAuto* fields follow a car theft in progress, set and read outside this class.
        /// </summary>
        public int BovedaTiempo, CajeroTiempo, RoboSalaTiempo, RoboAutoTiempo, RoboAutoAId, RoboAutoPId, RoboAutoFurni;
        public int TerritorioMafia, TerritorioTiempo, ValoresCarga, ValoresTiempo, PremioRecompensa;
        public int Sobredosis, CasinoTiempo, VentaRobo, VentaRoboFurni, AncladoUsuarioId, AncladoTrabajadorId, Garage;
        public double EmpleoAccion;

        public string CausaMuerte = "";
        public string Combate = "";
        public string MotivoBuscado = "";
        public string MisionEstatica = "";
        public string Hangar = "";
        public string RadioStaff = "";
        public string UltimaLlamada = "";
        /// <summary>
        /// The kind of training in progress while Entrenando is on.
        /// </summary>
        public TiposEntrenamiento TipoEntrenamiento = TiposEntrenamiento.Ninguna;
        #endregion

        #region Ofertas
        /// <summary>
        /// La última oferta recibida, la que acepta :aceptar; cada tipo guarda lo ofrecido en su campo.
        /// </summary>
        public TipoOferta UltimaOferta = TipoOferta.Ninguna;
        /// <summary>
        /// Each flag marks that an offer of that kind is pending, alongside UltimaOferta.
        /// </summary>
        public bool OfertaDroga, OfertaMedicina, OfertaProteccion;
        /// <summary>
        /// Ninguna here means nothing of this kind has been offered.
        /// </summary>
        public ObjetoMochila DrogaOferta = ObjetoMochila.Ninguna;
        public ObjetoMochila MedicinaOferta = ObjetoMochila.Ninguna;
        /// <summary>
        /// Catalog entry offered, held until the offer is accepted or replaced.
        /// </summary>
        public EstructuraArma OfertaArma;
        public EstructuraAuto OfertaAuto;
        public EstructuraAvion OfertaAvion;
        public EstructuraMejora OfertaMejora;
        public int OfertaMafia;
        public int OfertaRelacion;
        #endregion

        #region Carga
        /// <summary>
        /// Carga al jugador; quien entra por primera vez recibe su fila con los valores de inicio.
        /// </summary>
        public Rol(GameClient Usuario)
        {
            // Assigned first, because the rest of the constructor reads the Habbo through it.
            this.Usuario = Usuario;
            int Id = Usuario.GetHabbo().Id;

            // One adapter serves every load query. Each SetQuery starts a new statement, so the
            // parameters are added again each time.
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM rol_usuarios WHERE id = @id");
                dbClient.AddParameter("id", Id);
                DataRow Fila = dbClient.GetRow();
                // First login. The insert sets only the id and the current look, so every other
                // column takes the table default. It also creates the rol_estadisticas row, which
                // the statistics read below needs. The row is then read again so the code below
                // works the same way for new and returning players.
                if (Fila == null)
                {
                    dbClient.SetQuery("INSERT INTO rol_usuarios (id, ropa) VALUES (@id, @ropa)");
                    dbClient.AddParameter("id", Id);
                    dbClient.AddParameter("ropa", Usuario.GetHabbo().Look);
                    dbClient.RunQuery();
                    dbClient.SetQuery("INSERT INTO rol_estadisticas (id) VALUES (@id)");
                    dbClient.AddParameter("id", Id);
                    dbClient.RunQuery();
                    dbClient.SetQuery("SELECT * FROM rol_usuarios WHERE id = @id");
                    dbClient.AddParameter("id", Id);
                    Fila = dbClient.GetRow();
                }

                // Convert.ToInt32 throws on a database NULL, so each of these columns must hold a
                // value.
                Nivel = Convert.ToInt32(Fila["nivel"]);
                Experiencia = Convert.ToInt32(Fila["experiencia"]);
                Vida = Convert.ToInt32(Fila["vida_actual"]);
                VidaMaxima = Convert.ToInt32(Fila["vida_maxima"]);
                Energia = Convert.ToInt32(Fila["energia"]);
                EnergiaMaxima = Convert.ToInt32(Fila["energia_maxima"]);
                Hambre = Convert.ToInt32(Fila["hambre"]);
                CuentaBancaria = Convert.ToInt32(Fila["cuenta_bancaria"]);
                Proteccion = Convert.ToInt32(Fila["proteccion"]);
                Conocimiento = Convert.ToInt32(Fila["conocimiento"]);
                FuerzaNivel = Convert.ToInt32(Fila["fuerza_nivel"]);
                FuerzaExperiencia = Convert.ToInt32(Fila["fuerza_experiencia"]);
                DefensaNivel = Convert.ToInt32(Fila["defensa_nivel"]);
                DefensaExperiencia = Convert.ToInt32(Fila["defensa_experiencia"]);
                Libro = Fila["libro"].ToString();
                MiRopa = Fila["ropa"].ToString();
                PuntosPurga = Convert.ToInt32(Fila["puntos_purga"]);
                RelacionId = Convert.ToInt32(Fila["id_relacion"]);
                TipoRelacion = Convert.ToInt32(Fila["relacion"]);
                MafiaPuesto = Convert.ToInt32(Fila["id_mafia_puesto"]);
                // The job and mafia ids are kept as locals and only decide whether the extra
                // queries below run.
                int EmpresaId = Convert.ToInt32(Fila["id_empleo"]);
                int PuestoId = Convert.ToInt32(Fila["id_empleo_puesto"]);
                int MafiaId = Convert.ToInt32(Fila["id_mafia"]);

                // Assumed to exist, because the constructor creates it together with the
                // rol_usuarios row for new players.
                dbClient.SetQuery("SELECT * FROM rol_estadisticas WHERE id = @id");
                dbClient.AddParameter("id", Id);
                DataRow Numeros = dbClient.GetRow();
                Turnos = Convert.ToInt32(Numeros["turnos"]);
                // Reads one column per enum member. For example GolpesDados reads
                // total_golpesdados.
                foreach (TipoEstadistica Tipo in Enum.GetValues(typeof(TipoEstadistica)))
                {
                    Estadisticas[Tipo] = Convert.ToInt32(Numeros["total_" + Tipo.ToString().ToLower()]);
                }
                foreach (TipoSemanales Tipo in Enum.GetValues(typeof(TipoSemanales)))
                {
                    Semanales[Tipo] = Convert.ToInt32(Numeros["semanal_" + Tipo.ToString().ToLower()]);
                }

                // Rows whose objeto text is not a member name are skipped. If one kind appears
                // twice, the later row wins.
                dbClient.SetQuery("SELECT objeto, cantidad FROM rol_usuarios_mochila WHERE usuario_id = @id");
                dbClient.AddParameter("id", Id);
                foreach (DataRow Objeto in dbClient.GetTable().Rows)
                {
                    ObjetoMochila Tipo;
                    if (Enum.TryParse(Objeto["objeto"].ToString(), out Tipo))
                    {
                        Mochila[Tipo] = Convert.ToInt32(Objeto["cantidad"]);
                    }
                }

                dbClient.SetQuery("SELECT bloqueado_id FROM rol_usuarios_bloqueados WHERE usuario_id = @id");
                dbClient.AddParameter("id", Id);
                foreach (DataRow Bloqueado in dbClient.GetTable().Rows)
                {
                    Bloqueados.Add(Convert.ToInt32(Bloqueado["bloqueado_id"]));
                }

                // Keyed by arma_id, so two rows for the same weapon leave only the one read last.
                dbClient.SetQuery("SELECT * FROM rol_usuarios_armas WHERE usuario_id = @id");
                dbClient.AddParameter("id", Id);
                foreach (DataRow Arma in dbClient.GetTable().Rows)
                {
                    MisArmas[Convert.ToInt32(Arma["arma_id"])] = CargarArma(Arma);
                }

                dbClient.SetQuery("SELECT * FROM rol_usuarios_autos WHERE usuario_id = @id");
                dbClient.AddParameter("id", Id);
                foreach (DataRow Auto in dbClient.GetTable().Rows)
                {
                    MisAutos[Convert.ToInt32(Auto["auto_id"])] = CargarAuto(Auto);
                }

                dbClient.SetQuery("SELECT * FROM rol_usuarios_aviones WHERE usuario_id = @id");
                dbClient.AddParameter("id", Id);
                foreach (DataRow Avion in dbClient.GetTable().Rows)
                {
                    MisAviones[Convert.ToInt32(Avion["avion_id"])] = CargarAvion(Avion);
                }

                // 0 means no job. If the join finds nothing, Empresa stays null and the player is
                // jobless in memory only.
                if (EmpresaId > 0)
                {
                    // The join returns the company row merged with the single rank row for that
                    // company and rank.
                    dbClient.SetQuery("SELECT a.*,b.* FROM rol_empresas AS a JOIN rol_empresas_puestos AS b ON (a.id = b.id_empleo) WHERE b.id_empleo = @empleo AND b.id_empleo_puesto = @empleopuesto");
                    dbClient.AddParameter("empleo", EmpresaId);
                    dbClient.AddParameter("empleopuesto", PuestoId);
                    DataRow Empleo = dbClient.GetRow();
                    if (Empleo != null)
                    {
                        Empresa = CargarEmpresas(Empleo);
                    }
                }

                // Name colour and prefix come from the users table and are stored on the Habbo.
                // RoomUser's name packets read them there, and an empty string means no colour or
                // no prefix.
                dbClient.SetQuery("SELECT nombre_color, prefijo, prefijo_color FROM users WHERE id = @id");
                dbClient.AddParameter("id", Id);
                DataRow Nombre = dbClient.GetRow();
                Usuario.GetHabbo().ColorNombre = Nombre["nombre_color"].ToString();
                Usuario.GetHabbo().Prefijo = Nombre["prefijo"].ToString();
                Usuario.GetHabbo().ColorPrefijo = Nombre["prefijo_color"].ToString();

                // If the mafia row is gone, MiMafia stays null even though MafiaPuesto was loaded.
                if (MafiaId > 0)
                {
                    dbClient.SetQuery("SELECT * FROM rol_mafias WHERE id = @mafia");
                    dbClient.AddParameter("mafia", MafiaId);
                    DataRow Mafia = dbClient.GetRow();
                    if (Mafia != null)
                    {
                        MiMafia = CargarMafia(Mafia, MafiaPuesto);
                    }
                }
            }
        }

        /// <summary>
        /// Arguments follow the RolArmas constructor order. The same builder reads both the load
        /// rows and any other rol_usuarios_armas row passed in.
        /// </summary>
        public RolArmas CargarArma(DataRow Fila)
        {
            return new RolArmas(Convert.ToInt32(Fila["arma_id"]), Convert.ToInt32(Fila["balas_cartucho"]), Convert.ToInt32(Fila["balas_inv"]),
                Convert.ToInt32(Fila["inventario_balas"]), Convert.ToInt32(Fila["efecto"]), Fila["mejora"].ToString(), Fila["imagen"].ToString(),
                Convert.ToInt32(Fila["tipo_cartucho"]), Convert.ToInt32(Fila["recarga"]));
        }

        /// <summary>
        /// The two false arguments are not columns, so they are false after every load whatever
        /// they held before.
        /// </summary>
        public RolAutos CargarAuto(DataRow Fila)
        {
            return new RolAutos(Convert.ToInt32(Fila["auto_id"]), Convert.ToInt32(Fila["estado"]), Convert.ToInt32(Fila["combustible"]),
                Convert.ToInt32(Fila["velocidad"]), Convert.ToInt32(Fila["efecto"]), Convert.ToInt32(Fila["sala_id"]), Convert.ToInt32(Fila["posicion_x"]),
                Convert.ToInt32(Fila["posicion_y"]), Convert.ToDouble(Fila["posicion_z"]), Convert.ToInt32(Fila["furni_id"]), Fila["mejora"].ToString(),
                Fila["imagen"].ToString(), Convert.ToInt32(Fila["multa"]), false, Convert.ToInt32(Fila["propietario_id"]), Convert.ToInt32(Fila["blindaje"]), false);
        }

        private RolAviones CargarAvion(DataRow Fila)
        {
            return new RolAviones(Convert.ToInt32(Fila["avion_id"]), Convert.ToInt32(Fila["combustible"]), Convert.ToInt32(Fila["estado"]),
                Convert.ToInt32(Fila["balas"]), Convert.ToInt32(Fila["misiles"]), Convert.ToInt32(Fila["bombas"]), Convert.ToInt32(Fila["sala_id"]),
                Convert.ToInt32(Fila["pos_x"]), Convert.ToInt32(Fila["pos_y"]), Convert.ToDouble(Fila["pos_z"]), Convert.ToInt32(Fila["efecto"]),
                Convert.ToInt32(Fila["furni"]), Fila["mejora"].ToString(), Fila["imagen"].ToString());
        }

        /// <summary>
        /// Arma el empleo de una fila de rol_empresas unida a rol_empresas_puestos; las salas y los
        /// comandos son listas separadas por comas.
        /// </summary>
        public RolEmpleo CargarEmpresas(DataRow Fila)
        {
            // supervisor and gerente are text columns turned into bools. sala and comandos are
            // split on commas without trimming, and comandos is lower-cased first, so
            // "Arrestar,Multar" becomes "arrestar" and "multar". The false argument is not read
            // from the row.
            return new RolEmpleo(Convert.ToInt32(Fila["id"]), Convert.ToInt32(Fila["id_empleo_puesto"]), Fila["puesto_nombre"].ToString(),
                Fila["puesto_mision"].ToString(), Fila["ropa_hombre"].ToString(), Fila["ropa_mujer"].ToString(),
                PlusEnvironment.EnumToBool(Fila["supervisor"].ToString()), PlusEnvironment.EnumToBool(Fila["gerente"].ToString()),
                Convert.ToInt32(Fila["pago"]), false, Fila["sala"].ToString().Split(','), Fila["comandos"].ToString().ToLower().Split(','));
        }

        public RolMafia CargarMafia(DataRow Fila, int Puesto)
        {
            // The rank comes from the player's own row; everything else comes from the mafia's
            // row.
            return new RolMafia(Convert.ToInt32(Fila["id"]), Puesto, Fila["nombre"].ToString(), Fila["descripcion"].ToString(), Fila["placa"].ToString(),
                Convert.ToInt32(Fila["fundador"]), Convert.ToInt32(Fila["fundacion"]), Fila["color_uno"].ToString(), Fila["color_dos"].ToString(),
                Convert.ToInt32(Fila["asesinatos"]), Convert.ToInt32(Fila["muertes"]), Convert.ToInt32(Fila["puntos"]), Convert.ToInt32(Fila["puntos_purga"]),
                Convert.ToInt32(Fila["nivel"]), Convert.ToInt32(Fila["experiencia"]));
        }
        #endregion

        #region Guardado
        /// <summary>
        /// Guarda todo el estado del jugador: sus datos, números, mochila y vehículos.
        /// </summary>
        public void Guardar()
        {
            // Only UPDATEs run here, and they rely on the rows the constructor made sure exist.
            int Id = Usuario.GetHabbo().Id;
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                // The job and mafia ids are not part of this statement; GuardarEstadoEmpleo and
                // GuardarEstadoMafia write those.
                dbClient.SetQuery("UPDATE rol_usuarios SET nivel = @nivel, experiencia = @experiencia, vida_actual = @vida, vida_maxima = @vida_maxima, " +
                    "energia = @energia, energia_maxima = @energia_maxima, hambre = @hambre, cuenta_bancaria = @banco, proteccion = @proteccion, " +
                    "conocimiento = @conocimiento, fuerza_nivel = @fuerza_nivel, fuerza_experiencia = @fuerza_experiencia, defensa_nivel = @defensa_nivel, " +
                    "defensa_experiencia = @defensa_experiencia, libro = @libro, ropa = @ropa, puntos_purga = @purga, id_relacion = @relacion_id, " +
                    "relacion = @relacion WHERE id = @id");
                dbClient.AddParameter("nivel", Nivel);
                dbClient.AddParameter("experiencia", Experiencia);
                dbClient.AddParameter("vida", Vida);
                dbClient.AddParameter("vida_maxima", VidaMaxima);
                dbClient.AddParameter("energia", Energia);
                dbClient.AddParameter("energia_maxima", EnergiaMaxima);
                dbClient.AddParameter("hambre", Hambre);
                dbClient.AddParameter("banco", CuentaBancaria);
                dbClient.AddParameter("proteccion", Proteccion);
                dbClient.AddParameter("conocimiento", Conocimiento);
                dbClient.AddParameter("fuerza_nivel", FuerzaNivel);
                dbClient.AddParameter("fuerza_experiencia", FuerzaExperiencia);
                dbClient.AddParameter("defensa_nivel", DefensaNivel);
                dbClient.AddParameter("defensa_experiencia", DefensaExperiencia);
                dbClient.AddParameter("libro", Libro);
                dbClient.AddParameter("ropa", MiRopa);
                dbClient.AddParameter("purga", PuntosPurga);
                dbClient.AddParameter("relacion_id", RelacionId);
                dbClient.AddParameter("relacion", TipoRelacion);
                dbClient.AddParameter("id", Id);
                dbClient.RunQuery();

                // Builds one "total_x = @total_x" pair per loaded counter, with parameter names
                // that match. With two keys the text reads "turnos = @turnos, total_abrazos =
                // @total_abrazos, total_arrestado = @total_arrestado". Only enum names are
                // concatenated, never values.
                string Columnas = "turnos = @turnos";
                foreach (TipoEstadistica Tipo in Estadisticas.Keys)
                {
                    Columnas += ", total_" + Tipo.ToString().ToLower() + " = @total_" + Tipo.ToString().ToLower();
                }
                foreach (TipoSemanales Tipo in Semanales.Keys)
                {
                    Columnas += ", semanal_" + Tipo.ToString().ToLower() + " = @semanal_" + Tipo.ToString().ToLower();
                }
                dbClient.SetQuery("UPDATE rol_estadisticas SET " + Columnas + " WHERE id = @id");
                dbClient.AddParameter("turnos", Turnos);
                foreach (KeyValuePair<TipoEstadistica, int> Numero in Estadisticas)
                {
                    dbClient.AddParameter("total_" + Numero.Key.ToString().ToLower(), Numero.Value);
                }
                foreach (KeyValuePair<TipoSemanales, int> Numero in Semanales)
                {
                    dbClient.AddParameter("semanal_" + Numero.Key.ToString().ToLower(), Numero.Value);
                }
                dbClient.AddParameter("id", Id);
                dbClient.RunQuery();
            }

            // Each of these opens its own adapter after the one above is disposed.
            GuardarMochila();
            // The ToList snapshots keep the loops valid if a dictionary changes while saving.
            foreach (RolArmas Arma in MisArmas.Values.ToList())
            {
                GuardarArmas(Arma);
            }
            foreach (RolAutos Auto in MisAutos.Values.ToList())
            {
                GuardarAutos(Auto);
            }
            foreach (RolAviones Avion in MisAviones.Values.ToList())
            {
                GuardarAviones(Avion);
            }
        }

        /// <summary>
        /// One REPLACE per kind held in memory. A kind whose count reached 0 is written as 0, not
        /// deleted.
        /// </summary>
        public void GuardarMochila()
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                foreach (KeyValuePair<ObjetoMochila, int> Objeto in Mochila.ToList())
                {
                    // Only ObjetoMochila names are written as objeto, which is what the loader can
                    // parse back.
                    dbClient.SetQuery("REPLACE INTO rol_usuarios_mochila (usuario_id, objeto, cantidad) VALUES (@id, @objeto, @cantidad)");
                    dbClient.AddParameter("id", Usuario.GetHabbo().Id);
                    dbClient.AddParameter("objeto", Objeto.Key.ToString());
                    dbClient.AddParameter("cantidad", Objeto.Value);
                    dbClient.RunQuery();
                }
            }
        }

        /// <summary>
        /// Changes only an existing row, so the weapon must have been loaded or inserted by
        /// AgregarArma. Otherwise the update matches nothing.
        /// </summary>
        public void GuardarArmas(RolArmas Arma)
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("UPDATE rol_usuarios_armas SET balas_cartucho = @cartucho, balas_inv = @inventario, inventario_balas = @balas, efecto = @efecto, " +
                    "mejora = @mejora, imagen = @imagen, tipo_cartucho = @tipo, recarga = @recarga WHERE usuario_id = @id AND arma_id = @arma");
                dbClient.AddParameter("cartucho", Arma.BalasCartucho);
                dbClient.AddParameter("inventario", Arma.BalasInv);
                dbClient.AddParameter("balas", Arma.InventarioBalas);
                dbClient.AddParameter("efecto", Arma.Efecto);
                dbClient.AddParameter("mejora", Arma.Mejora);
                dbClient.AddParameter("imagen", Arma.Imagen);
                dbClient.AddParameter("tipo", Arma.TipoCartucho);
                dbClient.AddParameter("recarga", Arma.Recarga);
                dbClient.AddParameter("id", Usuario.GetHabbo().Id);
                dbClient.AddParameter("arma", Arma.ArmaId);
                dbClient.RunQuery();
            }
        }

        /// <summary>
        /// Like GuardarArmas, it only updates the row AgregarAuto inserted or the constructor
        /// loaded. propietario_id is not rewritten.
        /// </summary>
        public void GuardarAutos(RolAutos Auto)
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("UPDATE rol_usuarios_autos SET estado = @estado, combustible = @combustible, velocidad = @velocidad, efecto = @efecto, " +
                    "sala_id = @sala, posicion_x = @x, posicion_y = @y, posicion_z = @z, furni_id = @furni, mejora = @mejora, imagen = @imagen, " +
                    "multa = @multa, blindaje = @blindaje WHERE usuario_id = @id AND auto_id = @auto");
                dbClient.AddParameter("estado", Auto.Estado);
                dbClient.AddParameter("combustible", Auto.Combustible);
                dbClient.AddParameter("velocidad", Auto.Velocidad);
                dbClient.AddParameter("efecto", Auto.Efecto);
                dbClient.AddParameter("sala", Auto.SalaId);
                dbClient.AddParameter("x", Auto.PosX);
                dbClient.AddParameter("y", Auto.PosY);
                dbClient.AddParameter("z", Auto.PosZ);
                dbClient.AddParameter("furni", Auto.FurniId);
                dbClient.AddParameter("mejora", Auto.Mejora);
                dbClient.AddParameter("imagen", Auto.Imagen);
                dbClient.AddParameter("multa", Auto.Multa);
                dbClient.AddParameter("blindaje", Auto.Blindaje);
                dbClient.AddParameter("id", Usuario.GetHabbo().Id);
                dbClient.AddParameter("auto", Auto.AutoId);
                dbClient.RunQuery();
            }
        }

        /// <summary>
        /// Updates the existing row for this player and plane model.
        /// </summary>
        public void GuardarAviones(RolAviones Avion)
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("UPDATE rol_usuarios_aviones SET estado = @estado, combustible = @combustible, balas = @balas, misiles = @misiles, bombas = @bombas, " +
                    "efecto = @efecto, sala_id = @sala, pos_x = @x, pos_y = @y, pos_z = @z, furni = @furni, mejora = @mejora, imagen = @imagen " +
                    "WHERE usuario_id = @id AND avion_id = @avion");
                dbClient.AddParameter("estado", Avion.Estado);
                dbClient.AddParameter("combustible", Avion.Combustible);
                dbClient.AddParameter("balas", Avion.Balas);
                dbClient.AddParameter("misiles", Avion.Misiles);
                dbClient.AddParameter("bombas", Avion.Bombas);
                dbClient.AddParameter("efecto", Avion.Efecto);
                dbClient.AddParameter("sala", Avion.SalaId);
                dbClient.AddParameter("x", Avion.PosX);
                dbClient.AddParameter("y", Avion.PosY);
                dbClient.AddParameter("z", Avion.PosZ);
                dbClient.AddParameter("furni", Avion.FurniId);
                dbClient.AddParameter("mejora", Avion.Mejora);
                dbClient.AddParameter("imagen", Avion.Imagen);
                dbClient.AddParameter("id", Usuario.GetHabbo().Id);
                dbClient.AddParameter("avion", Avion.AvionId);
                dbClient.RunQuery();
            }
        }

        public void GuardarEstadoMafia()
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("UPDATE rol_usuarios SET id_mafia = @mafia, id_mafia_puesto = @puesto WHERE id = @id");
                // 0 is stored when the player has no mafia, matching the loader's "MafiaId > 0"
                // test.
                dbClient.AddParameter("mafia", MiMafia == null ? 0 : MiMafia.Id);
                dbClient.AddParameter("puesto", MafiaPuesto);
                dbClient.AddParameter("id", Usuario.GetHabbo().Id);
                dbClient.RunQuery();
            }
        }

        /// <summary>
        /// Guarda el empleo (ninguno si Empresa es null) y los turnos que lleva en él.
        /// </summary>
        public void GuardarEstadoEmpleo()
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                // 0 for both ids is stored when there is no job, which the loader reads as
                // jobless.
                dbClient.SetQuery("UPDATE rol_usuarios SET id_empleo = @empleo, id_empleo_puesto = @puesto WHERE id = @id");
                dbClient.AddParameter("empleo", Empresa == null ? 0 : Empresa.Id);
                dbClient.AddParameter("puesto", Empresa == null ? 0 : Empresa.Puesto);
                dbClient.AddParameter("id", Usuario.GetHabbo().Id);
                dbClient.RunQuery();
                // Shift count is saved along with the job, because Turnos is kept in
                // rol_estadisticas.
                dbClient.SetQuery("UPDATE rol_estadisticas SET turnos = @turnos WHERE id = @id");
                dbClient.AddParameter("turnos", Turnos);
                dbClient.AddParameter("id", Usuario.GetHabbo().Id);
                dbClient.RunQuery();
            }
        }

        /// <summary>
        /// Agrega (Bloquear) o quita a un jugador de la lista de bloqueados y lo guarda.
        /// </summary>
        public void MisBloqueado(bool Bloquear, int UsuarioId)
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                // The list in memory and the table are changed in the same call. REPLACE keeps
                // blocking the same player twice from adding a second table row.
                if (Bloquear)
                {
                    Bloqueados.Add(UsuarioId);
                    dbClient.SetQuery("REPLACE INTO rol_usuarios_bloqueados (usuario_id, bloqueado_id) VALUES (@id, @bloqueado)");
                }
                else
                {
                    Bloqueados.Remove(UsuarioId);
                    dbClient.SetQuery("DELETE FROM rol_usuarios_bloqueados WHERE usuario_id = @id AND bloqueado_id = @bloqueado");
                }
                dbClient.AddParameter("id", Usuario.GetHabbo().Id);
                dbClient.AddParameter("bloqueado", UsuarioId);
                dbClient.RunQuery();
            }
        }
        #endregion

        #region Pertenencias
        /// <summary>
        /// Da al jugador un arma del catálogo con el cartucho lleno; con Equipar la lleva en la mano.
        /// </summary>
        public void AgregarArma(EstructuraArma Arma, bool Equipar = false)
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                // Only these columns are set. The spare-ammo columns and the upgrade take the
                // table defaults.
                dbClient.SetQuery("INSERT INTO rol_usuarios_armas (usuario_id, arma_id, balas_cartucho, efecto, imagen, recarga) VALUES (@id, @arma, @cartucho, @efecto, @imagen, @recarga)");
                dbClient.AddParameter("id", Usuario.GetHabbo().Id);
                dbClient.AddParameter("arma", Arma.Id);
                dbClient.AddParameter("cartucho", Arma.Cartucho);
                dbClient.AddParameter("efecto", Arma.Efecto);
                dbClient.AddParameter("imagen", Arma.Imagen);
                dbClient.AddParameter("recarga", Arma.TiempoCarga);
                dbClient.RunQuery();
            }
            // The in-memory copy starts with a full magazine from the catalog, 0 spare ammo, no
            // upgrade and cartridge type 0. This replaces any earlier weapon of the same id in
            // memory.
            MisArmas[Arma.Id] = new RolArmas(Arma.Id, Arma.Cartucho, 0, 0, Arma.Efecto, "", Arma.Imagen, 0, Arma.TiempoCarga);
            // Equipping points at the dictionary entry, so saves made through ArmaEquipada and
            // through MisArmas reach the same object.
            if (Equipar)
            {
                ArmaEquipada = MisArmas[Arma.Id];
            }
        }

        public void AgregarAuto(EstructuraAuto Auto)
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                // @id is used twice: a bought car is both held by the player and owned by the
                // player.
                dbClient.SetQuery("INSERT INTO rol_usuarios_autos (usuario_id, auto_id, propietario_id, velocidad, efecto, furni_id, imagen, blindaje) VALUES (@id, @auto, @id, @velocidad, @efecto, @furni, @imagen, @blindaje)");
                dbClient.AddParameter("id", Usuario.GetHabbo().Id);
                dbClient.AddParameter("auto", Auto.Id);
                dbClient.AddParameter("velocidad", Auto.Velocidad);
                dbClient.AddParameter("efecto", Auto.Efecto);
                dbClient.AddParameter("furni", Auto.Furni);
                dbClient.AddParameter("imagen", Auto.Imagen);
                dbClient.AddParameter("blindaje", Auto.Blindaje);
                dbClient.RunQuery();
            }
            // In memory the car starts with state and fuel at 100 and no room or position. Those
            // columns are not in the INSERT, so the table holds its defaults until GuardarAutos
            // writes these values.
            MisAutos[Auto.Id] = new RolAutos(Auto.Id, 100, 100, Auto.Velocidad, Auto.Efecto, 0, 0, 0, 0, Auto.Furni, "", Auto.Imagen, 0, false, Usuario.GetHabbo().Id, Auto.Blindaje, false);
        }

        public void AgregarAvion(EstructuraAvion Avion)
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("INSERT INTO rol_usuarios_aviones (usuario_id, avion_id, efecto, furni, imagen) VALUES (@id, @avion, @efecto, @furni, @imagen)");
                dbClient.AddParameter("id", Usuario.GetHabbo().Id);
                dbClient.AddParameter("avion", Avion.Id);
                dbClient.AddParameter("efecto", Avion.Efecto);
                dbClient.AddParameter("furni", Avion.Furni);
                dbClient.AddParameter("imagen", Avion.Imagen);
                dbClient.RunQuery();
            }
            // Following CargarAvion's order, the 100s are fuel then state. Ammo, room and position
            // start at 0.
            MisAviones[Avion.Id] = new RolAviones(Avion.Id, 100, 100, 0, 0, 0, 0, 0, 0, 0, Avion.Efecto, Avion.Furni, "", Avion.Imagen);
        }

        /// <summary>
        /// These properties return new lists, so callers can loop over them while the dictionaries
        /// change.
        /// </summary>
        public IEnumerable<RolArmas> ObArmas
        {
            get { return MisArmas.Values.ToList(); }
        }

        public ICollection<RolAutos> ObAutos
        {
            get { return MisAutos.Values.ToList(); }
        }

        public IEnumerable<RolAviones> ObAviones
        {
            get { return MisAviones.Values.ToList(); }
        }

        /// <summary>
        /// Pone la mejora del catálogo en el arma, auto o avión equipado de su categoría y lo guarda.
        /// </summary>
        public void HacerMejora(EstructuraMejora Mejora)
        {
            // Categories are compared by exact text. A weapon keeps its current effect and image
            // unless the upgrade supplies one. Cars and planes take the upgrade's effect, furni
            // and image as given, even 0 or empty.
            if (Mejora.Categoria == "Arma" && ArmaEquipada != null)
            {
                ArmaEquipada.Mejora = Mejora.CodigoMejora;
                if (Mejora.Efecto > 0) ArmaEquipada.Efecto = Mejora.Efecto;
                if (Mejora.Imagen != "") ArmaEquipada.Imagen = Mejora.Imagen;
                GuardarArmas(ArmaEquipada);
            }
            else if (Mejora.Categoria == "Auto" && AutoEquipado != null)
            {
                AutoEquipado.Mejora = Mejora.CodigoMejora;
                AutoEquipado.Efecto = Mejora.Efecto;
                AutoEquipado.FurniId = Mejora.Furni;
                AutoEquipado.Imagen = Mejora.Imagen;
                GuardarAutos(AutoEquipado);
            }
            else if (Mejora.Categoria == "Avion" && AvionEquipado != null)
            {
                AvionEquipado.Mejora = Mejora.CodigoMejora;
                AvionEquipado.Efecto = Mejora.Efecto;
                AvionEquipado.FurniId = Mejora.Furni;
                AvionEquipado.Imagen = Mejora.Imagen;
                GuardarAviones(AvionEquipado);
            }
        }

        public int MisObjetos(ObjetoMochila Objeto)
        {
            int Cantidad;
            // A kind never stored counts as 0 here.
            return Mochila.TryGetValue(Objeto, out Cantidad) ? Cantidad : 0;
        }

        public void AgregarObjeto(ObjetoMochila Objeto, int Cantidad)
        {
            // Adding 3 Botiquines with none held stores 3.
            Mochila[Objeto] = MisObjetos(Objeto) + Cantidad;
        }

        public void EliminarObjeto(ObjetoMochila Objeto, int Cantidad)
        {
            // No lower bound is applied: removing 5 from 3 stores -2, so the count has to be
            // checked with MisObjetos first.
            Mochila[Objeto] = MisObjetos(Objeto) - Cantidad;
        }

        /// <summary>
        /// Precio de una unidad en las ventas entre jugadores y en las tiendas; lo que no se vende vale 0.
        /// </summary>
        public int PrecioObjeto(ObjetoMochila Objeto)
        {
            // Fish, gems, explosives and Ninguna fall through to 0.
            switch (Objeto)
            {
                case ObjetoMochila.Botiquines:
                case ObjetoMochila.Energizantes:
                case ObjetoMochila.Protecciones:
                case ObjetoMochila.Cocaina:
                    return 20;
                case ObjetoMochila.Marihuana:
                case ObjetoMochila.Hongos:
                    return 10;
                case ObjetoMochila.Extasis:
                case ObjetoMochila.Lsd:
                    return 15;
                case ObjetoMochila.Heroina:
                    return 25;
                default:
                    return 0;
            }
        }
        #endregion

        #region Numeros
        public int CuentaEstadisticas(TipoEstadistica Tipo)
        {
            // Never misses a key, because the constructor loaded every member.
            return Estadisticas[Tipo];
        }

        public void AgregarEstadistica(TipoEstadistica Tipo, int Cantidad = 1)
        {
            Estadisticas[Tipo] += Cantidad;
        }

        public void PonerEstadistica(TipoEstadistica Tipo, int Cantidad)
        {
            Estadisticas[Tipo] = Cantidad;
        }

        public int CuentaSemanal(TipoSemanales Tipo)
        {
            return Semanales[Tipo];
        }

        public void AgregarSemanal(TipoSemanales Tipo, int Cantidad = 1)
        {
            Semanales[Tipo] += Cantidad;
        }

        public void ActualizarCreditos()
        {
            // Sends the current Credits value, so it has to be called after the balance changes
            // for the client to see it.
            Usuario.SendPacket(new CreditBalanceComposer(Usuario.GetHabbo().Credits));
        }

        /// <summary>
        /// Manda las barras de estadísticas a los dos jugadores que las tienen activadas.
        /// </summary>
        public void ActualizarEstadisticas(GameClient Uno, GameClient Dos)
        {
            // Either player may be null. Passing the same player twice sends its bars twice.
            foreach (GameClient Jugador in new[] { Uno, Dos })
            {
                if (Jugador != null && Jugador.GetRoleplay() != null && Jugador.GetRoleplay().SocketsBarras)
                {
                    // The message is "estadisticas:" followed by the stats text, addressed by
                    // Habbo Id over the websocket.
                    WebSockets.EnviarEventoID("estadisticas:" + EstadisticasUsuario.DevolverEstadisticasUsuario(Jugador), Jugador.GetHabbo().Id);
                }
            }
        }

        /// <summary>
        /// Llena la vida y la energía si se pide (al comenzar o ganar un evento) y manda las barras del jugador.
        /// </summary>
        public void ActualizarEstadisticas(bool Vida = false, bool Energia = false)
        {
            // The bars are filled before sending, so the client receives the full values.
            if (Vida)
            {
                this.Vida = VidaMaxima;
            }
            if (Energia)
            {
                this.Energia = EnergiaMaxima;
            }
            ActualizarEstadisticas(Usuario, null);
        }
        #endregion

        #region Acciones
        /// <summary>
        /// El jugador puede actuar: no está arrestado (salvo fugado o en motín), paralizado, esposado
        /// ni muerto. Si no, se le dice por qué.
        /// </summary>
        public bool PoderCombatir()
        {
            // The room user is fetched before the checks, but the arrest test runs first. An
            // arrested player outside a room gets the arrest message.
            RoomUser SalaUsuario = Usuario.GetRoomUser();
            // An arrested player who has escaped (Fugado) or is in a riot (Motin) may still act.
            if (Arrestado && !Fugado && !Motin)
            {
                Usuario.SendWhisper("Estas arrestado.", 1);
                return false;
            }
            // Frozen also covers a player waiting for the ambulance, because Muerte freezes them.
            if (SalaUsuario == null || SalaUsuario.Frozen || Esposado || Muerto)
            {
                Usuario.SendWhisper("No puedes hacer esto ahora.", 1);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Solo las cuentas de tres días o más pueden pasar dinero a otros.
        /// </summary>
        public bool TransferirDinero()
        {
            // 259200 seconds is 3 × 24 × 3600. An account created 71 hours ago gets false, and one
            // created 72 hours ago gets true.
            return PlusEnvironment.GetUnixTimestamp() - Usuario.GetHabbo().AccountCreated >= 259200;
        }

        /// <summary>
        /// El jugador puede jugar a la máquina traga monedas: la misma condición que para actuar.
        /// </summary>
        public bool TragaMonedas()
        {
            return PoderCombatir();
        }

        /// <summary>
        /// Corta lo que el jugador estaba haciendo; cada tiempo se termina solo al ver su estado apagado.
        /// </summary>
        public void TerminarAcciones()
        {
            // Clearing a flag is enough to stop the activity, because each timer ends itself when
            // it sees its flag off.
            Entrenando = Leyendo = Pescando = Lago = Minando = PicandoPiedra = Cultivando = Manguera = false;
            RobandoBoveda = RobandoCajero = RobandoSala = RobandoAuto = CapturandoTerritorio = SolicitandoTaxi = false;
            // Handcuffs are also removed, so dying frees a handcuffed player.
            Recargando = Esposado = false;
        }

        /// <summary>
        /// Mata al jugador: guarda su arma, corta sus acciones y lo deja esperando la ambulancia,
        /// o lo manda al hospital si no hay paramédicos.
        /// </summary>
        public void Muerte()
        {
            // The weapon is saved before it is unequipped, so the current magazine is kept.
            if (ArmaEquipada != null)
            {
                GuardarArmas(ArmaEquipada);
                ArmaEquipada = null;
            }
            TerminarAcciones();
            Vida = 0;
            Muerto = true;
            // Effect 0 replaces whatever avatar effect the player had.
            Usuario.GetHabbo().Effects().ApplyEffect(0);
            RoomUser SalaUsuario = Usuario.GetRoomUser();
            // If at least one paramedic is listed and the player is in a room, the body stays
            // frozen in place until the ambulance timer runs. Otherwise the player is marked
            // Paramedico and sent straight to the hospital room.
            if (Juego.EmpParamedico.Count >= 1 && SalaUsuario != null)
            {
                SalaUsuario.Frozen = true;
                SalaUsuario.CanWalk = false;
                SalaUsuario.ClearMovement(true);
                // The ambulance timer counts up from 1.
                MuerteTiempo = 1;
                AdmTiempos.CrearTiempo("ambulancia", 1000, false);
                PlusEnvironment.GetGame().GetClientManager().RadioHospital(Usuario, true, Usuario.GetHabbo().Username + " acaba de ser reportado como muerto en la sala " + Usuario.GetHabbo().CurrentRoomId);
            }
            else
            {
                Paramedico = true;
                Juego.EnviarUsuario(Usuario, Juego.SalaHospital, "");
            }
            // Counted in both branches.
            AgregarEstadistica(TipoEstadistica.Muertes, 1);
            AgregarSemanal(TipoSemanales.Muertes, 1);
        }

        /// <summary>
        /// El jugador le quita a la víctima hasta la décima parte de su dinero.
        /// </summary>
        public void RobarUsuario(GameClient Victima)
        {
            // The upper bound of Next is exclusive. With 250 credits the bound is 250 / 10 + 1 =
            // 26, so 0 to 25 is taken. Under 10 credits the bound is 1, so the amount is always 0.
            int Monto = new Random().Next(0, Victima.GetHabbo().Credits / 10 + 1);
            // A roll of 0 ends the robbery with no credit change or message.
            if (Monto < 1)
            {
                return;
            }
            Victima.GetHabbo().Credits -= Monto;
            Victima.GetRoleplay().ActualizarCreditos();
            Usuario.GetHabbo().Credits += Monto;
            ActualizarCreditos();
            // Bubble 3 is the value ChatColor.Red uses.
            Juego.Chat(Usuario, "*le roba $" + Monto + " a " + Victima.GetHabbo().Username + "*", 3);
        }

        /// <summary>
        /// Paga la recompensa puesta por la cabeza de este jugador a quien lo mató.
        /// </summary>
        public void DarRecompensa(GameClient Cazador)
        {
            // The bounty is paid at its current value and then cleared, so a second call pays 0.
            Cazador.GetHabbo().Credits += PremioRecompensa;
            Cazador.GetRoleplay().ActualizarCreditos();
            Juego.Chat(Cazador, "*cobra la recompensa de $" + PremioRecompensa + " por " + Usuario.GetHabbo().Username + "*", 3);
            PremioRecompensa = 0;
            Recompensa = false;
        }
        #endregion

        #region Distancias
        /// <summary>
        /// Both this property and UsuarioSala return the player's room user, which is null outside
        /// a room.
        /// </summary>
        public RoomUser GetRoomUser
        {
            get { return Usuario.GetRoomUser(); }
        }

        public static RoomUser UsuarioSala(GameClient Usuario)
        {
            return Usuario.GetRoomUser();
        }

        /// <summary>
        /// Hay en la sala un objeto de esa base a Distancia casillas o menos del jugador.
        /// </summary>
        public bool DistanciaItem(Room Sala, int BaseId, int Distancia = 1)
        {
            // Distance is measured on each axis separately, so the area is a square. Distancia 1
            // covers the 3 by 3 tiles around the player, diagonals included.
            return Cerca(Sala, Objeto => Objeto.BaseItem == BaseId, Distancia);
        }

        public bool DistanciaItemInteraccion(Room Sala, InteractionType Tipo, int Distancia)
        {
            // Items without base data are skipped rather than dereferenced.
            return Cerca(Sala, Objeto => Objeto.GetBaseItem() != null && Objeto.GetBaseItem().InteractionType == Tipo, Distancia);
        }

        /// <summary>
        /// Only floor items are checked. Outside a room, or with no room given, the answer is
        /// false.
        /// </summary>
        private bool Cerca(Room Sala, Func<Item, bool> Filtro, int Distancia)
        {
            RoomUser SalaUsuario = Usuario.GetRoomUser();
            if (Sala == null || SalaUsuario == null)
            {
                return false;
            }
            return Sala.GetRoomItemHandler().GetFloor.Any(Objeto => Filtro(Objeto) && Math.Abs(Objeto.GetX - SalaUsuario.X) <= Distancia && Math.Abs(Objeto.GetY - SalaUsuario.Y) <= Distancia);
        }

        /// <summary>
        /// Los dos usuarios están en la misma sala, a Distancia casillas o menos.
        /// </summary>
        public bool DistanciaUsuario(RoomUser Uno, RoomUser Dos, int Distancia)
        {
            // Both users must be in the same room, with the same square test as Cerca. Users at
            // (3,4) and (5,5) are within Distancia 2, but not within 1.
            return Uno != null && Dos != null && Uno.RoomId == Dos.RoomId && Math.Abs(Uno.X - Dos.X) <= Distancia && Math.Abs(Uno.Y - Dos.Y) <= Distancia;
        }
        #endregion
    }
}
