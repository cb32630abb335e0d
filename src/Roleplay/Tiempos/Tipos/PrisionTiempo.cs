/*
 * Holds a player in prison for ArrestadoDurante minutes, counting down 1000 ms per Execute call.
 * Every 60 calls it lowers ArrestadoDurante and whispers the minutes left. Each call also caps the
 * remaining time by the current sentence, so cuts made elsewhere take effect. If Arrestado is
 * cleared by other code, the timer wipes the wanted status and ends. When time runs out, it clears
 * the arrest fields and releases the player.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Tiempos;
using System;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{    
    public class PrisionTiempo : TiempoRol
    {
        public PrisionTiempo(string Tipo, GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            this.TiempoOriginal = 5;
            // The length is read at creation. For example, 4 minutes gives 240000 ms.
            // Reductions made later by stone breaking shorten this timer on the next tick.
            this.TiempoRestante = this.Client.GetRoleplay().ArrestadoDurante * 60000;
        }

        public override void Execute()
        {
            try
            {
                if (this.Client != null && this.Client.GetHabbo() != null && this.Client.GetRoleplay() != null)
                {
                    if (this.Client.GetRoomUser() != null)
                    {
                        // A release done elsewhere, with Arrestado already false, is handled here:
                        // the wanted reason and flag and the sentence are cleared.
                        if (!this.Client.GetRoleplay().Arrestado)
                        {
                            Juego.Chat(this.Client, "*finalizo su tiempo en prision*", 6);
                            this.Client.GetRoleplay().MotivoBuscado = "";
                            this.Client.GetRoleplay().Buscado = false;
                            this.Client.GetRoleplay().ArrestadoDurante = 0;
                            Juego.Poof(this.Client, "poof");
                            this.Finalizar();
                        }
                        else
                        {
                            // The cap uses the minutes still due minus the seconds already counted
                            // in this minute. For example, with 4 minutes and 20 calls it gives
                            // 220000, so nothing changes. If stone breaking cuts the sentence to
                            // 3, it gives 160000 and the remaining time drops by a minute.
                            this.TiempoRestante = Math.Min(this.TiempoRestante, this.Client.GetRoleplay().ArrestadoDurante * 60000 - this.TiempoCuenta * 1000);
                            this.TiempoCuenta++;
                            this.TiempoRestante -= 1000;
                            if (this.TiempoCuenta == 60)
                            {
                                // Decrementing here and resetting TiempoCuenta below keeps the cap
                                // aligned. At count 59 with 4 minutes the cap is 181000. After
                                // this call, with 3 minutes and count 0, it is 180000.
                                this.Client.GetRoleplay().ArrestadoDurante--;
                            }
                            // Handcuffs are removed on every call while the player is in prison.
                            if (this.Client.GetRoleplay().Esposado)
                            {
                                this.Client.GetRoleplay().Esposado = false;
                            }
                            if (this.TiempoRestante <= 0)
                            {
                                this.Client.GetRoleplay().MotivoBuscado = "";
                                // Fugado is cleared together with Arrestado so that the player
                                // leaves without an escaped state.
                                this.Client.GetRoleplay().Fugado = false;
                                this.Client.GetRoleplay().Arrestado = false;
                                this.Client.GetRoleplay().ArrestadoDurante = 0;
                                Juego.Chat(this.Client, "*finalizo su tiempo en prision*", 6);
                                Juego.Poof(this.Client, "poof");
                                this.Finalizar();
                            }
                            else
                            {
                                if (this.TiempoCuenta == 60)
                                {
                                    this.Client.SendWhisper("Te restan " + this.Client.GetRoleplay().ArrestadoDurante + " minuto(s) para salir de la prision", 1);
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
