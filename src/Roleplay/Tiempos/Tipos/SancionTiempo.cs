/*
 * Counts down a player's sanction as a role timer of SancionTiempo minutes, with each Execute call
 * counting as one second. SancionTiempo drops every sixtieth call and the player is whispered the
 * minutes left. The sanction ends, clearing Sancionado and SancionTiempo, when time runs out or
 * when either field has already been cleared.
 */
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using System;
using static Plus.HabboHotel.Roleplay.Rol;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    public class SancionTiempo : TiempoRol
    {
        public SancionTiempo(string Tipo, GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            TiempoRestante = 60000 * Client.GetRoleplay().SancionTiempo;
        }

        public override void Execute()
        {
            try
            {
                // A missing client, Habbo or profile ends the timer, while a missing avatar only
                // returns, so the sanction clock pauses until the avatar is back.
                if(Client == null || Client.GetHabbo() == null || Client.GetRoleplay() == null)
                {
                    Finalizar();
                    return;
                }
                else if (Client.GetRoomUser() == null)
                    return;
                else if(Client.GetRoleplay().SancionTiempo < 1 || !Client.GetRoleplay().Sancionado)
                {

                    // Reached when SancionTiempo is below 1 or Sancionado is false, for example
                    // after the sanction has been lifted.
                    Juego.Chat(Client, "*tu sancion termino*", 3);
                    Client.GetRoleplay().Sancionado = false;
                    Client.GetRoleplay().SancionTiempo = 0;
                    Finalizar();
                    return;
                }
                TiempoCuenta = TiempoCuenta + 1;
                TiempoRestante = TiempoRestante - 1000;
                // With SancionTiempo 2, call 60 leaves 60000 ms and SancionTiempo 1, whispered as
                // 1 minute; call 120 lowers it to 0, reaches 0 ms and ends the sanction.
                if (TiempoCuenta == 60)
                {
                    Client.GetRoleplay().SancionTiempo--;
                }
                if (TiempoRestante <= 0)
                {
                    Client.GetRoleplay().Sancionado = false;
                    Client.GetRoleplay().SancionTiempo = 0;
                    Client.SendWhisper("Tu sancion a terminado.", 0);
                    Finalizar();
                    return;
                }
                else if (TiempoCuenta == 60)
                {
                    Client.SendWhisper("Te restan " + Client.GetRoleplay().SancionTiempo + " minuto(s) para terminar tu sancion.", 1);
                    TiempoCuenta = 0;
                }
            }
            catch (Exception)
            {
                Finalizar();
            }
        }
    }
}
