using Plus.HabboHotel.Roleplay.Mascotas;

namespace Plus.HabboHotel.Rooms.AI
{
    /// <summary>
    /// La parte de rol de la mascota en sala: mientras ataca (:atacar), cada dos segundos va por
    /// su objetivo y le muerde si lo alcanza.
    /// </summary>
    public partial class PetBot
    {
        private int Turnos;

        partial void OnTurn()
        {
            if (GetRoomUser() != null && GetRoomUser().PetData.Atacando && ++Turnos % 4 == 0)
            {
                Mascotas.AtacarObjetivo(GetRoomUser(), GetRoom());
            }
        }
    }
}
