/*
 * Handles an ATM deposit or withdrawal sent as the comma-separated text "action,amount", for
 * example "1,500" to deposit 500 or "2,500" to withdraw 500. Movimientos first checks that the
 * client, its Habbo and its roleplay data exist and that the roleplay SocketsCuadros flag is set.
 * It then runs a chain of checks, each of which whispers a reason and stops. Only when every check
 * passes does it move the amount between Habbo Credits and roleplay CuentaBancaria, call
 * ActualizarCreditos and announce the transaction through Juego.Chat. After a successful
 * transaction, the "cajero_colision" entry in MultiplesColisiones is set to 3, and later requests
 * are refused while that entry is above zero.
 */
using System;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.Core;
using Plus.Database.Interfaces;
using Plus.HabboHotel.Achievements;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Users;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Roleplay;
using Plus.Core.Settings;

namespace Plus.Sockets.Entradas
{
    public class Cajero
    {

        internal static void Movimientos(GameClient Usuario, string Datos)
        {
            if (Usuario == null)
                return;
            if (Usuario.GetHabbo() == null || Usuario.GetRoleplay() == null)
                return;
            if (!Usuario.GetRoleplay().SocketsCuadros)
            {
                Usuario.SendWhisper("No puedes hacer esto, dirigete al banco.", 1);
                return;
            }

            // Datos must hold at least two comma-separated integers. With fewer parts the indexing
            // throws, and non-numeric text makes Convert.ToInt32 throw, both before any check has
            // run.
            string[] the_split = Datos.Split(',');
            int accion = Convert.ToInt32(the_split[0]);
            int cantidad = Convert.ToInt32(the_split[1]);

            // The room is loaded from the user's current room id only so that DistanciaItem can
            // test how close the user stands to the required item.
            Room room = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(Usuario.GetHabbo().CurrentRoomId);

            if (int.MaxValue < cantidad)
                return;
            // Only 1 (deposit) and 2 (withdraw) get past this branch; 0, negative values and
            // anything from 3 upward are rejected here.
            if (accion <= 0 || !(accion < 3))
            {
                Usuario.SendWhisper("La acción NO ha sido encontrada! Lo notificaremos a nuestros Staff's.", 1);
            }
            else if (cantidad <= 0)
            {
                if (accion == 1)
                    Usuario.SendWhisper("No ha añadido una cantidad válida para depositar.", 1);
                else
                    Usuario.SendWhisper("No ha añadido una cantidad válida para retirar.", 1);
            }
            else if (!Usuario.GetRoleplay().DistanciaItem(room, 1000001, 1))
            {
                Usuario.SendWhisper("Debes estar cerca de un cajero automático para realizar la transacción.", 1);
            }
            else if (cantidad > Usuario.GetHabbo().Credits && accion == 1)
            {
                Usuario.SendWhisper("Usted NO cuenta con suficiente balance en mano para relizar esta transacción.", 1);
            }
            else if (cantidad > Usuario.GetRoleplay().CuentaBancaria && accion == 2)
            {
                Usuario.SendWhisper("Usted NO cuenta con suficiente balance en el banco para relizar esta transacción.", 1);
            }
            else if (cantidad > 25000)
            {
                if (accion == 1)
                    Usuario.SendWhisper("La cantidad maxima para depositar son $25,000 en el cajero, dirigete al banco para depositar cantidades grandes.", 1);
                else
                    Usuario.SendWhisper("La cantidad maxima para retirar son $25,000 en el cajero, dirigete al banco para retirar cantidades grandes.", 1);
            }
            else
            {
                // The cooldown key is created lazily with 0, so the first transaction is never
                // blocked.
                if (!Usuario.GetRoleplay().MultiplesColisiones.ContainsKey("cajero_colision"))
                {
                    Usuario.GetRoleplay().MultiplesColisiones.Add("cajero_colision", 0);
                }
                if (Usuario.GetRoleplay().MultiplesColisiones["cajero_colision"] > 0)
                {
                    // The whisper shows the current counter against its starting value of 3.
                    Usuario.SendWhisper("Relajate! [" + Usuario.GetRoleplay().MultiplesColisiones["cajero_colision"] + "/3]", 1);
                    return;
                }

                if (accion == 1)
                {
                    // Both balances change only in memory; ActualizarCreditos runs after both have
                    // changed, so it sees the final values.
                    Usuario.GetHabbo().Credits -= cantidad;
                    Usuario.GetRoleplay().CuentaBancaria = Usuario.GetRoleplay().CuentaBancaria + cantidad;
                    Usuario.GetRoleplay().ActualizarCreditos();
                    Juego.Chat(Usuario, "*hace una transacción y deposita $" + cantidad + " en su cuenta bancaria*", 26);
                }
                else if (accion == 2)
                {
                    Usuario.GetHabbo().Credits += cantidad;
                    Usuario.GetRoleplay().CuentaBancaria = Usuario.GetRoleplay().CuentaBancaria - cantidad;
                    Usuario.GetRoleplay().ActualizarCreditos();
                    Juego.Chat(Usuario, "*hace una transacción y retira $" + cantidad + " en su cuenta bancaria*", 26);
                }
                // The cooldown is set only on this success path; requests rejected by the earlier
                // branches do not start it.
                Usuario.GetRoleplay().MultiplesColisiones["cajero_colision"] = 3;
                Usuario.GetRoleplay().CheckingMultiCooldown = true;
            }
        }
    }
}
