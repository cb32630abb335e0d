/*
 * Kills the caller's roleplay character on command. It stops silently when the character is
 * arrested, dead, training, paralysed or handcuffed, and otherwise enforces a 60-unit cooldown.
 * Before death it stores the equipped weapon and car, ends current actions and sends any
 * accompanying pet back to the inventory. A background thread then waits one second and applies
 * death. That death path depends on whether any paramedic is employed: if so, the body lies in
 * place and an ambulance timer and hospital radio alert start; if not, the player is sent straight
 * to the hospital room.
 */
using System.Threading;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;
using static Plus.HabboHotel.Roleplay.Rol;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class SuicidarseComando : IChatCommand
    {
        public string PermissionRequired => "comando_interacciones_suicidarse";

        public string Parameters => "";

        public string Description => "Suicidarse.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // These states return before the cooldown entry is even created, and no message is
            // sent.
            if (Session.GetRoleplay().Arrestado || Session.GetRoleplay().Muerto || Session.GetRoleplay().Entrenando || Session.GetRoleplay().Paralizado || Session.GetRoleplay().Esposado)
                return;

            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("suicidarse"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("suicidarse", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["suicidarse"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["suicidarse"] + "/60]", 1);
            }
            else
            {
                /// ARMAS
                if (Session.GetRoleplay().ArmaEquipada != null)
                {
                    // GuardarArmas receives the weapon before ArmaEquipada is nulled, so the
                    // stored reference is still valid.
                    Session.GetRoleplay().GuardarArmas(Session.GetRoleplay().ArmaEquipada);
                    Session.GetRoleplay().ArmaEquipada = null;
                }
                /// AUTOS
                if (Session.GetRoleplay().AutoEquipado != null)
                {
                    Session.GetRoleplay().GuardarAutos(Session.GetRoleplay().AutoEquipado);
                    // The last Estacionar argument is true only when the room description contains
                    // "ciudad"; a description such as "ciudad centro" passes true.
                    if (Room.Description.Contains("ciudad"))
                        Juego.Estacionar(Session, Session.GetHabbo().GetRoomUser(), Room, "", true);
                    else
                        Juego.Estacionar(Session, Session.GetHabbo().GetRoomUser(), Room, "", false);
                }
                Session.GetRoleplay().TerminarAcciones();
                /// MASCOTA DESAPARECE NO VUELVE
                if (Session.GetHabbo().GetRoomUser().Mascota != null)
                {
                    // The pet is detached from any room before it is returned to the inventory.
                    Session.GetHabbo().GetRoomUser().Mascota.PetData.RoomId = 0;
                    Session.GetHabbo().GetRoomUser().Mascota.PetData.PlacedInRoom = false;
                    if (Session.GetHabbo().GetRoomUser().Mascota.PetData.Paseo || Session.GetHabbo().GetRoomUser().Mascota.PetData.Atacando || Session.GetHabbo().GetRoomUser().Mascota.PetData.Objetivo != null)
                    {
                        Session.GetHabbo().GetRoomUser().Mascota.PetData.Paseo = false;
                        Session.GetHabbo().GetRoomUser().Mascota.PetData.Atacando = false;
                        Session.GetHabbo().GetRoomUser().Mascota.PetData.Objetivo = null;
                    }
                    // Order matters here. The pet data goes into the inventory, then the bot is
                    // removed from the room by its VirtualId, then the packet is sent with the
                    // updated pet list. The Mascota reference is cleared last because every prior
                    // step reads it.
                    Session.GetHabbo().GetInventoryComponent().TryAddPet(Session.GetHabbo().GetRoomUser().Mascota.PetData);
                    Session.GetHabbo().CurrentRoom.GetRoomUserManager().RemoveBot(Session.GetHabbo().GetRoomUser().Mascota.VirtualId, false);
                    Session.SendPacket(new Communication.Packets.Outgoing.Inventory.Pets.PetInventoryComposer(Session.GetHabbo().GetInventoryComponent().GetPets()));
                    Session.GetHabbo().GetRoomUser().Mascota = null;
                }
                Juego.Chat(Session, "*decidio que ya no quiere vivir mas y se suicido*", 32);
                // Death is applied on a new thread after a one-second pause, so the chat line
                // above goes out first; Execute itself returns without waiting.
                new Thread(() =>
                {
                    Thread.Sleep(1000);
                    Session.GetRoleplay().Vida = 0;
                    Session.GetRoleplay().Muerto = true;
                    Session.GetHabbo().Effects().ApplyEffect(0);
                    // The room user is fetched again after the sleep and checked for null before
                    // any body changes are made.
                    if (Juego.EmpParamedico.Count >= 1 && Session.GetHabbo().GetRoomUser() != null)
                    {
                        Session.GetHabbo().GetRoomUser().Frozen = true;
                        Session.GetHabbo().GetRoomUser().CanWalk = false;
                        Session.GetHabbo().GetRoomUser().ClearMovement(true);
                        // The lay status is applied at an even body rotation. An odd rotation is
                        // first turned back one step, so 3 becomes 2.
                        if (Session.GetHabbo().GetRoomUser().RotBody % 2 == 0)
                        {
                            // Any exception thrown while applying the lay status in this branch is
                            // swallowed.
                            try
                            {
                                Session.GetHabbo().GetRoomUser().Statusses.Add("lay", "1.0 null");
                                // Z drops by 0.35 while lying, so a height of 1.0 becomes 0.65.
                                Session.GetHabbo().GetRoomUser().Z -= 0.35;
                                Session.GetHabbo().GetRoomUser().isLying = true;
                                Session.GetHabbo().GetRoomUser().UpdateNeeded = true;
                            }
                            catch
                            {

                            }
                        }
                        else
                        {
                            Session.GetHabbo().GetRoomUser().RotBody--;
                            Session.GetHabbo().GetRoomUser().Statusses.Add("lay", "1.0 null");
                            Session.GetHabbo().GetRoomUser().Z -= 0.35;
                            Session.GetHabbo().GetRoomUser().isLying = true;
                            Session.GetHabbo().GetRoomUser().UpdateNeeded = true;
                        }
                        Session.GetRoleplay().MuerteTiempo = 1;
                        // The "ambulancia" timer is created with 1000 and false, while
                        // MuerteTiempo starts at 1.
                        Session.GetRoleplay().AdmTiempos.CrearTiempo("ambulancia", 1000, false);
                        // The radio report includes the caller's username and current room id.
                        PlusEnvironment.GetGame().GetClientManager().RadioHospital(Session, true, Session.GetHabbo().Username + " acaba de ser reportado como muerto en la sala " + Session.GetHabbo().CurrentRoomId);
                    }
                    else
                    {
                        // With no paramedic employed, Paramedico is set and the player is sent to
                        // Juego.SalaHospital at once.
                        Session.GetRoleplay().Paramedico = true;
                        Juego.EnviarUsuario(Session, Juego.SalaHospital, "");
                    }
                    // Cause of death and statistics are recorded on both paths: one death, one
                    // suicide and one weekly death.
                    Session.GetRoleplay().CausaMuerte = "suicidarse";
                    Session.GetRoleplay().AgregarEstadistica(TipoEstadistica.Muertes, 1);
                    Session.GetRoleplay().AgregarEstadistica(TipoEstadistica.Suicidios, 1);
                    Session.GetRoleplay().AgregarSemanal(TipoSemanales.Muertes, 1);
                }).Start();
                // The cooldown is set right after the thread starts, so a repeat during the
                // one-second delay is already refused.
                Session.GetRoleplay().MultiplesColisiones["suicidarse"] = 60;
                Session.GetRoleplay().CheckingMultiCooldown = true;
            }
        }
    }
}
