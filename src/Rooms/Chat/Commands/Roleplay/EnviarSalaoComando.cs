/*
 * Staff command that moves every other user in the current room to a target room loaded by id.
 * Users are checked one at a time. A dead user, or an arrested user who has not escaped when the
 * target description lacks "prision", stops the command with a whisper; users handled before that
 * stay moved. Users driving or with a car equipped are parked first when the target description
 * lacks "auto". Any walked pet goes back to inventory before the user is sent.
 */
using Plus.Communication.Packets.Outgoing.Inventory.Pets;
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class EnviarSalaoComando : IChatCommand
    {
        public string PermissionRequired => "comando_staff_enviar_sala";
        public string Parameters => "%sala%";
        public string Description => "Enviar sala completa a otra sala";
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Params.Length != 2)
            {
                Session.SendWhisper(":enviarsala  %sala%", 0);
                return;
            }
            int ID;
            if (!int.TryParse(Params[1], out ID))
                Session.SendWhisper("Ingresa una sala valida", 0);
            else
            {
                // A null room from LoadRoom ends with a whisper and nobody is moved.
                Room TmpRoom = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(ID);
                if (TmpRoom == null)
                    Session.SendWhisper("Esta sala no existe", 0);
                else
                {
                    foreach (RoomUser TmpUser in Room.GetRoomUserManager().GetRoomUsers())
                    {
                        // The caller is skipped and stays in the current room.
                        if (TmpUser == null || TmpUser.GetClient() == null || Session.GetHabbo().Id == TmpUser.UserId) continue;
                        GameClient Usuario3 = TmpUser.GetClient();

                        if (Usuario3.GetRoleplay().Muerto)
                        {
                            Session.SendWhisper("El usuario " + Usuario3.GetHabbo().Username + " esta muerto", 0);
                            // This returns instead of continuing, so users later in the list are
                            // not moved.
                            return;
                        }
                        if (Usuario3.GetRoleplay().Arrestado && !Usuario3.GetRoleplay().Fugado)
                        {
                            if (!TmpRoom.Description.Contains("prision"))
                            {
                                Session.SendWhisper("El usuario " + Usuario3.GetHabbo().Username + " esta arrestado", 0);
                                return;
                            }
                        }
                        if (Usuario3.GetRoleplay().Conduciendo || Usuario3.GetRoleplay().AutoEquipado != null)
                        {
                            if (!TmpRoom.Description.Contains("auto"))
                            {
                                // With fuel below 5, walking is re-enabled; otherwise every
                                // fast-walk flag is cleared before parking.
                                if (Usuario3.GetRoleplay().AutoEquipado.Combustible < 5)
                                    Usuario3.GetHabbo().GetRoomUser().CanWalk = true;
                                else
                                {
                                    Usuario3.GetHabbo().GetRoomUser().FastWalking = false;
                                    Usuario3.GetHabbo().GetRoomUser().SuperFastWalking = false;
                                    Usuario3.GetHabbo().GetRoomUser().MegaFastWalking = false;
                                    Usuario3.GetHabbo().GetRoomUser().SuperMegaFastWalking = false;
                                }
                                // The last argument to Estacionar is true when the current room's
                                // description contains "ciudad" and false otherwise.
                                if (Usuario3.GetHabbo().CurrentRoom.Description.Contains("ciudad"))
                                    HabboHotel.Roleplay.Juego.Estacionar(Usuario3, Usuario3.GetHabbo().GetRoomUser(), Usuario3.GetHabbo().CurrentRoom, "", true);
                                else
                                    HabboHotel.Roleplay.Juego.Estacionar(Usuario3, Usuario3.GetHabbo().GetRoomUser(), Usuario3.GetHabbo().CurrentRoom, "", false);
                                // After parking, the avatar effect becomes the equipped weapon's
                                // effect, or 0 if no weapon is equipped.
                                if (Usuario3.GetRoleplay().ArmaEquipada != null)
                                    Usuario3.GetHabbo().GetRoomUser().ApplyEffect(Usuario3.GetRoleplay().ArmaEquipada.Efecto);
                                else
                                    Usuario3.GetHabbo().GetRoomUser().ApplyEffect(0);
                            }
                        }
                        // The pet's room data is cleared, it goes back to inventory, its bot is
                        // removed from the current room, and the client gets a fresh pet list. The
                        // link is then dropped.
                        if (Usuario3.GetHabbo().GetRoomUser().Mascota != null)
                        {
                            Usuario3.GetHabbo().GetRoomUser().Mascota.PetData.RoomId = 0;
                            Usuario3.GetHabbo().GetRoomUser().Mascota.PetData.PlacedInRoom = false;
                            Usuario3.GetHabbo().GetRoomUser().Mascota.PetData.Paseo = false;
                            Usuario3.GetHabbo().GetRoomUser().Mascota.PetData.Atacando = false;

                            Usuario3.GetHabbo().GetInventoryComponent().TryAddPet(Usuario3.GetHabbo().GetRoomUser().Mascota.PetData);
                            Usuario3.GetHabbo().CurrentRoom.GetRoomUserManager().RemoveBot(Usuario3.GetHabbo().GetRoomUser().Mascota.VirtualId, false);
                            Usuario3.SendPacket(new PetInventoryComposer(Usuario3.GetHabbo().GetInventoryComponent().GetPets()));
                            Usuario3.GetHabbo().GetRoomUser().Mascota = null;
                        }
                        HabboHotel.Roleplay.Juego.EnviarUsuario(Usuario3, TmpRoom.Id, "");
                    }
                    // The chat line is reached only when the loop ends without an early return.
                    HabboHotel.Roleplay.Juego.Chat(Session, "*envio a toda la sala lejos de aquí*", 6);
                }
            }
        }
    }
}
