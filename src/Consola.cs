using System;
using System.Collections.Generic;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Items.Interactor;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Rooms.Chat.Commands;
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
            { InteractionType.CAMION, new InteractorCamion() }
        };

        public static void RegistrarComandos(CommandManager Comandos)
        {
            Comandos.Register("armas", new ArmasComando());
            Comandos.Register("ascendermafia", new SubirMafiaComando());
            Comandos.Register("autos", new AutosComando());
            Comandos.Register("bajarmafia", new BajarMafiaComando());
            Comandos.Register("cancelarventaterreno", new CancelarVentaTerrenoComando());
            Comandos.Register("cargar", new CargarComando());
            Comandos.Register("chatmafia", new ChatMafiaComando());
            Comandos.Register("ciudadano", new CiudadanoComando());
            Comandos.Register("conectados", new ConectadosComando());
            Comandos.Register("contratar", new ContratarComando());
            Comandos.Register("crearmafia", new CrearMafiaComando());
            Comandos.Register("descargar", new DescargarComando());
            Comandos.Register("despedir", new DespedirComando());
            Comandos.Register("eliminarmafia", new EliminarMafiaComando());
            Comandos.Register("empleados", new EmpleadosComando());
            Comandos.Register("empresas", new EmpresasComando());
            Comandos.Register("expulsarmafia", new ExpulsarMafiaComando());
            Comandos.Register("invitarmafia", new InvitarMafiaComando());
            Comandos.Register("mafia", new MafiaComando());
            Comandos.Register("manguera", new MangueraComando());
            Comandos.Register("mapa", new MapaComando());
            Comandos.Register("miscomandos", new MisComandosComando());
            Comandos.Register("mochila", new MochilaComando());
            Comandos.Register("parartrabajo", new PararTrabajoComando());
            Comandos.Register("pescar", new PescarComando());
            Comandos.Register("precios", new PreciosComando());
            Comandos.Register("puesto", new PuestoComando());
            Comandos.Register("radio", new RadioComando());
            Comandos.Register("renunciar", new RenunciarComando());
            Comandos.Register("salaid", new SalaIdComando());
            Comandos.Register("salasactivas", new SalasActivasComando());
            Comandos.Register("salirmafia", new SalirMafiaComando());
            Comandos.Register("sancionar", new SancionarComando());
            Comandos.Register("territorio", new TerritorioComando());
            Comandos.Register("territorios", new TerritoriosComando());
            Comandos.Register("tiempos", new TiemposComando());
            Comandos.Register("trabajar", new TrabajarComando());
            Comandos.Register("yo", new YoComando());
        }

        /// <summary>
        /// Ejecuta una línea; devuelve false con "quit", tras desconectar a todos.
        /// </summary>
        public static bool Ejecutar(string Linea)
        {
            string[] Partes = Linea.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (Partes.Length == 0)
            {
                return true;
            }
            if (Partes[0] == "quit")
            {
                foreach (GameClient Cliente in PlusEnvironment.GetGame().GetClientManager().GetClients)
                {
                    Cliente.Disconnect(true);
                }
                return false;
            }
            try
            {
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
                    Console.WriteLine("No se entiende: " + Linea);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error en \"" + Linea + "\": " + e);
            }
            return true;
        }

        private static void Conectar(string Nombre)
        {
            GameClient Cliente = PlusEnvironment.GetGame().GetClientManager().Login(Nombre);
            Console.WriteLine(Cliente == null ? "No existe el usuario " + Nombre + "." : Cliente.GetHabbo().Username + " se conecto.");
        }

        private static void Accion(string Nombre, string Verbo, string Resto)
        {
            GameClient Cliente = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Nombre);
            if (Cliente == null)
            {
                Console.WriteLine(Nombre + " no esta conectado.");
                return;
            }
            Room Sala = Cliente.GetHabbo().CurrentRoom;
            RoomUser Usuario = Sala == null ? null : Sala.GetRoomUserManager().GetRoomUserByHabbo(Cliente.GetHabbo().Id);

            switch (Verbo)
            {
                case "enter":
                    Room Nueva = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(Convert.ToInt32(Resto));
                    if (Nueva == null)
                    {
                        Console.WriteLine("No existe la sala " + Resto + ".");
                        return;
                    }
                    Nueva.GetRoomUserManager().AddUser(Cliente);
                    return;
                case "logout":
                    Cliente.Disconnect(true);
                    Console.WriteLine(Cliente.GetHabbo().Username + " se desconecto.");
                    return;
            }

            if (Usuario == null)
            {
                Console.WriteLine(Nombre + " no esta en ninguna sala.");
                return;
            }
            switch (Verbo)
            {
                case "walk":
                    string[] Posicion = Resto.Split(' ');
                    Usuario.MoveTo(Convert.ToInt32(Posicion[0]), Convert.ToInt32(Posicion[1]));
                    break;
                case "say":
                    if (!PlusEnvironment.GetGame().GetChatManager().GetCommands().Parse(Cliente, Resto))
                    {
                        Usuario.OnChat(0, Resto, false);
                    }
                    break;
                case "use":
                    Item Objeto = Sala.GetRoomItemHandler().GetItem(Convert.ToInt32(Resto));
                    IFurniInteractor Interactor;
                    if (Objeto == null)
                    {
                        Console.WriteLine("No hay objeto " + Resto + " en la sala.");
                    }
                    else if (Interactores.TryGetValue(Objeto.GetBaseItem().InteractionType, out Interactor))
                    {
                        Interactor.OnTrigger(Cliente, Objeto, 0, Sala.OwnerId == Cliente.GetHabbo().Id);
                    }
                    break;
                default:
                    Console.WriteLine("No se entiende: " + Nombre + " " + Verbo + " " + Resto);
                    break;
            }
        }
    }
}
