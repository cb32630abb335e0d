/*
 * Staff chat command that kills another online user on the spot. It finds the target by username,
 * stows their equipped weapon and car, ends their current actions and sends a pet in the room back
 * to the inventory, then sets health to zero and marks them dead. What follows depends on the
 * shared paramedic list on Juego: with at least one paramedic working, the body is laid down in
 * place and an ambulance timer starts; otherwise the victim goes straight to the hospital room.
 * Cause of death, a movement record, statistics, an achievement, a public chat line and a
 * notification to the victim close the sequence.
 */
#region

using System;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.Communication.Packets.Outgoing.Inventory.Pets;
using Plus.Database.Interfaces;
using Plus.HabboHotel.Roleplay.Autos;

#endregion

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class MatarUsuarioComando : IChatCommand
    {
        public string PermissionRequired => "comando_staff_matar";
        public string Parameters => "%usuario%";
        public string Description => "Matar usuario.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Exactly one argument, the target's username, is accepted.
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :matar %usuario%");
                return;
            }

            var username = Params.Length >= 1 ? Params[1] : "";

            if (string.IsNullOrEmpty(username))
            {
                Session.SendWhisper("No se encontro el usuario");
                return;
            }

            GameClient client = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(username);
            // Comparing Habbo objects stops staff from using the command on themselves; offline or
            // unknown names also end here.
            if (client == null || client.GetHabbo() == Session.GetHabbo())
            {
                Session.SendWhisper("No se encontro el usuario o eres tu mismo");
                return;
            }

            // The weapon is stored back with GuardarArmas before the equipped slot is cleared, so
            // it stays in the victim's possession.
            if (client.GetRoleplay().ArmaEquipada != null)
            {
                client.GetRoleplay().GuardarArmas(client.GetRoleplay().ArmaEquipada);
                client.GetRoleplay().ArmaEquipada = null;
            }
            if (client.GetRoleplay().AutoEquipado != null)
            {
                // The car loses 10 points of Estado before it is saved, e.g. 80 becomes 70.
                client.GetRoleplay().AutoEquipado.Estado -= 10;
                client.GetRoleplay().GuardarAutos(client.GetRoleplay().AutoEquipado);
                // Parking passes true only when the current room's description contains "ciudad",
                // false otherwise; nothing is parked when the victim is in no room.
                if (client.GetHabbo().CurrentRoom != null) { if (client.GetHabbo().CurrentRoom.Description.Contains("ciudad")) Juego.Estacionar(client, client.GetHabbo().GetRoomUser(), client.GetHabbo().CurrentRoom, "", true); else Juego.Estacionar(client, client.GetHabbo().GetRoomUser(), client.GetHabbo().CurrentRoom, "", false); }
            }
            // Ends whatever the victim was doing before the death state is set.
            client.GetRoleplay().TerminarAcciones();
            // Si tiene la mascota en la sala

            if (client.GetHabbo().GetRoomUser() != null && client.GetHabbo().GetRoomUser().Mascota != null)
            {
                // The pet is detached from the room (RoomId 0, not placed) before it returns to
                // the inventory.
                client.GetHabbo().GetRoomUser().Mascota.PetData.RoomId = 0;
                client.GetHabbo().GetRoomUser().Mascota.PetData.PlacedInRoom = false;

                // Walking, attacking and target flags are cleared so the pet comes back idle.
                if (client.GetHabbo().GetRoomUser().Mascota.PetData.Paseo ||
                    client.GetHabbo().GetRoomUser().Mascota.PetData.Atacando ||
                    client.GetHabbo().GetRoomUser().Mascota.PetData.Objetivo != null)
                {
                    client.GetHabbo().GetRoomUser().Mascota.PetData.Paseo = false;
                    client.GetHabbo().GetRoomUser().Mascota.PetData.Atacando = false;
                    client.GetHabbo().GetRoomUser().Mascota.PetData.Objetivo = null;
                }

                // Order matters: inventory add, bot removal by VirtualId and the refreshed pet
                // list all read Mascota, so the link is cleared only afterwards.
                client.GetHabbo().GetInventoryComponent().TryAddPet(client.GetHabbo().GetRoomUser().Mascota.PetData);
                client.GetHabbo().CurrentRoom.GetRoomUserManager().RemoveBot(
                    client.GetHabbo().GetRoomUser().Mascota.VirtualId, false);
                client.SendPacket(new PetInventoryComposer(client.GetHabbo().GetInventoryComponent().GetPets()));
                client.GetHabbo().GetRoomUser().Mascota = null;
            }
            // Health 0 together with Muerto forms the dead state; effect 0 clears the avatar
            // effect.
            client.GetRoleplay().Vida = 0;
            client.GetRoleplay().Muerto = true;
            client.GetHabbo().Effects().ApplyEffect(0);
            // With a paramedic on duty the body stays where it fell; a victim in no room takes the
            // hospital branch instead.
            if (Juego.EmpParamedico.Count >= 1 && client.GetHabbo().GetRoomUser() != null)
            {
                client.GetHabbo().GetRoomUser().Frozen = true;
                client.GetHabbo().GetRoomUser().CanWalk = false;
                client.GetHabbo().GetRoomUser().ClearMovement(true);
                // Lying is applied on an even body rotation; an odd rotation is first turned one
                // step back, e.g. 3 becomes 2.
                if (client.GetHabbo().GetRoomUser().RotBody % 2 == 0)
                    try
                    {
                        // Any exception from these lying steps is swallowed in this branch.
                        client.GetHabbo().GetRoomUser().Statusses.Add("lay", "1.0 null");
                        // The avatar drops 0.35 in height while lying.
                        client.GetHabbo().GetRoomUser().Z -= 0.35;
                        client.GetHabbo().GetRoomUser().isLying = true;
                        client.GetHabbo().GetRoomUser().UpdateNeeded = true;
                    }
                    catch
                    {
                        // ignored
                    }
                else
                {
                    client.GetHabbo().GetRoomUser().RotBody -= 1;
                    client.GetHabbo().GetRoomUser().Statusses.Add("lay", "1.0 null");
                    client.GetHabbo().GetRoomUser().Z -= 0.35;
                    client.GetHabbo().GetRoomUser().isLying = true;
                    client.GetHabbo().GetRoomUser().UpdateNeeded = true;
                }

                // MuerteTiempo starts at 1 and an "ambulancia" timer of 1000 is created; the
                // hospital radio then reports the victim's name and room id.
                client.GetRoleplay().MuerteTiempo = 1;
                client.GetRoleplay().AdmTiempos.CrearTiempo("ambulancia", 1000, false);
                PlusEnvironment.GetGame().GetClientManager().RadioHospital(Session, true,
                    client.GetHabbo().Username + " acaba de ser reportado como muerto en la sala " + client
                        .GetHabbo().CurrentRoomId);
            }
            else
            {
                // With no paramedics, Paramedico is set and the victim is sent to
                // Juego.SalaHospital directly.
                client.GetRoleplay().Paramedico = true;
                Juego.EnviarUsuario(client, Juego.SalaHospital, "");
            }

            client.GetRoleplay().CausaMuerte = "encontrar magia negra en el";
            // Records the kill from the staff member's id to the victim's id with type 1.
            Juego.InsertarMovimiento(Session.GetHabbo().Id, client.GetHabbo().Id, 1);
            // Death counters rise by one in both the overall and the weekly statistics.
            client.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.Muertes, 1);
            client.GetRoleplay().AgregarSemanal(Rol.TipoSemanales.Muertes, 1);
            // Announced in room chat as the staff member's own action.
            Juego.Chat(Session, "*mato a " + client.GetHabbo().Username + " con su magia negra*", 7);
            PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(client, "ACH_Muertes", 1, false);
            client.SendNotification("Fuiste asesinado por " + Session.GetHabbo().Username);
        }
    }
}
