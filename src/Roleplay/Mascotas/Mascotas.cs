/*
 * Runs one step of a pet's attack on the player stored in its PetData.Objetivo. It drops the
 * attack when the target is gone or exempt, sends the pet toward the target, and rolls damage when
 * the pet is in reach. Damage goes to a single layer, in this order: patrol or SWAT vehicle armor,
 * armored truck armor, personal protection, then health. When health would fall below 1 the target
 * is killed. That stows their gear, sends their own pet back to inventory, and either lays them
 * down to wait for an ambulance or sends them to the hospital room.
 */
using System;
using System.Drawing;
using System.Text;

using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay.Autos;

namespace Plus.HabboHotel.Roleplay.Mascotas
{
    class Mascotas
    {        
        public static void AtacarObjetivo(RoomUser Mascota, Room Sala)
        {
            StringBuilder Texto = new StringBuilder();

            // Danio is replaced by the roll once the pet is in reach. Tiempo is passed to
            // Mascota.Chat as its last argument and becomes 10 only when the target dies.
            int Danio = 1;
            int Tiempo = 3;

            if (Mascota == null) { return; }
            // Each of these exits clears Atacando and Objetivo, so the pet stops attacking until
            // something sets a new target.
            if (Mascota.PetData.Objetivo == null || Sala == null) { Mascota.PetData.Atacando = false; Mascota.PetData.Objetivo = null; return; }
            // The attack ends if the target has no health, is dead or paralyzed, is arrested
            // without having escaped, or has left the pet's room.
            if (Mascota.PetData.Objetivo.GetRoleplay().Vida < 1 || Mascota.PetData.Objetivo.GetRoleplay().Muerto || Mascota.PetData.Objetivo.GetRoleplay().Paralizado || (Mascota.PetData.Objetivo.GetRoleplay().Arrestado && !Mascota.PetData.Objetivo.GetRoleplay().Fugado) || Mascota.PetData.Objetivo.GetHabbo().CurrentRoomId != Mascota.RoomId) { Mascota.PetData.Atacando = false; Mascota.PetData.Objetivo = null; return; }
            // On-duty transito or paramedico workers, flying players and players with a plane
            // equipped cannot be attacked.
            if ((Juego.EmpleoPermiso(Mascota.PetData.Objetivo, "transito") && Mascota.PetData.Objetivo.GetRoleplay().Trabajando) || (Juego.EmpleoPermiso(Mascota.PetData.Objetivo, "paramedico") && Mascota.PetData.Objetivo.GetRoleplay().Trabajando) || Mascota.PetData.Objetivo.GetRoleplay().Volando || Mascota.PetData.Objetivo.GetRoleplay().AvionEquipado != null) { Mascota.PetData.Atacando = false; Mascota.PetData.Objetivo = null; return; }

            // The pet is sent toward a walkable tile chosen by PosicionCaminable for the target.
            // The reach check that follows reads the pet's Coordinate as it stands after this
            // call.
            if (Mascota.CanWalk) 
            {
                Point To = Sala.GetGameMap().PosicionCaminable(Mascota.PetData.Objetivo);

                Mascota.MoveTo(To.X, To.Y);
            }

            Point Objetivo1;
            Point Objetivo2;
            double Distancia;

            Objetivo1 = new Point(Mascota.Coordinate.X, Mascota.Coordinate.Y);
            Objetivo2 = new Point(Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Coordinate.X, Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Coordinate.Y);

            Distancia = Juego.GetDistanceBetweenPoints2D(Objetivo1, Objetivo2);

            // Reach means a distance of at most 1 from GetDistanceBetweenPoints2D. Anything
            // farther is a miss with no damage.
            if (Distancia <= 1)
            {
                // Random.Next excludes its upper bound, so AtaqueNivel 2 gives damage 1 to 5 and
                // AtaqueNivel 1 gives 1 or 2. AtaqueNivel must be at least 1, because a lower
                // value puts the upper bound below 1 and Next throws.
                Danio = new Random().Next(1, 3 * Mascota.PetData.AtaqueNivel);

                // Texto is left open after a leading asterisk; exactly one branch of the chain
                // below appends the rest and the closing asterisk.
                Texto.Append("*ataco a " + Mascota.PetData.Objetivo.GetHabbo().Username);


                if (Mascota.PetData.Objetivo.GetRoleplay().Volando || Mascota.PetData.Objetivo.GetRoleplay().AvionEquipado != null)
                {
                    Texto.Append(", pero solo se lastima*");
                }
                else if ((Mascota.PetData.Objetivo.GetRoleplay().Patrulla || Mascota.PetData.Objetivo.GetRoleplay().CamionSwat) && Mascota.PetData.Objetivo.GetRoleplay().ProteccionAuto > 0)
                {
                    // Vehicle armor absorbs the whole roll. With ProteccionAuto 3 and Danio 3 or
                    // 4, the armor goes to 0 and the patrol, SWAT and fast-walking flags end. With
                    // ProteccionAuto 5 and Danio 2, the armor drops to 3. Leftover damage never
                    // reaches the player.
                    if (Mascota.PetData.Objetivo.GetRoleplay().ProteccionAuto - Danio < 1)
                    {
                        Mascota.PetData.Objetivo.GetRoleplay().ProteccionAuto = 0;
                        Texto.Append(", dejandolo sin patrulla*");                        

                        Mascota.PetData.Objetivo.GetRoleplay().Patrulla = false;
                        Mascota.PetData.Objetivo.GetRoleplay().CamionSwat = false; 

                        Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().FastWalking = false;
                    }
                    else
                    {
                        Mascota.PetData.Objetivo.GetRoleplay().ProteccionAuto -= Danio;
                        Texto.Append(", causando " + Danio + " de daño al auto (" + Mascota.PetData.Objetivo.GetRoleplay().ProteccionAuto + ")*");
                    }
                }
                else if (Mascota.PetData.Objetivo.GetRoleplay().CamionValores && Mascota.PetData.Objetivo.GetRoleplay().ProteccionAuto > 0)
                {
                    // Destroying the armored truck also clears the cargo flag, its timer and the
                    // cargo amount, and the driver gets a whisper that the cargo is lost.
                    if (Mascota.PetData.Objetivo.GetRoleplay().ProteccionAuto - Danio < 1)
                    {
                        Texto.Append(", destrozando el camion de valores*");

                        Mascota.PetData.Objetivo.GetRoleplay().ProteccionAuto = 0;
                        Mascota.PetData.Objetivo.GetRoleplay().CamionValores = false;
                        Mascota.PetData.Objetivo.GetRoleplay().CamionCarga = false;
                        Mascota.PetData.Objetivo.GetRoleplay().ValoresTiempo = 0;
                        Mascota.PetData.Objetivo.GetRoleplay().ValoresCarga = 0;
                        Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().FastWalking = false;
                        Mascota.PetData.Objetivo.SendWhisper("Perdiste la carga.", 0);
                    }
                    else
                    {
                        Mascota.PetData.Objetivo.GetRoleplay().ProteccionAuto -= Danio;
                        Texto.Append(", causando " + Danio + " de daño al camion de valores (" + Mascota.PetData.Objetivo.GetRoleplay().ProteccionAuto + ")*");
                    }
                }
                else if (Mascota.PetData.Objetivo.GetRoleplay().Proteccion > 0)
                {
                    // Personal protection works the same way: dropping to 0 or below sets it to 0,
                    // and the extra damage is not carried over to Vida.
                    if (Mascota.PetData.Objetivo.GetRoleplay().Proteccion - Danio < 1)
                    {
                        Mascota.PetData.Objetivo.GetRoleplay().Proteccion = 0;
                        Texto.Append(", dejandolo sin proteccion*");
                    }
                    else
                    {
                        Mascota.PetData.Objetivo.GetRoleplay().Proteccion -= Danio;
                        Texto.Append(", causando " + Danio + " de daño a su proteccion (" + Mascota.PetData.Objetivo.GetRoleplay().Proteccion + ")*");
                    }
                }
                else
                {
                    // The hit is lethal when the roll would leave less than 1 health, so Vida 2
                    // with Danio 2 kills, while Vida 3 with Danio 2 leaves 1.
                    if (Mascota.PetData.Objetivo.GetRoleplay().Vida - Danio < 1)
                    {
                        if (Mascota.PetData.Objetivo.GetRoleplay().ArmaEquipada != null)
                        {
                            // The equipped weapon is handed to GuardarArmas before the reference
                            // is cleared.
                            Mascota.PetData.Objetivo.GetRoleplay().GuardarArmas(Mascota.PetData.Objetivo.GetRoleplay().ArmaEquipada);
                            Mascota.PetData.Objetivo.GetRoleplay().ArmaEquipada = null;
                        }

                        if (Mascota.PetData.Objetivo.GetRoleplay().AutoEquipado != null)
                        {
                            // A dead driver's car loses 10 Estado, is saved, then parked. The last
                            // Estacionar argument is true only when the room description contains
                            // "ciudad".
                            Mascota.PetData.Objetivo.GetRoleplay().AutoEquipado.Estado -= 10;
                            Mascota.PetData.Objetivo.GetRoleplay().GuardarAutos(Mascota.PetData.Objetivo.GetRoleplay().AutoEquipado);
                        
                            if (Sala.Description.Contains("ciudad"))
                                Juego.Estacionar(Mascota.PetData.Objetivo, Mascota.PetData.Objetivo.GetHabbo().GetRoomUser(), Mascota.PetData.Objetivo.GetHabbo().CurrentRoom, "", true);
                            else
                                Juego.Estacionar(Mascota.PetData.Objetivo, Mascota.PetData.Objetivo.GetHabbo().GetRoomUser(), Mascota.PetData.Objetivo.GetHabbo().CurrentRoom, "", false);
                        }

                        Mascota.PetData.Objetivo.GetRoleplay().TerminarAcciones();

                        if (Mascota.PetData.Objetivo.GetRoleplay().Recompensa) Mascota.PetData.Objetivo.GetRoleplay().DarRecompensa(Mascota.PetData.Objetivo);                 

                        // The victim's own pet is taken out of the room. Its room fields and its
                        // walk and attack state are reset before TryAddPet, so the inventory copy
                        // is idle. RemoveBot uses its VirtualId before the reference is cleared,
                        // and the refreshed pet list is sent to the victim.
                        if (Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Mascota != null)
                        {
                            Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Mascota.PetData.RoomId = 0;
                            Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Mascota.PetData.PlacedInRoom = false;

                            if (Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Mascota.PetData.Paseo == true || Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Mascota.PetData.Atacando == true || Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Mascota.PetData.Objetivo != null)
                            {
                                Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Mascota.PetData.Paseo = false;
                                Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Mascota.PetData.Atacando = false;
                                Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Mascota.PetData.Objetivo = null;
                            }

                            Mascota.PetData.Objetivo.GetHabbo().GetInventoryComponent().TryAddPet(Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Mascota.PetData);
                            Mascota.PetData.Objetivo.GetHabbo().CurrentRoom.GetRoomUserManager().RemoveBot(Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Mascota.VirtualId, false);
                            Mascota.PetData.Objetivo.SendPacket(new Communication.Packets.Outgoing.Inventory.Pets.PetInventoryComposer(Mascota.PetData.Objetivo.GetHabbo().GetInventoryComponent().GetPets()));
                            Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Mascota = null;
                        }

                        Mascota.PetData.Objetivo.GetRoleplay().Vida = 0;
                        Mascota.PetData.Objetivo.GetRoleplay().Muerto = true;

                        Mascota.PetData.Objetivo.GetHabbo().Effects().ApplyEffect(0);

                        // If EmpParamedico has at least one entry and the victim is still in the
                        // room, the body stays where it fell, frozen, to wait for an ambulance.
                        // Otherwise the victim is flagged Paramedico and sent straight to
                        // SalaHospital.
                        if (Juego.EmpParamedico.Count >= 1 && Mascota.PetData.Objetivo.GetHabbo().GetRoomUser() != null)
                        {
                            if (Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().IsWalking) Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().IsWalking = false;

                            Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Frozen = true;
                            Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().CanWalk = false;
                            Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().ClearMovement(true);

                            if (Mascota.PetData.Objetivo.GetHabbo().Effects().CurrentEffect > 0)
                                Mascota.PetData.Objetivo.GetHabbo().Effects().ApplyEffect(0);

                            // Lying down needs a valid tile at (X+1, Y+1) or (X+2, Y+2). If
                            // neither is valid, the victim stays standing and only a chat line is
                            // posted.
                            if (!Mascota.PetData.Objetivo.GetHabbo().CurrentRoom.GetGameMap().ValidTile(Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().X + 2, Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Y + 2) && !Mascota.PetData.Objetivo.GetHabbo().CurrentRoom.GetGameMap().ValidTile(Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().X + 1, Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Y + 1))
                            { 
                                Juego.Chat(Mascota.PetData.Objetivo, "*muerto pero de pie hijos de puta*", 7); 
                            }
                            else
                            {
                                if (!Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Statusses.ContainsKey("lay"))
                                {
                                    // Lay is applied at an even body rotation, so an odd RotBody
                                    // such as 3 is first turned to 2. Z drops by 0.35 for the
                                    // lying pose.
                                    if (Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().RotBody % 2 == 0)
                                    {
                                        if (Mascota.PetData.Objetivo.GetHabbo().GetRoomUser() == null)
                                            return;

                                        try
                                        {
                                            Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Statusses.Add("lay", "1.0 null");
                                            Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Z -= 0.35;
                                            Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().isLying = true;
                                            Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().UpdateNeeded = true;
                                        }
                                        catch { }
                                    }
                                    else
                                    {
                                        Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().RotBody--;
                                        Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Statusses.Add("lay", "1.0 null");
                                        Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Z -= 0.35;
                                        Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().isLying = true;
                                        Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().UpdateNeeded = true;
                                    }
                                }
                                else
                                {
                                    // If the lay status is already present, this branch undoes it,
                                    // raising Z by the same 0.35 and removing the status.
                                    Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Z += 0.35;
                                    Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Statusses.Remove("lay");
                                    Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().Statusses.Remove("1.0");
                                    Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().isLying = false;
                                    Mascota.PetData.Objetivo.GetHabbo().GetRoomUser().UpdateNeeded = true;
                                }
                            }

                            // MuerteTiempo is set to 3 and an "ambulancia" timer of 1000 is
                            // created. The hospital radio then gets a report naming the victim and
                            // the room id.
                            Mascota.PetData.Objetivo.GetRoleplay().MuerteTiempo = 3;
                            Mascota.PetData.Objetivo.GetRoleplay().AdmTiempos.CrearTiempo("ambulancia", 1000, false);
                            PlusEnvironment.GetGame().GetClientManager().RadioHospital(Mascota.PetData.Objetivo, true, Mascota.PetData.Objetivo.GetHabbo().Username + " acaba de ser reportado como muerto en la sala " + Mascota.PetData.Objetivo.GetHabbo().CurrentRoomId);    
                        }
                        else
                        {
                            Mascota.PetData.Objetivo.GetRoleplay().Paramedico = true;
                            Juego.EnviarUsuario(Mascota.PetData.Objetivo, Juego.SalaHospital, "");
                        }

                        // A mafia member's death is added to their in-memory MiMafia and written
                        // out at once. That write also replaces the mafia's other stored counters
                        // with this member's copy.
                        if (Mascota.PetData.Objetivo.GetRoleplay().MiMafia != null)
                        {
                            Mascota.PetData.Objetivo.GetRoleplay().MiMafia.Muertes += 1;
                            Mafias.Mafias.ActualizarEstadisticas(Mascota.PetData.Objetivo);
                        }

                        Texto.Append(", matandolo*");
                        // A kill sets Tiempo to 10 for the pet's chat line instead of the default
                        // 3.
                        Tiempo = 10;

                        // The death is recorded three ways, each by 1: the ACH_Muertes
                        // achievement, the weekly Muertes counter and the Muertes statistic.
                        PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Mascota.PetData.Objetivo, "ACH_Muertes", 1);
                        Mascota.PetData.Objetivo.GetRoleplay().AgregarSemanal(Rol.TipoSemanales.Muertes, 1);
                        Mascota.PetData.Objetivo.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.Muertes, 1);
                        Mascota.PetData.Objetivo.SendNotification("Haz sido matado por " + Mascota.PetData.Name);
                    }
                    else
                    {
                        // A non-lethal hit just subtracts: Vida 10 with Danio 3 leaves 7, shown as
                        // 7 over VidaMaxima.
                        Mascota.PetData.Objetivo.GetRoleplay().Vida -= Danio;
                        Texto.Append(", causando " + Danio + " de daño (" + Mascota.PetData.Objetivo.GetRoleplay().Vida + "/" + Mascota.PetData.Objetivo.GetRoleplay().VidaMaxima + ")*");
                    }
                }

                Mascota.Chat(Texto.ToString(), true, Tiempo);
            }
            else
            {
                // A miss leaves Atacando and Objetivo set, so the attack is still active for the
                // next call.
                Mascota.Chat("*intento atacar a " + Mascota.PetData.Objetivo.GetHabbo().Username + " pero fallo*", true, 3);
            }
        }
    }
}
