/*
 * Keeps a room user frozen for 60000 ms, counting down 1000 ms per Execute call. If something else
 * clears Frozen first, the timer gives walking back and ends early. Otherwise, when time runs out,
 * it clears Frozen, restores CanWalk and whispers the player that the effect is over.
 */
namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    using Plus.HabboHotel.GameClients;
    using Plus.HabboHotel.Roleplay.Tiempos;
    using System;

    public class ParalizarTiempo : TiempoRol
    {
        public ParalizarTiempo(string Tipo, GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            // Unlike the other timers, this one sends no progress whispers, so TiempoCuenta is
            // never used.
            this.TiempoRestante = 60000;
        }

        public override void Execute()
        {
            try
            {
                if (this.Client != null && this.Client.GetHabbo() != null && this.Client.GetRoleplay() != null)
                {
                    if (this.Client.GetRoomUser() != null)
                    {
                        // An early unfreeze by other code is detected here; CanWalk is set again
                        // only if it is still off.
                        if (!this.Client.GetRoomUser().Frozen)
                        {
                            if (!this.Client.GetRoomUser().CanWalk)
                            {
                                this.Client.GetRoomUser().CanWalk = true;
                            }
                            this.Finalizar();
                        }
                        else
                        {
                            this.TiempoRestante -= 1000;
                            if (this.TiempoRestante <= 0)
                            {
                                this.Client.GetRoomUser().Frozen = false;
                                this.Client.GetRoomUser().CanWalk = true;
                                this.Client.SendWhisper("El efecto paralizante termino", 1);
                                this.Finalizar();
                            }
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
