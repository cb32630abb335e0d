/*
 * Keeps a static roleplay calendar and clock shared across the game. SacarHoraGuardada loads the
 * saved values. EmpezarTiempo then starts a 250 ms timer whose ticks advance the clock through
 * IncrementarHora, and GuardarTiempo writes the current values back. If the timer starts before
 * the load, the clock counts up from the default zeros until the load overwrites them.
 */
using System;
using System.Timers;
using System.Data;
using Plus.Database.Interfaces;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.GameClients;
using Plus.Sockets.Eventos;

namespace Plus.HabboHotel.Roleplay.Tiempo
{
    class Tiempo
    {
        public static int Rol_Dias { get; set; }
        public static int Rol_Mes { get; set; }
        public static int Rol_Anos { get; set; }
        public static int Rol_Horas { get; set; }
        public static int Rol_Minutos { get; set; }
        public static int Rol_Segundos { get; set; }
        private static System.Timers.Timer HorasRolePlay;

        public static void SacarHoraGuardada()
        {
            using (IQueryAdapter Consulta = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                // Only the row with the highest rol_year is read.
                Consulta.SetQuery("SELECT * FROM rol_tiempo ORDER BY rol_year DESC LIMIT 1");

                DataRow Fila = Consulta.GetRow();

                Rol_Dias = Convert.ToInt32(Fila["rol_day"]);
                Rol_Mes = Convert.ToInt32(Fila["rol_month"]);
                Rol_Anos = Convert.ToInt32(Fila["rol_year"]);
                Rol_Horas = Convert.ToInt32(Fila["rol_hours"]);
                Rol_Minutos = Convert.ToInt32(Fila["rol_minutes"]);
                Rol_Segundos = Convert.ToInt32(Fila["rol_seconds"]);
            }
        }

        /// <summary>
        /// Each unit rolls over past its limit: 60 seconds, 60 minutes, 24 hours, 30 days, 12
        /// months. A minute holds 60 ticks, 15 real seconds.
        /// </summary>
        public static void IncrementarHora(object sender, ElapsedEventArgs e)
        {
            Rol_Segundos = checked(Rol_Segundos +1);
            if (Rol_Segundos >= 60) { Rol_Minutos = checked(Rol_Minutos + 1); Rol_Segundos = 0;
                // Broadcast and lighting run only on a minute change. Both run before the hour
                // rollover, so they see minute 60 for one call at most.
                ActualizarTiempo.EnviarTiempo();
                EstadoDias.LlamarFuncionesEstadosDias();
            }

            // A full rollover can happen in one tick. At 23:59:59 the next tick makes second 60,
            // then minute 60, then hour 24, which leaves 0:00:00 of the next day.
            if (Rol_Minutos >= 60) { Rol_Horas = checked(Rol_Horas + 1); Rol_Minutos = 0; }
            if (Rol_Horas >= 24) { Rol_Dias = checked(Rol_Dias + 1); Rol_Horas = 0; }
            // Days run from 1 to 30 and months from 1 to 12, while hours start at 0.
            if (Rol_Dias > 30) { Rol_Mes = checked(Rol_Mes + 1); Rol_Dias = 1; }
            if (Rol_Mes > 12) { Rol_Anos = checked(Rol_Anos + 1); Rol_Mes = 1; }
        }

        public static void EmpezarTiempo()
        {
            HorasRolePlay = new System.Timers.Timer();
            HorasRolePlay.Elapsed += new ElapsedEventHandler(IncrementarHora);
            // At 250 ms per tick, a game minute lasts 15 real seconds, a game hour 15 real minutes
            // and a game day 6 real hours.
            HorasRolePlay.Interval = 250;
            HorasRolePlay.Enabled = true;
        }

        public static void EnviarHoraUsuario(GameClient Usuario)
        {
            // Values are not zero-padded: day 5, month 3, year 1 at 7:05:00 shows as
            // 5/3/1<br>7:5:0.
            Usuario.SendNotification(Rol_Dias + "/" + Rol_Mes + "/" + Rol_Anos + "<br>" + Rol_Horas + ":" + Rol_Minutos + ":" + Rol_Segundos);
        }

        public static void GuardarTiempo()
        {
            using (IQueryAdapter Consulta = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                // The UPDATE has no WHERE clause, so every row of rol_tiempo receives the same
                // values.
                Consulta.SetQuery("UPDATE `rol_tiempo` SET `rol_day` = @dia, `rol_month` = @mes, `rol_year` = @ano, `rol_hours` = @hora, `rol_minutes` = @minuto, `rol_seconds` = @segundo");
                Consulta.AddParameter("dia", Rol_Dias);
                Consulta.AddParameter("mes", Rol_Mes);
                Consulta.AddParameter("hora", Rol_Horas);
                Consulta.AddParameter("ano", Rol_Anos);
                Consulta.AddParameter("minuto", Rol_Minutos);
                Consulta.AddParameter("segundo", Rol_Segundos);
                Consulta.RunQuery();
            }
        }
    }
}
