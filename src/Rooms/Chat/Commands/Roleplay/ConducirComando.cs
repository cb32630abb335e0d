/*
 * Puts the player into the car that their Garage field points at. Execute rejects the request in
 * these cases: the room description lacks the keywords, the player is already driving, detained,
 * frozen or dead, the "conducir" cooldown is running, a police, SWAT or paramedic player is on
 * shift, an official vehicle flag is set, or the player has an aircraft or is flying. It then
 * finds the car in ObAutos, lifts it from its parking spot if it is parked in a room, applies its
 * effect and walking speed, and sets a 60 cooldown.
 */
using System;
using System.Linq;
using Plus.HabboHotel.Roleplay;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class ConducirComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_automoviles_conducir"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Conducir automovil."; }
        }

        public void Execute(HabboHotel.GameClients.GameClient Session, Room Room, string[] Params)
        {
            // string.Contains is case-sensitive, so a description containing only "Auto" or
            // "Garage" does not allow driving.
            if (!Room.Description.Contains("auto") && !Room.Description.Contains("garage"))
                Session.SendWhisper("En esta sala no se puede conducir.");
            else
            {
                if (Session.GetRoleplay().Conduciendo || Session.GetRoleplay().Arrestado || Session.GetRoleplay().Esposado || Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Muerto)
                {
                    Session.SendWhisper("No puedes hacer esto ahora.");
                    return;
                }
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("conducir"))
                {
                    Session.GetRoleplay().MultiplesColisiones.Add("conducir", 0);
                }
                if (Session.GetRoleplay().MultiplesColisiones["conducir"] > 0)
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["conducir"] + "/60]");
                else
                {
                    // Holding a police, SWAT or paramedic job only blocks while Trabajando is set.
                    // An off-shift holder of those jobs may drive.
                    if (Session.GetRoleplay().Empresa != null)
                    {
                        if (Juego.EmpleoPermiso(Session, "policia") || Juego.EmpleoPermiso(Session, "swat") || Juego.EmpleoPermiso(Session, "paramedico"))
                        {
                            if (Session.GetRoleplay().Trabajando)
                            {
                                Session.SendWhisper("No puedes hacer esto mientras trabajas.");
                                return;
                            }
                        }
                    }
                    // Any official vehicle flag blocks driving regardless of job or shift.
                    if (Session.GetRoleplay().Ambulancia || Session.GetRoleplay().Patrulla || Session.GetRoleplay().PatrullaTransito || Session.GetRoleplay().CamionSwat || Session.GetRoleplay().CamionValores)
                    {
                        Session.SendWhisper("No puedes hacer esto mientras trabajas.");
                    }
                    else
                    {
                        if(Session.GetRoleplay().AvionEquipado != null || Session.GetRoleplay().Volando)
                        {
                            Session.SendWhisper("Aterriza antes.");
                        }
                        else
                        {
                            // Garage holds the AutoId of the selected car, and 0 means none is
                            // selected.
                            if(Session.GetRoleplay().Garage == 0)
                            {
                                Session.SendWhisper("Aquí no hay ningun automovil ni tienes ninguno fuera de tu garage.", 0);
                            }
                            else
                            {
                              
                                foreach (RolAutos i in Session.GetRoleplay().ObAutos)
                                {
                                    // Only the car whose AutoId equals Garage is taken. If none
                                    // matches, nothing changes, but the cooldown below is still
                                    // set.
                                    if(i.AutoId == Session.GetRoleplay().Garage)
                                    {
                                        Session.GetRoleplay().AutoEquipado = i;
                                        // A car parked in the city leaves its spot.
                                        if (i.SalaId != 0)
                                        {
                                            // The world item is removed using the car's room,
                                            // furni id and position. SalaId is then reset to 0 and
                                            // saved through GuardarAutos, so the stored record no
                                            // longer lists it as parked.
                                            Juego.QuitarVehiculo(Session, i.SalaId, i.FurniId, i.PosX, i.PosY);
                                            i.SalaId = 0;
                                            Session.GetRoleplay().GuardarAutos(i);
                                        }
                                        Session.GetHabbo().Effects().ApplyEffect(i.Efecto);
                                        Session.GetRoleplay().Conduciendo = true;
                                        Juego.Chat(Session, "*se sube a su " + i.Garage + "*", 25);                                                                               
                                        Session.SendWhisper("Tu automovil ahora tiene " + i.Combustible + " litros de combustible");
                                        // A second warning is sent when 5 litres or less remain.
                                        if(i.Combustible <= 5)
                                        {

                                                Session.SendWhisper("Ya solo le quedan " + i.Combustible + " litros de combustible a tu auto, dberias dirigirte a la gasolineria");
                                        }
                                        // Velocidad sets the walking speed: 2 gives super fast, 3
                                        // gives mega fast and 4 gives super mega fast. Any other
                                        // value, including 1, gives plain fast. Example: Velocidad
                                        // 3 sets only MegaFastWalking.
                                        if (i.Velocidad == 2)                                        
                                            Session.GetHabbo().GetRoomUser().SuperFastWalking = true;
                                        else if (i.Velocidad == 3)
                                            Session.GetHabbo().GetRoomUser().MegaFastWalking = true;
                                        else if (i.Velocidad == 4)
                                            Session.GetHabbo().GetRoomUser().SuperMegaFastWalking = true;                                        
                                        else
                                            Session.GetHabbo().GetRoomUser().FastWalking = true;
                                        // A "gasolina" entry is created in AdmTiempos with 1000
                                        // and true each time a car is taken.
                                        Session.GetRoleplay().AdmTiempos.CrearTiempo("gasolina", 1000, true);
                                    }
                                }                                
                                Session.GetRoleplay().MultiplesColisiones["conducir"] = 60;
                                Session.GetRoleplay().CheckingMultiCooldown = true;
                            }
                        }
                    }
                }
            }
        }
    }
}
