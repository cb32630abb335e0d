/*
 * Keeps a dead player down for 180000 ms, counting 1000 ms per Execute call. Each call requires
 * Muerto to be set and Vida to be 0 or below; if either condition fails, the player was revived
 * some other way and the timer just ends. Every 60 calls MuerteTiempo drops and the remaining
 * minutes are whispered. When time runs out, the player is brought back to life: health is full
 * again, the motto is restored, walking is unlocked, and a repeating "hambre" timer is started.
 */
namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    using Plus.HabboHotel.GameClients;
    using Plus.HabboHotel.Roleplay.Tiempos;
    using System;

    public class MuertoTiempo : TiempoRol
    {
        public MuertoTiempo(string Tipo, GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            // The length is fixed at three minutes, whatever MuerteTiempo holds, so the whispered
            // minutes can differ from the real time left.
            this.TiempoRestante = 180000;
        }

        public override void Execute()
        {
            try
            {
                if (this.Client != null && this.Client.GetHabbo() != null && this.Client.GetRoleplay() != null)
                {
                    // Without a room user the call returns, pausing the countdown without ending
                    // the timer.
                    if (this.Client.GetRoomUser() != null)
                    {
                        if (this.Client.GetRoleplay().Muerto && !(this.Client.GetRoleplay().Vida > 0))
                        {
                            this.TiempoCuenta++;
                            this.TiempoRestante -= 1000;
                            if (this.TiempoCuenta == 60)
                            {
                                this.Client.GetRoleplay().MuerteTiempo--;
                            }
                            if (this.TiempoRestante <= 0)
                            {
                                Juego.Chat(this.Client, "*volvio a la vida " + this.Client.GetHabbo().Username + "*", 4);
                                // Health is restored to VidaMaxima rather than a fixed value, and
                                // the death and paramedic flags are cleared together so the player
                                // is not seen as still awaiting care.
                                this.Client.GetRoleplay().Vida = this.Client.GetRoleplay().VidaMaxima;
                                this.Client.GetRoleplay().Muerto = false;
                                this.Client.GetRoleplay().Paramedico = false;
                                this.Client.GetHabbo().Motto = this.Client.GetRoleplay().MisionEstatica;
                                Juego.Poof(this.Client, "poof");
                                // The hunger timer is started again on revival; the true argument
                                // is passed as the Duracion flag.
                                this.Client.GetRoleplay().AdmTiempos.CrearTiempo("hambre", 1000, true);
                                this.Client.GetHabbo().GetRoomUser().UnlockWalking();
                                // Updated statistics are pushed over the web socket only for
                                // players with SocketsBarras enabled.
                                if (this.Client.GetRoleplay().SocketsBarras)
                                {
                                    Plus.Sockets.WebSockets.EnviarEventoID("estadisticas:" + Plus.Sockets.Eventos.EstadisticasUsuario.DevolverEstadisticasUsuario(this.Client), this.Client.GetHabbo().Id);
                                }
                                this.Finalizar();
                            }
                            else
                            {
                                if (this.TiempoCuenta == 60)
                                {
                                    this.Client.SendWhisper("Te restan " + this.Client.GetRoleplay().MuerteTiempo + " minuto(s) para recuperarte.", 1);
                                    this.TiempoCuenta = 0;
                                }
                            }
                        }
                        else
                        {
                            this.Finalizar();
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    this.Finalizar();
                }
            }
            catch (Exception)
            {
                this.Finalizar();
            }
        }
    }
}
