/*
 * Saves the roleplay clock, then broadcasts it as "reloj:" day, month, year, hour, minute and
 * second to every eligible connected player.
 */
using Plus.HabboHotel.Groups;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Tiempo;


namespace Plus.Sockets.Eventos
{
    class ActualizarTiempo
    {


        public static void EnviarTiempo()
        {
            Tiempo.GuardarTiempo();
            WebSockets.EnviarEventoGeneral("reloj:"+Tiempo.Rol_Dias+","+Tiempo.Rol_Mes+","+Tiempo.Rol_Anos+","+Tiempo.Rol_Horas+","+Tiempo.Rol_Minutos+","+Tiempo.Rol_Segundos);
        }
    }
}
