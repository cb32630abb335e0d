using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using Plus.Core;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay.Eventos.Tipos;

namespace Plus.HabboHotel.Roleplay.Eventos
{
    /// <summary>
    /// Los eventos en curso, uno por modo: el primer participante de una sala de evento lo crea
    /// (ParticiparComando) y cada participante queda unido a él en Rol.Evento. Un reloj de un
    /// segundo revisa las partidas (Check las empieza al llenarse y las termina) y anuncia los
    /// eventos programados a su hora.
    /// </summary>
    public static class AdmEventos
    {
        #region Datos
        private static readonly ConcurrentDictionary<Eventos, IEvento> Partidas = new ConcurrentDictionary<Eventos, IEvento>();

        /// <summary>
        /// Los eventos en curso por modo. Uno terminado (Stop) sale al leerlos y devuelve a sus
        /// jugadores, para que el siguiente participante cree uno nuevo.
        /// </summary>
        public static ConcurrentDictionary<Eventos, IEvento> RunningGames
        {
            get
            {
                foreach (KeyValuePair<Eventos, IEvento> Partida in Partidas)
                {
                    if (Partida.Value.Finished() && Partidas.TryRemove(Partida))
                    {
                        foreach (int Id in Partida.Value.GetPlayers().ToList())
                        {
                            GameClient Jugador = PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(Id);
                            if (Jugador != null && Jugador.GetRoleplay() != null)
                            {
                                Partida.Value.RemovePlayerFromGame(Jugador);
                            }
                        }
                    }
                }
                return Partidas;
            }
        }
        #endregion

        #region Partidas
        /// <summary>
        /// Crea el evento del modo nombrado ("unovsuno", "nascar") si no hay otro de ese modo en curso.
        /// </summary>
        public static void CreateGame(string Nombre, int MaxJugadores)
        {
            Eventos Modo = ListaEventos.GetGameModeType(Nombre);
            switch (Modo)
            {
                case Eventos.UnoVsUno:
                    Partidas.TryAdd(Modo, new UnoVsUno(MaxJugadores, Modo));
                    break;
                case Eventos.Nascar:
                    Partidas.TryAdd(Modo, new Nascar(MaxJugadores, Modo));
                    break;
            }
        }

        public static IEvento GetGame(Eventos Modo)
        {
            IEvento Partida;
            return RunningGames.TryGetValue(Modo, out Partida) ? Partida : null;
        }

        /// <summary>
        /// Une al jugador al evento. Devuelve "OK", o el motivo por el que no entra, que también
        /// se le susurra. Forzar lo une aunque el evento haya comenzado o esté lleno.
        /// </summary>
        public static string AddPlayerToGame(IEvento Partida, GameClient Jugador, string Equipo, bool Forzar)
        {
            string Motivo = "OK";
            if (Partida == null || Partida.Finished())
            {
                Motivo = "No hay evento en curso.";
            }
            else if (!Forzar && (Partida.HasGameStarted() || Partida.IsGameStarting()))
            {
                Motivo = "El evento ya comenzo.";
            }
            else if (!Forzar && Partida.GetPlayerCount() >= Partida.GetMaxPlayers())
            {
                Motivo = "El evento esta lleno.";
            }
            else if (!Partida.AddPlayerToGame(Jugador, Partida.GetTeam(Equipo)))
            {
                Motivo = "Ya estas en este evento.";
            }

            if (Motivo != "OK")
            {
                Jugador.SendWhisper(Motivo, 1);
                return Motivo;
            }
            Jugador.GetRoleplay().Evento = Partida;
            return Motivo;
        }
        #endregion

        #region Eventos automaticos
        /// <summary>
        /// Los eventos programados (rol_eventos_automaticos), a su hora del reloj de la ciudad.
        /// </summary>
        public static List<EventosAutomaticos> Programados = new List<EventosAutomaticos>();
        private static Timer Reloj;

        public static void Iniciar()
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT modo, hora, minuto FROM rol_eventos_automaticos");
                DataTable Filas = dbClient.GetTable();
                if (Filas != null)
                {
                    foreach (DataRow Fila in Filas.Rows)
                    {
                        Programados.Add(new EventosAutomaticos(ListaEventos.GetGameModeType(Fila["modo"].ToString()), Convert.ToInt32(Fila["hora"]), Convert.ToInt32(Fila["minuto"])));
                    }
                }
            }
            Reloj = new Timer(Revisar, null, 1000, 1000);
        }

        /// <summary>
        /// Anuncia una vez el evento programado que llega a su hora y revisa las partidas en curso.
        /// </summary>
        private static void Revisar(object Estado)
        {
            try
            {
                foreach (EventosAutomaticos Programado in Programados.ToList())
                {
                    bool EsLaHora = Programado.Hour == Tiempo.Tiempo.Rol_Horas && Programado.Minute == Tiempo.Tiempo.Rol_Minutos;
                    if (EsLaHora && !Programado.Activated)
                    {
                        PlusEnvironment.GetGame().GetClientManager().CNN(null, true, "Abrio el evento " + Programado.Mode + ", ve a su sala y usa :participar.");
                    }
                    Programado.Activated = EsLaHora;
                }
                foreach (IEvento Partida in RunningGames.Values)
                {
                    Partida.Check();
                }
            }
            catch (Exception e)
            {
                ExceptionLogger.LogRoleplayException(e);
            }
        }
        #endregion
    }
}
