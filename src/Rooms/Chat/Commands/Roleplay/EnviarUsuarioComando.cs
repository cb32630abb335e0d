/*
 * Staff chat command that moves an online player to a room given by its id. It loads the
 * destination and turns down dead players, and it turns down jailed players who have not escaped
 * unless the destination's description contains "prision". A player with a car who is sent to a
 * room without "auto" in its description is parked first. A pet attached to the room user is put
 * back into the owner's inventory before Juego.EnviarUsuario performs the transfer.
 */
using Plus.Communication.Packets.Outgoing.Inventory.Pets;
using Plus.HabboHotel.Roleplay;
using System;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class EnviarUsuarioComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_staff_enviar_usuario"; }
        }
        public string Parameters
        {
            get { return "%usuario% %sala%"; }
        }
        public string Description
        {
            get { return "Enviar usuario a una sala"; }
        }
        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            // The command word, user and room id make exactly three entries; any other count
            // whispers the syntax.
            if (Params.Length != 3) { Session.SendWhisper(":enviarusuario %usuario% %sala%"); return; }

            string Username = Params.Length >= 1 ? Params[1] : "";
            int SalaId = 0;

            // An empty name or an offline user ends the command with no reply.
            if (string.IsNullOrEmpty(Username)) { return; }

            GameClients.GameClient client = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Username);
            if (client == null) { return; }

            if (!(int.TryParse(Params[2], out SalaId))) { Session.SendWhisper("Ingresa una sala valida"); return; }

            // LoadRoom is what decides whether the destination exists; a null result rejects the
            // id.
            Rooms.Room sala = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(SalaId);
            if (sala == null) { Session.SendWhisper("Esta sala no existe"); return; }

            if (client.GetRoleplay().Muerto) { Session.SendWhisper("El usuario esta muerto"); return; }
            // A jailed player who has not escaped (Fugado false) may still be sent, but only to a
            // room whose description contains "prision".
            if (client.GetRoleplay().Arrestado && !client.GetRoleplay().Fugado)
            {
                if (!sala.Description.Contains("prision"))
                {
                    Session.SendWhisper("El usuario esta arrestado");
                    return;
                }
            }

            // Either the Conduciendo flag or an equipped car starts the parking step when the
            // destination has no "auto" in its description.
            if (client.GetRoleplay().Conduciendo || client.GetRoleplay().AutoEquipado != null)
            {
                if (!sala.Description.Contains("auto"))
                {
                    // When AutoEquipado.Combustible is below 5, the user's CanWalk is set true;
                    // otherwise all four fast-walking flags are cleared. Parking follows in both
                    // cases, with the "ciudad" flag chosen as in the arrest command.
                    if (client.GetRoleplay().AutoEquipado != null && client.GetRoleplay().AutoEquipado.Combustible < 5) client.GetHabbo().GetRoomUser().CanWalk = true;
                    else
                    {
                        client.GetHabbo().GetRoomUser().FastWalking = false;
                        client.GetHabbo().GetRoomUser().SuperFastWalking = false;
                        client.GetHabbo().GetRoomUser().MegaFastWalking = false;
                        client.GetHabbo().GetRoomUser().SuperMegaFastWalking = false;
                    }

                    if (client.GetHabbo().CurrentRoom.Description.Contains("ciudad"))
                        Juego.Estacionar(client, client.GetHabbo().GetRoomUser(), client.GetHabbo().CurrentRoom, "", true);
                    else
                        Juego.Estacionar(client, client.GetHabbo().GetRoomUser(), client.GetHabbo().CurrentRoom, "", false);

                    // The target's equipped weapon gives the effect put back on the target.
                    if (client.GetRoleplay().ArmaEquipada != null) client.GetHabbo().GetRoomUser().ApplyEffect(client.GetRoleplay().ArmaEquipada.Efecto);
                    else client.GetHabbo().GetRoomUser().ApplyEffect(0);
                }
            }

            // The pet data is detached from the room (RoomId 0, not placed, Paseo and Atacando
            // off) before it goes back to the inventory, and then its bot is removed from the
            // current room and the pet list is resent to the client.
            if (client.GetHabbo().GetRoomUser() != null && client.GetHabbo().GetRoomUser().Mascota != null)
            {
                client.GetHabbo().GetRoomUser().Mascota.PetData.RoomId = 0;
                client.GetHabbo().GetRoomUser().Mascota.PetData.PlacedInRoom = false;
                client.GetHabbo().GetRoomUser().Mascota.PetData.Paseo = false;
                client.GetHabbo().GetRoomUser().Mascota.PetData.Atacando = false;

                client.GetHabbo().GetInventoryComponent().TryAddPet(client.GetHabbo().GetRoomUser().Mascota.PetData);
                client.GetHabbo().CurrentRoom.GetRoomUserManager().RemoveBot(client.GetHabbo().GetRoomUser().Mascota.VirtualId, false);
                client.SendPacket(new PetInventoryComposer(client.GetHabbo().GetInventoryComponent().GetPets()));

                // Mascota is cleared last, because the calls above still read the pet's data and
                // VirtualId through it.
                client.GetHabbo().GetRoomUser().Mascota = null;
            }

            Juego.Chat(Session, "*envio a " + client.GetHabbo().Username + " lejos de aquí*", 6);
            // The caller's chat line goes out before EnviarUsuario moves the target to sala.Id.
            Juego.EnviarUsuario(client, sala.Id, "");
        }
    }
}
