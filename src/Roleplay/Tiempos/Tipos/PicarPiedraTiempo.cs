/*
 * Lets an arrested player break a stone for 60000 ms to take one minute off their sentence,
 * counting 1000 ms per Execute call. Each call checks the stone-breaking flag, that the player is
 * awake and within distance 1 of Juego.FurniPiedra, alive, and has a sentence of at least 2
 * minutes. Otherwise the work stops. At the halfway point a whisper is sent. When done,
 * ArrestadoDurante is reduced by one and 3 achievement points are given.
 */
namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    using Plus.HabboHotel.GameClients;
    using Plus.HabboHotel.Roleplay.Tiempos;
    using System;

    public class PicarPiedraTiempo : TiempoRol
    {
        public PicarPiedraTiempo(string Tipo, GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            this.TiempoRestante = 60000;
        }

        public override void Execute()
        {
            try
            {
                if (((this.Client != null) && (this.Client.GetHabbo() != null)) && (this.Client.GetRoleplay() != null))
                {
                    if (this.Client.GetRoomUser() != null)
                    {
                        // The ArrestadoDurante < 2 check means breaking stone can never take the
                        // sentence below 1 minute. For example, at 2 minutes one finished stone
                        // leaves 1, and the next attempt stops at once.
                        if ((!this.Client.GetRoleplay().PicandoPiedra || this.Client.GetHabbo().GetRoomUser().IsAsleep) || (!this.Client.GetRoleplay().DistanciaItem(this.Client.GetHabbo().CurrentRoom, Juego.FurniPiedra, 1) || this.Client.GetRoleplay().Arrestado && this.Client.GetRoleplay().Fugado || (this.Client.GetRoleplay().Muerto || (this.Client.GetRoleplay().ArrestadoDurante < 2))))
                        {
                            Juego.Chat(this.Client, "*dejo de picar la piedra*", 3);
                            this.Finalizar();
                        }
                        else
                        {
                            this.TiempoCuenta++;
                            this.TiempoRestante -= 1000;
                            if (this.TiempoRestante <= 0)
                            {
                                this.Client.GetRoleplay().PicandoPiedra = false;
                                Juego.Chat(this.Client, "*termino de picar la piedra*", 7);
                                this.Client.SendWhisper("Se te reducio un minuto de sentencia en la prision.", 1);
                                // Lowering ArrestadoDurante is enough to shorten a running prison
                                // timer, which caps its remaining time by this value on its next
                                // call.
                                this.Client.GetRoleplay().ArrestadoDurante--;
                                Plus.HabboHotel.Users.HabboStats stats = this.Client.GetHabbo().GetStats();
                                stats.AchievementPoints += 3;
                                this.Finalizar();
                            }
                            else
                            {
                                // At 30 calls, TiempoRestante is 30000 ms, which matches the text.
                                // After the reset, the count would reach 30 again only when the
                                // timer is already finishing.
                                if (this.TiempoCuenta == 30)
                                {
                                    this.Client.SendWhisper("Te restan 30 segundos para terminar de picar la piedra", 1);
                                    this.TiempoCuenta = 0;
                                }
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
