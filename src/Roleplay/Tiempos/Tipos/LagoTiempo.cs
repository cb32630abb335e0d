/*
 * Kills a player who stays on the lake item 3530 for five counted calls, blaming a shark. On each
 * call the player must still have Lago set, stand exactly on that item (distance 0), and not be
 * flagged Paramedico, dead or arrested. Otherwise Lago is cleared and the timer ends; only users
 * with the pruebas right are told. Once the 5000 ms run out, the player's equipment, actions and
 * pet are put away. The body then waits for an ambulance if a paramedic is on duty; otherwise the
 * player is sent to the hospital room.
 */
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.Communication.Packets.Outgoing.Inventory.Pets;
using System;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    public class LagoTiempo : TiempoRol
    {
        public LagoTiempo(string Tipo, GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            // 5000 ms at 1000 per call gives five calls on the item before death.
            TiempoRestante = 5000;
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
                // Unlike the other timers, any arrest stops this one, even an escaped one. Having
                // Paramedico set also stops it.
                if (Client.GetRoleplay().Paramedico || Client.GetRoleplay().Muerto || Client.GetRoleplay().Arrestado || !Client.GetRoleplay().Lago || !Client.GetRoleplay().DistanciaItem(Client.GetHabbo().CurrentRoom, 3530, 0))
                {
                    // Only testers with the pruebas right see that the lake timer stopped.
                    if (Client.GetHabbo().GetPermissions().HasRight("pruebas")) Client.SendWhisper("Lago desactivado.", 0);
                    Client.GetRoleplay().Lago = false;
                    Finalizar();
                    return;
                }
                TiempoCuenta++;
                TiempoRestante -= 1000;

                // No countdown is shown; the method just returns until time runs out.
                if (TiempoRestante > 0)
                {
                    return;
                }
                // The cause is set and announced before anything is put away.
                Client.GetRoleplay().CausaMuerte = "asesinado por un tiburon";
                Juego.Chat(Client, "*murio por que un tiburon se lo comio :c*", 3);
                // Weapon and car are stored back before death. The car is parked with the short
                // Estacionar call in "ciudad" rooms and with an empty string and false elsewhere.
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
                // The pet returns to the inventory. Its placement and walk, attack and target
                // state are cleared, its bot leaves the room, and the client gets the new pet list
                // before the reference is dropped.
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
                // Vida and Muerto are set before the paramedic branch, so the player counts as
                // dead on both branches.
                Client.GetRoleplay().Vida = 0;
                Client.GetRoleplay().Muerto = true;
                Client.GetHabbo().Effects().ApplyEffect(0);
                // With at least one paramedic on duty, the frozen body waits in the room.
                // Otherwise Paramedico is set and the player goes to Juego.SalaHospital.
                if (Juego.EmpParamedico.Count >= 1 && Client.GetHabbo().GetRoomUser() != null)
                {
                    Client.GetHabbo().GetRoomUser().Frozen = true;
                    Client.GetHabbo().GetRoomUser().CanWalk = false;
                    Client.GetHabbo().GetRoomUser().ClearMovement(true);
                    // An odd RotBody is first lowered to even (5 becomes 4) before the lay status
                    // is added and Z drops by 0.35.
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
                        // An existing lay status is removed and Z is raised by the same 0.35.
                        Client.GetHabbo().GetRoomUser().Z += 0.35;
                        Client.GetHabbo().GetRoomUser().Statusses.Remove("lay");
                        Client.GetHabbo().GetRoomUser().Statusses.Remove("1.0");
                        Client.GetHabbo().GetRoomUser().isLying = false;
                        Client.GetHabbo().GetRoomUser().UpdateNeeded = true;
                    }
                    // Setting MuerteTiempo and creating the ambulancia timer follow the death.
                    // RadioHospital reports the room id to the hospital.
                    Client.GetRoleplay().MuerteTiempo = 1;
                    Client.GetRoleplay().AdmTiempos.CrearTiempo("ambulancia", 1000, false, new object[0]);
                    PlusEnvironment.GetGame().GetClientManager().RadioHospital(Client, true, Client.GetHabbo().Username + " acaba de ser reportado como muerto en la sala " + Client.GetHabbo().CurrentRoomId);
                }
                else
                {
                    Client.GetRoleplay().Paramedico = true;
                    Juego.EnviarUsuario(Client, Juego.SalaHospital, "");
                }
                // Death counters and ACH_Muertes progress are recorded on both branches.
                Client.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.Muertes, 1);
                Client.GetRoleplay().AgregarSemanal(Rol.TipoSemanales.Muertes, 1);
                PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Client, "ACH_Muertes", 1, false);
                Client.SendNotification("Haz muerto por que te comio un tiburoncin uh ah ah.");
                // Unlike the starvation death, this path clears Lago and calls Finalizar at once.
                Client.GetRoleplay().Lago = false;
                Finalizar();
            }
            catch (Exception)
            {
                // Any exception ends the lake timer without clearing Lago.
                Finalizar();
            }
        }
    }
}
