/*
 * Takes one of the player's cars out of the garage by name, storing its id in the player's Garage
 * field. It only works in a home or dealership room, for a player who is not driving or restricted
 * and not on a police, SWAT or paramedic shift. It also refuses while any work vehicle is in use
 * or while a plane is equipped or flying. Matching runs over the player's ObAutos list, with a
 * 5-unit cooldown under "garage" in MultiplesColisiones.
 */
using Plus.Core;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms.Chat.Commands;
using Plus.HabboHotel.Roleplay;
using System;
using System.Linq;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class GarageComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_automoviles_garage"; }
        }

        public string Parameters
        {
            get { return "%auto%"; }
        }

        public string Description
        {
            get { return "Sacar automovil del garage."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // The garage is at home or at the car dealer: a room with neither word is refused.
            if (!Room.Description.Contains("casa") && !Room.Description.Contains("automotriz"))
            {
                Session.SendWhisper("En esta sala no se puede conducir.", 1);
                return;
            }

            // Conduciendo is tested here so a player who is already driving cannot take out
            // another car.
            if (Session.GetRoleplay().Conduciendo || Session.GetRoleplay().Arrestado || Session.GetRoleplay().Esposado || Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Muerto)
            {
                Session.SendWhisper("No puedes hacer esto ahora.", 1);
                return;
            }

            #region Cooldown
            // The cooldown entry starts at zero on first use; a positive value refuses and is
            // shown over the maximum of 5.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("garage")) { Session.GetRoleplay().MultiplesColisiones.Add("garage", 0); }

            if (Session.GetRoleplay().MultiplesColisiones["garage"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["garage"] + "/5]", 1);
                return;
            }
            #endregion
            if (Session.GetRoleplay().Empresa != null)
            {
                // The job restriction only applies while Trabajando is set, so an off-duty officer
                // or paramedic may still use the garage.
                if ((Juego.EmpleoPermiso(Session, "policia") || Juego.EmpleoPermiso(Session, "swat") || Juego.EmpleoPermiso(Session, "paramedico")) && Session.GetRoleplay().Trabajando)
                {
                    Session.SendWhisper("No puedes hacer esto mientras trabajas.", 1);
                    return;
                }
            }

            // Any active work vehicle flag blocks the command, even when Trabajando is not set.
            if (Session.GetRoleplay().Ambulancia || Session.GetRoleplay().Patrulla || Session.GetRoleplay().PatrullaTransito || Session.GetRoleplay().CamionSwat || Session.GetRoleplay().CamionValores)
            {
                Session.SendWhisper("No puedes hacer esto mientras trabajas.", 1);
            }
            else if (Session.GetRoleplay().AvionEquipado != null || Session.GetRoleplay().Volando)
            {
                Session.SendWhisper("Aterriza antes.", 1);
            }
            else if (Params.Length < 2 || String.IsNullOrEmpty(Params[1]))
            {
                Session.SendWhisper("Espesifica el auto.", 0);
            }
            else
            {
                int carEncontrado = 0;
                // The name must match Auto exactly, case included. Every matching car sets Garage
                // and sends a chat line, so with duplicates the last match wins; the chat line
                // names the car through its Garage field.
                foreach (RolAutos car in Session.GetRoleplay().ObAutos)
                {
                    if (car.Auto == Params[1])
                    {
                        carEncontrado++;
                        Session.GetRoleplay().Garage = car.AutoId;
                        Juego.Chat(Session, "*toma las llaves de su " + car.Garage + " y lo saca del garage*", 0);
                    }
                }

                if (carEncontrado == 0) Session.SendWhisper("No se encontro el auto o no lo tienes.", 0);

                #region Cooldown
                // The cooldown is set even when no car matched.
                Session.GetRoleplay().MultiplesColisiones["garage"] = 5;
                Session.GetRoleplay().CheckingMultiCooldown = true;
                #endregion
            }
        }
    }
}
