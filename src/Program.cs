using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using log4net;
using log4net.Config;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Asaltos;
using Plus.HabboHotel.Roleplay.Combate;
using Plus.HabboHotel.Roleplay.Comida;
using Plus.HabboHotel.Roleplay.Eventos;
using Plus.HabboHotel.Roleplay.Mafias;
using Plus.HabboHotel.Roleplay.Tiempo;
using Plus.Sockets;

namespace Plus
{
    /// <summary>
    /// Arranca el servidor con el archivo de configuración dado (config.ini por defecto) y lee
    /// por la entrada, línea a línea, las acciones de los jugadores hasta "quit" o el final.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Inicio.Iniciar(LeerConfiguracion(args.Length > 0 ? args[0] : "config.ini"));
            Console.WriteLine("Servidor listo.");

            string Linea;
            while ((Linea = Console.ReadLine()) != null && Consola.Ejecutar(Linea))
            {
            }
            Consola.Ejecutar("quit");
        }

        /// <summary>
        /// Lee las líneas "clave=valor"; las vacías y las que empiezan por '#' se saltan.
        /// </summary>
        public static Dictionary<string, string> LeerConfiguracion(string Ruta)
        {
            Dictionary<string, string> Configuracion = new Dictionary<string, string>();
            foreach (string Linea in File.ReadAllLines(Ruta))
            {
                int Igual = Linea.IndexOf('=');
                if (Linea.Trim().StartsWith("#") || Igual < 0)
                {
                    continue;
                }
                Configuracion[Linea.Substring(0, Igual).Trim()] = Linea.Substring(Igual + 1).Trim();
            }
            return Configuracion;
        }
    }

    /// <summary>
    /// Une las partes del servidor: el núcleo, el rol, el websocket y los comandos.
    /// </summary>
    public static class Inicio
    {
        public static void Iniciar(Dictionary<string, string> Configuracion)
        {
            BasicConfigurator.Configure(LogManager.GetRepository(Assembly.GetEntryAssembly() ?? typeof(Inicio).Assembly));

            // Los números que se pegan en el SQL llevan punto decimal.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

            PlusEnvironment.Initialize("Server=" + Configuracion["db.hostname"] + ";Port=" + Configuracion["db.port"] +
                ";User Id=" + Configuracion["db.username"] + ";Password=" + Configuracion["db.password"] +
                ";Database=" + Configuracion["db.name"] + ";SslMode=None;Pooling=true");

            // Antes de que entre ningún jugador: los catálogos, los registros del rol, los 48
            // ajustes de Juego (su inicializador también arranca los incendios) y el reloj.
            PlusEnvironment.GetGame().CargarCatalogos();
            AdmComida.Init();
            AdmTerritorios.Init();
            AdmCombate.Init();
            AdmAsaltos.Init();
            RuntimeHelpers.RunClassConstructor(typeof(Juego).TypeHandle);
            Tiempo.SacarHoraGuardada();
            Tiempo.EmpezarTiempo();
            AdmEventos.Iniciar();

            WebSockets.webSocketsIp = Configuracion["websocket.host"];
            WebSockets.webSocketsPort = Convert.ToInt32(Configuracion["websocket.port"]);
            new WebSockets().Init();

            Consola.RegistrarComandos(PlusEnvironment.GetGame().GetChatManager().GetCommands());
        }
    }
}
