using System.Drawing;
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Rooms
{
    public partial class Gamemap
    {
        /// <summary>
        /// Una casilla libre junto al jugador, primero la de enfrente; la del propio jugador si
        /// todas las de alrededor están ocupadas.
        /// </summary>
        public Point PosicionCaminable(GameClient Usuario)
        {
            RoomUser Jugador = Usuario.GetHabbo().GetRoomUser();
            Point Enfrente = Jugador.SquareInFront;
            if (ValidTile(Enfrente.X, Enfrente.Y) && !SquareHasUsers(Enfrente.X, Enfrente.Y))
            {
                return Enfrente;
            }
            for (int X = Jugador.X - 1; X <= Jugador.X + 1; X++)
            {
                for (int Y = Jugador.Y - 1; Y <= Jugador.Y + 1; Y++)
                {
                    if (ValidTile(X, Y) && !SquareHasUsers(X, Y))
                    {
                        return new Point(X, Y);
                    }
                }
            }
            return Jugador.Coordinate;
        }
    }
}
