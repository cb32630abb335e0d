/*
 * Formats a movement event as "actor,target,action", moving the action to the end: ("A", "hit",
 * "B") gives "A,B,hit".
 */
using Plus.Core;
using Plus.HabboHotel.GameClients;

using Plus.Database.Interfaces;


using Plus.Sockets.Entradas;

namespace Plus.Sockets.Eventos
{
    public class Movimientos
    {
        public static string MandarMovimiento(string UsuarioA, string Accion, string UsuarioB)
        {
            string uA = UsuarioA;
            string a = Accion;
            string uB = UsuarioB;

            string HablarString = uA + "," + uB + "," + a;
            return HablarString;
            
        }
    }
}
