/*
 * Drains a player's hunger over time and, once hunger is empty, their health, killing them by
 * starvation when health would drop below 1. Execute counts calls only while the player is in a
 * room, awake and alive, and every 300 counted calls it removes a random amount from Hambre. The
 * same amount is taken from Vida whenever hunger is at 0 and the player is not held in jail. A
 * death puts away the player's weapon, car, actions and pet. Then, if at least one paramedic is on
 * duty, the player is laid down and an ambulance is called; otherwise the player is sent straight
 * to the hospital room.
 */
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.Sockets;
using Plus.Communication.Packets.Outgoing.Inventory.Pets;
using Plus.Sockets.Eventos;
using System;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    public class HambreTiempo : TiempoRol
    {
        /// <summary>
        /// No TiempoRestante is set. This timer has no fixed end and stops only on death, a missing
        /// player or an exception.
        /// </summary>
        public HambreTiempo(string Tipo, GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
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
                // Dead or zero-health players stop the timer; each revival creates it again.
                if (Client.GetRoleplay().Muerto || Client.GetRoleplay().Vida < 1)
                {
                    Finalizar();
                    return;
                }

                TiempoCuenta++;

                // Because counting happens only while the player is awake, sleeping pauses the
                // 300-call cycle instead of resetting it.
                if (TiempoCuenta >= 300)
                {
                    int RestarHambre = Random.Next(1, 5);

                    // The amount comes from the base class's Random member. Example: hunger 12
                    // minus 3 gives 9 with a hunger whisper, hunger 2 minus 3 is clamped to 0, and
                    // hunger 40 minus 3 gives 37 silently.
                    if (Client.GetRoleplay().Hambre - RestarHambre > 0 && Client.GetRoleplay().Hambre - RestarHambre < 10)
                    {
                        Client.GetRoleplay().Hambre -= RestarHambre;
                        Client.SendWhisper("Tienes mucha hambre ve a comer.");
                    }
                    else if (Client.GetRoleplay().Hambre - RestarHambre < 1)
                        Client.GetRoleplay().Hambre = 0;
                    else
                        Client.GetRoleplay().Hambre -= RestarHambre;
                    TiempoCuenta = 0;

                    // Only players with SocketsBarras get refreshed stats over the websocket, sent
                    // after hunger changes and before health is touched.
                    if (Client.GetRoleplay().SocketsBarras)
                        WebSockets.EnviarEventoID("estadisticas:" + EstadisticasUsuario.DevolverEstadisticasUsuario(Client), Client.GetHabbo().Id);

                    // A jailed player who has not escaped (Arrestado without Fugado) loses hunger
                    // but never health.
                    if (Client.GetRoleplay().Hambre <= 0 && (!Client.GetRoleplay().Arrestado || Client.GetRoleplay().Fugado))
                    {
                        // Health loss reuses RestarHambre. With Vida 3 and an amount of 3 the
                        // player dies; with Vida 10 they drop to 7 and get a warning.
                        if (Client.GetRoleplay().Vida - RestarHambre < 1)
                        {
                            // Weapon and car are put away before death. In a room whose
                            // description contains "ciudad" the car is parked with the shorter
                            // Estacionar call; elsewhere the call passes an empty string and
                            // false.
                            if (Client.GetRoleplay().ArmaEquipada != null)
                            {
                                Client.GetRoleplay().GuardarArmas(Client.GetRoleplay().ArmaEquipada);
                                Client.GetRoleplay().ArmaEquipada = null;
                            }
                            if (Client.GetRoleplay().AutoEquipado != null)
                            {
                                Client.GetRoleplay().GuardarAutos(Client.GetRoleplay().AutoEquipado);
                                if (Client.GetHabbo().CurrentRoom.Description.Contains("ciudad"))
                                    Juego.Estacionar(Client, Client.GetHabbo().GetRoomUser(), Client.GetHabbo().CurrentRoom);
                                else
                                    Juego.Estacionar(Client, Client.GetHabbo().GetRoomUser(), Client.GetHabbo().CurrentRoom, "", false);
                            }
                            Client.GetRoleplay().TerminarAcciones();
                            // The active pet goes back to the inventory. Its room placement and
                            // walk, attack and target state are cleared, it is added to the
                            // inventory, its bot is removed from the room, the client gets the
                            // updated pet list, and the room user's pet reference is dropped.
                            if (Client.GetHabbo().GetRoomUser().Mascota != null)
                            {
                                Client.GetHabbo().GetRoomUser().Mascota.PetData.RoomId = 0;
                                Client.GetHabbo().GetRoomUser().Mascota.PetData.PlacedInRoom = false;
                                if (Client.GetHabbo().GetRoomUser().Mascota.PetData.Paseo || Client.GetHabbo().GetRoomUser().Mascota.PetData.Atacando || Client.GetHabbo().GetRoomUser().Mascota.PetData.Objetivo != null)
                                {
                                    Client.GetHabbo().GetRoomUser().Mascota.PetData.Paseo = false;
                                    Client.GetHabbo().GetRoomUser().Mascota.PetData.Atacando = false;
                                    Client.GetHabbo().GetRoomUser().Mascota.PetData.Objetivo = null;
                                }
                                Client.GetHabbo().GetInventoryComponent().TryAddPet(Client.GetHabbo().GetRoomUser().Mascota.PetData);
                                Client.GetHabbo().CurrentRoom.GetRoomUserManager().RemoveBot(Client.GetHabbo().GetRoomUser().Mascota.VirtualId, false);
                                Client.SendPacket(new PetInventoryComposer(Client.GetHabbo().GetInventoryComponent().GetPets()));
                                Client.GetHabbo().GetRoomUser().Mascota = null;
                            }
                            Client.GetRoleplay().Vida = 0;
                            Client.GetRoleplay().Muerto = true;
                            Client.GetHabbo().Effects().ApplyEffect(0);
                            // With at least one paramedic in Juego.EmpParamedico, the body stays
                            // in the room, frozen, to wait for an ambulance. With none, Paramedico
                            // is set and the player is sent directly to Juego.SalaHospital.
                            if (Juego.EmpParamedico.Count >= 1 && Client.GetHabbo().GetRoomUser() != null)
                            {
                                Client.GetHabbo().GetRoomUser().Frozen = true;
                                Client.GetHabbo().GetRoomUser().CanWalk = false;
                                Client.GetHabbo().GetRoomUser().ClearMovement(true);
                                // Lying is applied only at an even body rotation. An odd RotBody
                                // is first reduced by one (for example 3 becomes 2), then the lay
                                // status is added and Z is lowered by 0.35.
                                if (!Client.GetHabbo().GetRoomUser().Statusses.ContainsKey("lay"))
                                {
                                    if (Client.GetHabbo().GetRoomUser().RotBody % 2 == 0)
                                    {
                                        if (Client.GetHabbo().GetRoomUser() == null)
                                            return;
                                        try
                                        {
                                            Client.GetHabbo().GetRoomUser().Statusses.Add("lay", "1.0 null");
                                            Client.GetHabbo().GetRoomUser().Z -= 0.35;
                                            Client.GetHabbo().GetRoomUser().isLying = true;
                                            Client.GetHabbo().GetRoomUser().UpdateNeeded = true;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    else
                                    {
                                        Client.GetHabbo().GetRoomUser().RotBody--;
                                        Client.GetHabbo().GetRoomUser().Statusses.Add("lay", "1.0 null");
                                        Client.GetHabbo().GetRoomUser().Z -= 0.35;
                                        Client.GetHabbo().GetRoomUser().isLying = true;
                                        Client.GetHabbo().GetRoomUser().UpdateNeeded = true;
                                    }
                                }
                                else
                                {
                                    // If a lay status is already present, it is removed and Z is
                                    // raised by the same 0.35.
                                    Client.GetHabbo().GetRoomUser().Z += 0.35;
                                    Client.GetHabbo().GetRoomUser().Statusses.Remove("lay");
                                    Client.GetHabbo().GetRoomUser().Statusses.Remove("1.0");
                                    Client.GetHabbo().GetRoomUser().isLying = false;
                                    Client.GetHabbo().GetRoomUser().UpdateNeeded = true;
                                }
                                // Setting MuerteTiempo and creating the ambulancia timer with 1000
                                // follow the death. RadioHospital then sends the player's name and
                                // room id to the hospital channel.
                                Client.GetRoleplay().MuerteTiempo = 1;
                                Client.GetRoleplay().AdmTiempos.CrearTiempo("ambulancia", 1000, false, new object[0]);
                                PlusEnvironment.GetGame().GetClientManager().RadioHospital(Client, true, Client.GetHabbo().Username + " acaba de ser reportado como muerto en la sala " + Client.GetHabbo().CurrentRoomId);
                            }
                            else
                            {
                                Client.GetRoleplay().Paramedico = true;
                                Juego.EnviarUsuario(Client, Juego.SalaHospital, "");
                            }
                            // Cause, death counters and ACH_Muertes progress are recorded on both
                            // death paths. Finalizar is not called here; on the next call the
                            // Muerto check at the top ends the timer.
                            Client.GetRoleplay().CausaMuerte = "hambre";
                            Juego.Chat(Client, "*murio de hambre*", 3);
                            Client.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.Muertes, 1);
                            Client.GetRoleplay().AgregarSemanal(Rol.TipoSemanales.Muertes, 1);
                            PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Client, "ACH_Muertes", 1, false);
                            Client.SendNotification("Haz muerto por falta de comida.");
                        }
                        else
                        {
                            Client.SendWhisper("Estas perdiendo salud por falta de comida.");
                            Client.GetRoleplay().Vida -= RestarHambre;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception ends hunger tracking.
                Finalizar();
            }
        }
    }
}
