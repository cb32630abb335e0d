/*
 * Heals a player in the hospital room in steps, one heal every five calls. Each Execute call
 * removes 1000 ms; when the 5000 ms wait runs out it adds a random amount to Vida, larger for VIP
 * rank above 1, and rearms the wait until Vida reaches VidaMaxima. The timer ends, leaving Curado
 * false, when Vida is already full, when Curado is no longer set or when the player leaves
 * Juego.SalaHospital.
 */
using System;
using Plus.Sockets.Eventos;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    /// <summary>
    /// Curación del hospital.
    /// </summary>
    public class VidaTiempo : TiempoRol
    {
        public VidaTiempo(string Tipo, GameClients.GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            TiempoRestante = 1 * 1000 * 5;
        }

        public override void Execute()
        {
            try
            {
                if (Client == null || Client.GetHabbo() == null || Client.GetRoleplay() == null)
                {
                    Finalizar();
                    return;
                }

                // Vida at or above VidaMaxima is clamped to the maximum, and healing ends.
                if (!(Client.GetRoleplay().Vida < Client.GetRoleplay().VidaMaxima))
                {
                    Client.GetRoleplay().Vida = Client.GetRoleplay().VidaMaxima;
                    Client.GetRoleplay().Curado = false;
                    Finalizar();
                    return;
                }

                if (!Client.GetRoleplay().Curado)
                {
                    Finalizar();
                    return;
                }

                if (!(Client.GetHabbo().CurrentRoomId == Juego.SalaHospital))
                {
                    Client.GetRoleplay().Curado = false;
                    Client.SendWhisper("Tu proceso en el hospital finalizo");
                    Finalizar();
                    return;
                }

                // Five calls of 1000 ms each pass before every heal.
                TiempoRestante = TiempoRestante - 1000;

                if (TiempoRestante > 0)
                    return;

                int Curacion;
                // VIP rank above 1 draws from Next(32, 44), and everyone else draws from Next(14,
                // 31).
                if (Client.GetHabbo().VIPRank > 1)
                    Curacion = Random.Next(32, 44);
                else
                    Curacion = Random.Next(14, 31);
                int UsuarioHP = Client.GetRoleplay().Vida;
                int UsuarioHPMaxima = Client.GetRoleplay().VidaMaxima;

                // With Vida 50 of 100 and a heal of 20, the result is 70 and a new 5000 ms wait.
                // With Vida 80 and a heal of 20, the sum reaches 100, which is not below the
                // maximum, so Vida is set to 100 and healing ends.
                if (UsuarioHP + Curacion < UsuarioHPMaxima)
                {
                    Client.GetRoleplay().Curado = true;
                    Client.GetRoleplay().Vida += Curacion;
                    TiempoRestante = 1 * 1000 * 5;
                    Client.SendWhisper("Tu vida ahora es " + Client.GetRoleplay().Vida + "/" + Client.GetRoleplay().VidaMaxima);
                    // When SocketsBarras is set, the updated stats are pushed to the user's
                    // websocket as an "estadisticas:" event.
                    if (Client.GetRoleplay().SocketsBarras) Sockets.WebSockets.EnviarEventoID("estadisticas:" + EstadisticasUsuario.DevolverEstadisticasUsuario(Client), Client.GetHabbo().Id);
                }
                else
                {
                    Client.GetRoleplay().Curado = false;
                    Client.GetRoleplay().Vida = UsuarioHPMaxima;
                    Client.SendWhisper("Tu vida esta completa " + Client.GetRoleplay().Vida + "/" + Client.GetRoleplay().VidaMaxima);
                    if (Client.GetRoleplay().SocketsBarras) Sockets.WebSockets.EnviarEventoID("estadisticas:" + EstadisticasUsuario.DevolverEstadisticasUsuario(Client), Client.GetHabbo().Id);
                    Finalizar();
                }
            }
            catch (Exception e)
            {
                // Any exception ends the healing timer through Finalizar, leaving Curado as it
                // was.
                Finalizar();
            }
        }
    }
}
