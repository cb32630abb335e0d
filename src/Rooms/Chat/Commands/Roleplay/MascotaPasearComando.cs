/*
 * Command that marks one of the caller's pets in the room as being walked and links it to the
 * caller's room user. It then moves the pet to a walkable tile chosen by the game map.
 */
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class MascotaPasearComando : IChatCommand
    {
        public string PermissionRequired => "comando_mascotas_pasear";
        public string Parameters => "";
        public string Description => "Sacar a pasear a tu mascota.";
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            RoomUser Mascota = null;
            // Parameters is empty, but exactly one argument, the pet name, is required.
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :pasearmascota %mascota%");
                return;
            }
            // A user can walk only one pet at a time.
            if (Session.GetHabbo().GetRoomUser().Mascota != null)
            {
                Session.SendWhisper("Ya tienes una mascota paseando.");
                return;
            }
            Mascota = Room.GetRoomUserManager().GetPetByName(Params[1]);
            if (Mascota == null)
            {
                Session.SendWhisper("No se encontro la mascota.");
                return;
            }
            // A pet with a matching name that belongs to someone else is refused.
            if (Mascota.PetData.OwnerId != Session.GetHabbo().Id)
            {
                Session.SendWhisper("Esta no es tu mascota.");
                return;
            }
            Mascota.PetData.Paseo = true;
            Session.GetHabbo().GetRoomUser().Mascota = Mascota;
            HabboHotel.Roleplay.Juego.Chat(Session, "*saco de paseo a " + Mascota.PetData.Name + "*", 6);
            // PosicionCaminable gets the caller's session, and the pet is sent to the point it
            // returns.
            System.Drawing.Point Pos = Room.GetGameMap().PosicionCaminable(Session);
            Mascota.MoveTo(Pos.X, Pos.Y);
        }
    }
}
