/*
 * Recalls a pet that AtacarComando set attacking: it moves the pet to a walkable tile near the
 * caller and clears Atacando and Objetivo. Arguments are ignored, and the command refuses when no
 * pet is attached or the pet is not attacking.
 */
using System.Drawing;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class DejarAtacarComando : IChatCommand
    {
        public string PermissionRequired => "comando_mascotas_dejar_atacar";

        public string Parameters => "";

        public string Description => "Dejar de atacar un usuario.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Session.GetHabbo().GetRoomUser().Mascota == null)
            {
                Session.SendWhisper("No tienes una mascota paseando.", 1);
            }
            else if (!Session.GetHabbo().GetRoomUser().Mascota.PetData.Atacando)
            {
                Session.SendWhisper("No tienes una mascota atacando.", 1);
            }
            else
            {
                Juego.Chat(Session, "*le ordeno a " + Session.GetHabbo().GetRoomUser().Mascota.PetData.Name + " que vuelva con el*", 3);
                // The position is derived from the caller's own location, so the pet walks back
                // toward its owner.
                Point Posicion = Room.GetGameMap().PosicionCaminable(Session);
                Session.GetHabbo().GetRoomUser().Mascota.MoveTo(Posicion.X, Posicion.Y);
                Session.GetHabbo().GetRoomUser().Mascota.PetData.Atacando = false;
                Session.GetHabbo().GetRoomUser().Mascota.PetData.Objetivo = null;
            }
        }
    }
}
