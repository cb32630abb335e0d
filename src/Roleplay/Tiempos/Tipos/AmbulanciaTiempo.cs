/*
 * Counts down 30 seconds for a dead player that no paramedic has reached. When the count runs out,
 * the player is marked as handled, sent to the hospital room and announced on the hospital radio.
 */
using System;
using Plus.Communication.Packets.Outgoing.Navigator;
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Users;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    public class AmbulanciaTiempo : TiempoRol
    {
        public AmbulanciaTiempo(string Tipo, GameClient Client, int Tiempo, bool Duracion, object[] Parametros)
            : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            this.TiempoRestante = 30000;
        }

        public override void Execute()
        {
            try
            {
                if (Client == null || Client.GetHabbo() == null || Client.GetRoleplay() == null)
                {
                    this.Finalizar();
                    return;
                }

                // Without a room user the tick is skipped, which pauses the countdown.
                if (Client.GetRoomUser() == null) return;

                // The countdown ends early once the player is handled, is no longer dead or has
                // health above 0.
                if (Client.GetRoleplay().Paramedico == true || Client.GetRoleplay().Muerto == false || Client.GetRoleplay().Vida > 0)
                {
                    this.Finalizar();
                    return;
                }

                TiempoCuenta++;
                // Each tick removes 1000 whatever the interval, so 30000 means 30 ticks, or 30
                // seconds at a 1000 ms interval.
                TiempoRestante -= 1000;

                if (TiempoRestante <= 0)
                {
                    Client.GetRoleplay().Paramedico = true;

                    Juego.EnviarUsuario(Client, Juego.SalaHospital);
                    PlusEnvironment.GetGame().GetClientManager().RadioHospital(Client, true, Client.GetHabbo().Username + " ya fue trasladado al hospital automaticamente.");
                    this.Finalizar();
                }
            }
            catch (Exception Ex)
            {
                this.Finalizar();
            }
        }
    }
}
