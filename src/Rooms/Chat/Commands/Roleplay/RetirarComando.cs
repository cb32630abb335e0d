/*
 * Moves bank money into credits by one of two paths, chosen by whether the caller is within
 * distance 1 of the cash machine item Juego.FurniCajero. At the machine, callers take from their
 * own CuentaBancaria, between 1 and 25000 per use. Away from it, a holder of comandos_empresas or
 * an on-shift employee with the "banco" job permission can withdraw any positive amount from
 * another player in the same room. A cooldown of 25 under "retirar" starts at the end, unless a
 * check returned early.
 */
using Plus.Communication.Packets.Outgoing;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.Communication.Packets.Outgoing.Rooms.Avatar;
using Plus.Database.Interfaces;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Rooms.AI;
using Plus.HabboHotel.Roleplay;
using System;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class RetirarComando : IChatCommand
    {
        public string PermissionRequired => "comando_banco_retirar";

        public string Parameters => "%usuario% %cantidad%";

        public string Description => "Retirar dinero de una cuenta bancaria.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("retirar"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("retirar", 0);
            }

            // The whisper shows the remaining counter out of 25.
            if (Session.GetRoleplay().MultiplesColisiones["retirar"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["retirar"] + "/25]");
                return;
            }

            // Near the machine the command takes only an amount; away from it, it takes a user
            // name and an amount.
            if (Session.GetRoleplay().DistanciaItem(Room, Juego.FurniCajero, 1))
            {
                if (Params.Length != 2)
                {
                    Session.SendWhisper("Uso del comando - :retirar %cantidad%");
                    return;
                }

                // Text that is not a number, or is outside the int range, counts as 0.
                int.TryParse(Params[1], out int Cantidad);

                if (Cantidad < 1)
                {
                    Session.SendWhisper("La cantidad no es valida.");
                    return;
                }

                if (Cantidad > 25000)
                {
                    Session.SendWhisper("La cantidad maxima para retirar son $25,000 en el cajero, dirigete al banco para retirar cantidades grandes.");
                    return;
                }

                // An exact balance is enough: with 500 in the account, 500 passes and 501 is
                // refused.
                if (Session.GetRoleplay().CuentaBancaria < Cantidad)
                {
                    Session.SendWhisper("No tienes $" + Cantidad + " en tu cuenta bancaria.");
                }
                else
                {
                    // Both balances change before ActualizarCreditos is called.
                    Session.GetHabbo().Credits += Cantidad;
                    Session.GetRoleplay().CuentaBancaria -= Cantidad;

                    Session.GetRoleplay().ActualizarCreditos();

                    Juego.Chat(Session, "*ingresa su tarjeta de debito en el cajero e ingresa su PIN*", 26);
                    Juego.Chat(Session, "*hace una transacción y retira $" + Cantidad + " en su cuenta bancaria*", 26);
                }
            }
            else
            {
                // Away from the machine, callers with neither the right nor a company are dropped
                // silently, and the cooldown is not started.
                if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null) return;

                // Employees qualify only while Trabajando; otherwise control falls through to the
                // cooldown with no message.
                if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || (Juego.EmpleoPermiso(Session, "banco") && Session.GetRoleplay().Trabajando))
                {
                    if (Params.Length != 3)
                    {
                        Session.SendWhisper("Uso del comando - :retirar %usuario% %cantidad%");
                        return;
                    }

                    // Params.Length is already known to be 3, so this conditional fallback never
                    // applies.
                    string Usuario = Params.Length >= 1 ? Params[1] : string.Empty;
                    int.TryParse(Params[2], out int Cantidad);

                    if (string.IsNullOrEmpty(Usuario) || Cantidad < 1)
                    {
                        Session.SendWhisper("La cantidad no es valida o el usuario no fue encontrado.");
                        return;
                    }

                    GameClient Client = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Usuario);

                    if (Client == null)
                    {
                        Session.SendWhisper("El usuario no fue encontrado.");
                        return;
                    }

                    if (Client.GetHabbo().CurrentRoomId != Session.GetHabbo().CurrentRoomId)
                    {
                        Session.SendWhisper("El usuario no se encuentra en la sala.");
                        return;
                    }

                    // The withdrawal happens only when the target's balance covers it; otherwise
                    // nothing is said, and the cooldown still starts.
                    if (!(Client.GetRoleplay().CuentaBancaria < Cantidad))
                    {
                        Client.GetRoleplay().CuentaBancaria -= Cantidad;
                        Client.GetHabbo().Credits += Cantidad;

                        // This path sends the target a CreditBalanceComposer directly with the new
                        // total.
                        Client.SendPacket(new CreditBalanceComposer(Client.GetHabbo().Credits));
                        Juego.Chat(Session, "*retiro $" + Cantidad + " de la cuenta bancaria de " + Client.GetHabbo().Username + "*", 6);

                        // The operator gains 5 achievement points per successful withdrawal.
                        Session.GetHabbo().GetStats().AchievementPoints += 5;
                    }
                }
            }

            Session.GetRoleplay().MultiplesColisiones["retirar"] = 25;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
