/*
 * Ends the walk of the pet named in the single argument. The caller must already have a pet
 * attached, and the named pet must be in this room, owned by the caller by OwnerId and currently
 * flagged Paseo. On success the walk flag is cleared and the caller's room user drops its Mascota
 * reference. With Mascota null, AtacarComando and DejarAtacarComando then report that no pet is
 * present.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class MascotaDejarPasearComando : IChatCommand
    {
        public string PermissionRequired => "comando_mascotas_dejar_pasear";

        public string Parameters => "";

        public string Description => "Dejar de a pasear a tu mascota.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            RoomUser Mascota = null;
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :dejarpasear %mascota%", 1);
            }
            else
            {
                if (Session.GetHabbo().GetRoomUser().Mascota == null)
                {
                    Session.SendWhisper("No tienes una mascota paseando.", 1);
                }
                else
                {
                    // The pet is found by name in the current room, not through the caller's
                    // Mascota field, so the typed name decides which pet is checked.
                    Mascota = Room.GetRoomUserManager().GetPetByName(Params[1]);
                    if (Mascota == null)
                    {
                        Session.SendWhisper("No se encontro la mascota.", 1);
                    }
                    else if (Mascota.PetData.OwnerId != Session.GetHabbo().Id)
                    {
                        Session.SendWhisper("Esta no es tu mascota.", 1);
                    }
                    else if (!Mascota.PetData.Paseo)
                    {
                        Session.SendWhisper("No estas paseando a esta mascota.", 1);
                    }
                    else
                    {
                        Mascota.PetData.Paseo = false;
                        // The chat line below still reads the pet's name through the local
                        // variable, after the room user's reference has been cleared.
                        Session.GetHabbo().GetRoomUser().Mascota = null;
                        Juego.Chat(Session, "*dejo de pasear a " + Mascota.PetData.Name + "*", 6);
                    }
                }
            }
        }
    }
}
