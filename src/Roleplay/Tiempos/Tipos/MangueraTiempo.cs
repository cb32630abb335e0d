/*
 * Runs a firefighter's hose for up to 30 ticks. It ends early if the player stops using the hose,
 * dies, is arrested, leaves the fire truck or stops working. On every 10th tick it lowers the fire
 * level when the fire is in the player's room, or otherwise just shows the hose in use, and
 * applies effect 997. Every other tick applies effect 308.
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
    public class MangueraTiempo : TiempoRol
    {
        public MangueraTiempo(string Tipo, GameClient Client, int Tiempo, bool Duracion, object[] Parametros)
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

                if (Client.GetRoomUser() == null) return;

                if (Client.GetRoleplay().Manguera == false || Client.GetRoleplay().Muerto == true || Client.GetRoleplay().Arrestado == true || Client.GetRoleplay().CamionBomberos == false || Client.GetRoleplay().Trabajando == false)
                {
                    Client.SendWhisper("Dejaste de usar la manguera.");
                    Client.GetRoleplay().Manguera = false;
                    this.Finalizar();
                    return;
                }

                TiempoCuenta++;
                TiempoRestante -= 1000;

                // With 30000 and 1000 per tick, ticks 10 and 20 spray. At tick 30 the countdown
                // reaches 0 and the hose ends, so one use lowers a fire at most twice.
                if (TiempoRestante > 0)
                {
                    if (TiempoCuenta == 10)
                    {
                        if (Juego.Incendio == true && Juego.IncendioId == Client.GetHabbo().CurrentRoomId && Juego.IncendioNivel > 0)
                        {
                            // The reduction is 100 to 499 and is not clamped, so a level of 200
                            // hit by 350 becomes -150.
                            int Total = new Random().Next(100, 500);
                            Juego.Chat(Client, "*con el agua de la manguera logra reducir " + Total + " de " + Juego.IncendioNivel + " restantes del incendio*", 11);
                            Juego.IncendioNivel -= Total;
                        }
                        else
                        {
                            Juego.Chat(Client, "*comenzo a lanzar agua con la manguera del camión*", 11);
                        }

                        Client.GetHabbo().GetRoomUser().ApplyEffect(997);
                        TiempoCuenta = 0;
                    }
                    else
                    {
                        Client.GetHabbo().GetRoomUser().ApplyEffect(308);
                    }
                }
                else
                {
                    // Running out clears Manguera, the same flag the abort check reads.
                    Client.GetRoleplay().Manguera = false;
                    Client.SendWhisper("Se termino el agua de la manguera.");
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
