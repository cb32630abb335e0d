/*
 * Counts down one client's requested taxi ride and, when the wait ends, sends the client to the
 * room stored in Taxi. Each Execute call removes 1000 ms and lowers the client's TaxiTiempo once
 * per 60 calls. If the client becomes unable to travel, or a fire is active in the current or
 * destination room, the ride is cancelled and Taxi, TaxiTiempo and SolicitandoTaxi are cleared.
 */
using System;

using Plus.HabboHotel.Users;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    /// <summary>
    /// Cancelando un taxi.
    /// </summary>
    public class TaxiTiempo : TiempoRol
    {
        public TaxiTiempo(string Tipo, GameClients.GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            TiempoOriginal = 5;
            // The client's TaxiTiempo is multiplied by 1000 here, so a value of 3 gives a 3000 ms
            // wait.
            TiempoRestante = Client.GetRoleplay().TaxiTiempo * 1000;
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

                // Without a room user the call returns before counting, so the ride is paused
                // rather than cancelled.
                if (Client.GetRoomUser() == null)
                    return;

                // A working client with the "valores" permission can't ride, and a fire in either
                // the current room or the Taxi destination cancels the ride.
                if (Client.GetRoleplay().Arrestado || Client.GetRoleplay().Muerto || Client.GetRoleplay().Paralizado || Client.GetRoomUser().Frozen ||
                    Client.GetRoleplay().Esposado || !Client.GetRoleplay().SolicitandoTaxi || (Juego.EmpleoPermiso(Client, "valores") && Client.GetRoleplay().Trabajando) ||
                   (Client.GetHabbo().CurrentRoomId == Juego.IncendioId && Juego.Incendio) || (Client.GetRoleplay().Taxi == Juego.IncendioId && Juego.Incendio))
                {
                    Juego.Chat(Client, "*el taxi cancelo el viaje*", 6);
                    Client.GetRoleplay().Taxi = 0;
                    Client.GetRoleplay().TaxiTiempo = 0;
                    Client.GetRoleplay().SolicitandoTaxi = false;
                    Finalizar();
                    return;
                }

                TiempoCuenta++;
                TiempoRestante = TiempoRestante - 1000;

                if (TiempoCuenta == 60) //Reducir de minuto en minuto.
                    Client.GetRoleplay().TaxiTiempo--;

                if (TiempoRestante > 0)
                {
                    if (TiempoCuenta == 60) { TiempoCuenta = 0; }
                }
                else
                {
                    Client.GetRoleplay().SolicitandoTaxi = false;
                    // Taxi is read as the destination before it is set to 0 on the next line.
                    Juego.EnviarUsuario(Client, Client.GetRoleplay().Taxi);
                    Client.GetRoleplay().Taxi = 0;
                    Client.GetRoleplay().TaxiTiempo = 0;
                    Finalizar();
                }
            }
            catch (Exception e)
            {
                // Any exception ends the ride timer through Finalizar, without clearing the
                // client's taxi fields.
                Finalizar();
            }
        }
    }
}
