using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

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
    /// Une las partes del servidor: el núcleo, los comandos y los objetos con su interacción.
    /// </summary>
    public static class Inicio
    {
        public static void Iniciar(Dictionary<string, string> Configuracion)
        {
            // Los números que se pegan en el SQL llevan punto decimal.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

            PlusEnvironment.Initialize("Server=" + Configuracion["db.hostname"] + ";Port=" + Configuracion["db.port"] +
                ";User Id=" + Configuracion["db.username"] + ";Password=" + Configuracion["db.password"] +
                ";Database=" + Configuracion["db.name"] + ";SslMode=None;Pooling=true");

            Consola.RegistrarComandos(PlusEnvironment.GetGame().GetChatManager().GetCommands());
        }
    }
}
