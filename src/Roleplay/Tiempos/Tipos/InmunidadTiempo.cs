/*
 * Keeps a short immunity window open for five counted Execute calls (5000 ms at 1000 per call) and
 * then clears Inmunidad. If Inmunidad is cleared elsewhere first, the timer whispers that immunity
 * ended and stops. A missing room user pauses counting.
 */
using Plus.HabboHotel.GameClients;
using System;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    public class InmunidadTiempo : TiempoRol
    {
        public InmunidadTiempo(string Tipo, GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            TiempoRestante = 5000;
        }
        public override void Execute()
        {
            int cont = 5;
            try
            {
                if (Client == null || Client.GetHabbo() == null || Client.GetRoleplay() == null)
                {
                    Finalizar();
                    return;
                }
                if (Client.GetRoomUser() == null)
                    return;
                if (!Client.GetRoleplay().Inmunidad)
                {
                    Client.SendWhisper("Se termino tu inmunidad.", 0);
                    Finalizar();
                    return;
                }
                TiempoCuenta++;
                TiempoRestante -= 1000;

                // Until the 5000 ms are used up, the method returns without touching Inmunidad.
                if (TiempoRestante > 0)
                {
                    if (cont == 5)
                    {
                        Client.SendWhisper("Te restan 5 segundo(s) de inmunidad.");
                        cont -= 1;
                        TiempoCuenta = 0;
                    }
                    return;
                }
                // Only the normal expiry path clears the flag; the early-exit path finds it
                // already false.
                Client.GetRoleplay().Inmunidad = false;
                Finalizar();
            }
            catch (Exception)
            {
                // Any exception ends the immunity timer without clearing Inmunidad.
                Finalizar();
            }
        }
    }
}
