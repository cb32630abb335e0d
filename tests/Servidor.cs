using System;
using System.IO;
using System.Threading;
using Plus;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay.Tiempos;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plus.Tests
{
    /// <summary>
    /// Starts the server once, as Program does, on the database that .ci/run loads, and runs
    /// console lines through Consola, giving back what the players received.
    /// </summary>
    public static class Servidor
    {
        private static readonly object Cerrojo = new object();
        private static bool Iniciado;

        public static void Iniciar()
        {
            lock (Cerrojo)
            {
                if (Iniciado)
                {
                    return;
                }
                string Carpeta = AppContext.BaseDirectory;
                while (!File.Exists(Path.Combine(Carpeta, "config.ini")))
                {
                    Carpeta = Path.GetDirectoryName(Carpeta);
                }
                Inicio.Iniciar(Program.LeerConfiguracion(Path.Combine(Carpeta, "config.ini")));
                Iniciado = true;
            }
        }

        /// <summary>
        /// Runs the lines and returns the output they produced, waiting the given milliseconds
        /// afterwards for timers and walks.
        /// </summary>
        public static string Ejecutar(int Espera, params string[] Lineas)
        {
            return Capturar(() =>
            {
                foreach (string Linea in Lineas)
                {
                    Consola.Ejecutar(Linea);
                }
                Thread.Sleep(Espera);
            });
        }

        /// <summary>
        /// Runs the action and returns what the players received meanwhile.
        /// </summary>
        public static string Capturar(Action Accion)
        {
            Iniciar();
            StringWriter Salida = new StringWriter();
            TextWriter Antes = Console.Out;
            Console.SetOut(TextWriter.Synchronized(Salida));
            try
            {
                Accion();
            }
            finally
            {
                Console.SetOut(Antes);
            }
            return Salida.ToString();
        }

        public static string Ejecutar(params string[] Lineas)
        {
            return Ejecutar(0, Lineas);
        }

        /// <summary>
        /// The connected player of that name, or null.
        /// </summary>
        public static GameClient Cliente(string Nombre)
        {
            return PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Nombre);
        }

        /// <summary>
        /// The player's running timer of that type.
        /// </summary>
        public static TiempoRol Temporizador(string Nombre, string Tipo)
        {
            return Cliente(Nombre).GetRoleplay().AdmTiempos.TiemposActivos[Tipo];
        }

        /// <summary>
        /// Runs the timer's last second now and returns what the players received.
        /// </summary>
        public static string Terminar(TiempoRol Reloj)
        {
            Reloj.TiempoRestante = 1000;
            return Capturar(Reloj.Execute);
        }

        /// <summary>
        /// Waits up to 20 s for a walk, a timer or the page to get there; whether it did.
        /// </summary>
        public static bool Hasta(Func<bool> Condicion)
        {
            for (int i = 0; i < 200; i++)
            {
                if (Condicion())
                {
                    return true;
                }
                Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>
        /// The first value the SQL returns, or null.
        /// </summary>
        public static string Consulta(string Sql)
        {
            Iniciar();
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery(Sql);
                return dbClient.GetString();
            }
        }
    }
}
