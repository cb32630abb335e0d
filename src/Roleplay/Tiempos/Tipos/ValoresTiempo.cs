/*
 * Gives an armoured-truck driver three minutes to deliver the loaded cargo. Each Execute call
 * removes 1000 ms and, every 60 calls, lowers the client's ValoresTiempo minute count and whispers
 * it. If the driver sleeps, dies, is arrested, loses the truck or cargo, or stops working without
 * the company right, the delivery is dropped. When the time runs out the delivery fails, and both
 * outcomes clear ProteccionAuto, CamionCarga, ValoresTiempo and ValoresCarga before ending the
 * timer.
 */
using System;

using Plus.HabboHotel.Roleplay.Extras;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    /// <summary>
    /// Turnos de valores.
    /// </summary>
    public class ValoresTiempo : TiempoRol
    {
        public ValoresTiempo(string Tipo, GameClients.GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            // 3 × 1000 × 60 = 180,000 ms, so the window lasts 180 calls.
            TiempoRestante = 3 * 1000 * 60;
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

                // Without a room user the call returns before counting, so the window pauses for
                // that call.
                if (Client.GetRoomUser() == null)
                    return;

                // && binds tighter than ||, so the last test cancels only when the client is both
                // not working and lacks the "comandos_empresas" right. A ValoresCarga of 0 also
                // cancels.
                if (Client.GetHabbo().GetRoomUser().IsAsleep || Client.GetRoleplay().Muerto || Client.GetRoleplay().Arrestado || !Client.GetRoleplay().CamionValores || !Client.GetRoleplay().CamionCarga || Client.GetRoleplay().ValoresCarga == 0 || !Client.GetRoleplay().Trabajando && !Client.GetHabbo().GetPermissions().HasRight("comandos_empresas"))
                {
                    Juego.Chat(Client, "*dejo de transportar*", 3);
                    Client.GetRoleplay().ProteccionAuto = 0;
                    Client.GetRoleplay().CamionCarga = false;
                    Client.GetRoleplay().ValoresTiempo = 0;
                    Client.GetRoleplay().ValoresCarga = 0;
                    Finalizar();
                    return;
                }

                TiempoCuenta++;
                TiempoRestante = TiempoRestante - 1000;

                if (TiempoCuenta == 60)
                    Client.GetRoleplay().ValoresTiempo--; //Reducir de minuto en minuto.

                if (TiempoRestante > 0)
                {
                    if (TiempoCuenta == 60)
                    {
                        Client.SendWhisper("Te restan " + Client.GetRoleplay().ValoresTiempo + " minuto(s) para poder llegar al destino.");
                        TiempoCuenta = 0;
                    }
                }
                else
                {
                    // The cargo is looked up by ValoresCarga before that field is zeroed below, so
                    // its name can still be shown.
                    EstructuraCarga Carga = PlusEnvironment.GetGame().ObCargasAdministrador().ObtenerCarga(Client.GetRoleplay().ValoresCarga);
                    Juego.Chat(Client, "*no pudo llegar al destino con " + Carga.CargaNombre + "*", 6);
                    Client.SendWhisper("Se te acabo el tiempo, no pudiste llegar con la carga al destino.");
                    Client.GetRoleplay().ProteccionAuto = 0;
                    Client.GetRoleplay().CamionCarga = false;
                    Client.GetRoleplay().ValoresTiempo = 0;
                    Client.GetRoleplay().ValoresCarga = 0;
                    Finalizar();
                }
            }
            catch (Exception e)
            {
                Finalizar();
            }
        }
    }
}
