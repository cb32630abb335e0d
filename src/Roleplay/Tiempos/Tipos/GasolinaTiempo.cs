/*
 * Burns fuel from the player's equipped car, or from their plane when no car is equipped, taking
 * one random amount every 60 counted Execute calls. While the player is asleep or out of a room,
 * calls return without counting, and the timer ends as soon as neither vehicle is equipped. When
 * fuel reaches zero, the room user is halted, the player is told, and the timer ends; while fuel
 * remains it keeps running. This timer does not use TiempoRestante.
 */
using Plus.HabboHotel.GameClients;
using System;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    public class GasolinaTiempo : TiempoRol
    {
        /// <summary>
        /// No TiempoRestante is set, because this timer runs until the vehicle is unequipped or
        /// runs out of fuel.
        /// </summary>
        public GasolinaTiempo(string Tipo, GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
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
                if (Client.GetRoomUser() == null)
                    return;
                if (Client.GetRoomUser().IsAsleep)
                    return;
                // This check repeats on every call, so unequipping both vehicles ends the timer on
                // the next call.
                if (Client.GetRoleplay().AutoEquipado == null && Client.GetRoleplay().AvionEquipado == null)
                {
                    Finalizar();
                    return;
                }

                TiempoCuenta++;

                // Only whole blocks of 60 counted calls burn fuel, and the amount comes from the
                // base class's Random member.
                if (TiempoCuenta >= 60)
                {
                    int RestarGasolina = Random.Next(1, 3);
                    // The car takes precedence: a player with both a car and a plane equipped only
                    // burns the car's fuel.
                    if (Client.GetRoleplay().AutoEquipado != null)
                    {
                        // There are three cases. A result of 1 to 9 is stored with a low-fuel
                        // warning, a result below 1 is clamped to 0, and anything higher is stored
                        // silently. Example: fuel 5 minus 2 gives 3 and a warning, fuel 2 minus 2
                        // gives 0, and fuel 50 minus 2 gives 48.
                        if (Client.GetRoleplay().AutoEquipado.Combustible - RestarGasolina > 0 && Client.GetRoleplay().AutoEquipado.Combustible - RestarGasolina < 10)
                        {
                            Client.GetRoleplay().AutoEquipado.Combustible -= RestarGasolina;
                            Client.SendWhisper("Tu auto se esta quedando sin combustible ya solo tienes " + Client.GetRoleplay().AutoEquipado.Combustible);
                        }
                        else if (Client.GetRoleplay().AutoEquipado.Combustible - RestarGasolina < 1)
                            Client.GetRoleplay().AutoEquipado.Combustible = 0;
                        else
                            Client.GetRoleplay().AutoEquipado.Combustible -= RestarGasolina;
                        TiempoCuenta = 0;
                        // While fuel remains the method returns here, which skips Finalizar below
                        // and keeps the timer running.
                        if (Client.GetRoleplay().AutoEquipado.Combustible > 0)
                            return;
                        // Clearing CanWalk, SetStep and IsWalking stops the avatar mid-route. The
                        // player is then told that :combustible can refill the tank at double
                        // cost.
                        Client.GetHabbo().GetRoomUser().CanWalk = false;
                        Client.GetHabbo().GetRoomUser().SetStep = false;
                        Client.GetHabbo().GetRoomUser().IsWalking = false;
                        Juego.Chat(Client, "*su " + Client.GetRoleplay().AutoEquipado.Auto + " se queda parado en el trayecto*", 25);
                        Client.SendWhisper("Tu auto se quedo sin combustible por lo que no podra avanzar");
                        Client.SendWhisper("Puedes recargar gasolina con el comando :combustible %cantidad% pero te costara el doble");
                    }
                    else if (Client.GetRoleplay().AvionEquipado != null)
                    {
                        // The plane follows the same three-case rule as the car.
                        if (Client.GetRoleplay().AvionEquipado.Combustible - RestarGasolina > 0 && Client.GetRoleplay().AvionEquipado.Combustible - RestarGasolina < 10)
                        {
                            Client.GetRoleplay().AvionEquipado.Combustible -= RestarGasolina;
                            Client.SendWhisper("Tu avion se esta quedando sin combustible ya solo tienes " + Client.GetRoleplay().AvionEquipado.Combustible);
                        }
                        else if (Client.GetRoleplay().AvionEquipado.Combustible - RestarGasolina < 1)
                            Client.GetRoleplay().AvionEquipado.Combustible = 0;
                        else
                            Client.GetRoleplay().AvionEquipado.Combustible -= RestarGasolina;
                        TiempoCuenta = 0;
                        if (Client.GetRoleplay().AvionEquipado.Combustible > 0)
                            return;
                        Client.GetHabbo().GetRoomUser().CanWalk = false;
                        Client.GetHabbo().GetRoomUser().SetStep = false;
                        Client.GetHabbo().GetRoomUser().IsWalking = false;
                        Juego.Chat(Client, "*su " + Client.GetRoleplay().AvionEquipado.Avion + " se queda parado en el trayecto*", 25);
                        // The plane gets a crash message and no refuel hint.
                        Client.SendWhisper("Tu avion se quedo sin combustible y se estrello");
                    }
                    // Reached only when the equipped vehicle's fuel is 0, so an empty tank ends
                    // fuel tracking.
                    Finalizar();
                }
            }
            catch (Exception)
            {
                // Any exception ends fuel tracking.
                Finalizar();
            }
        }
    }
}
