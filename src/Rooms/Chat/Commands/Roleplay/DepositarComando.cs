/*
 * Moves in-game money from a wallet (Credits) into a bank balance (CuentaBancaria) by one of two
 * paths, chosen by where the caller stands. Within one tile of the ATM item, the caller deposits
 * their own money, up to 25,000 at a time. Anywhere else, a holder of the company-commands right
 * or a working bank employee deposits another player's money into that player's account, and the
 * other player must be in the same room. Both paths share a cooldown kept in the caller's
 * MultiplesColisiones dictionary under the key depositar, which completed paths set to 25 at the
 * end.
 */
#region

using System;
using Plus;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Core;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;

#endregion

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class DepositarComando : IChatCommand
    {
        public string PermissionRequired => "comando_banco_depositar";

        public string Parameters => "%usuario% %cantidad%";

        public string Description => "Depositar dinero en una cuenta bancaria.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // The key is seeded with 0 on first use so the indexer reads below find it; any value
            // above zero blocks the command and is shown against 25.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("depositar"))
                Session.GetRoleplay().MultiplesColisiones.Add("depositar", 0);

            if (Session.GetRoleplay().MultiplesColisiones["depositar"] > 0)
            {
                Session.SendWhisper(
                    $"Relajate! [{Session.GetRoleplay().MultiplesColisiones["depositar"]}/25]");
                return;
            }

            // DistanciaItem with a range of 1 selects the ATM form, so standing near the ATM means
            // depositing your own money; the bank-teller form runs otherwise.
            if (Session.GetRoleplay().DistanciaItem(Room, Juego.FurniCajero, 1))
            {
                if (Params.Length != 2)
                {
                    Session.SendWhisper("Uso del comando - :depositar %cantidad%");
                    return;
                }

                // Text that is not a number counts as 0, and the ATM form stops before the
                // cooldown below is set.
                int.TryParse(Params[1], out var cantidad);

                if (cantidad < 1)
                {
                    Session.SendWhisper("La cantidad no es valida.");
                    return;
                }

                if (cantidad > 25000)
                {
                    Session.SendWhisper(
                        "La cantidad maxima para depositar son $25,000 en el cajero, dirigete al banco para depositar cantidades grandes.");
                    return;
                }

                // Example: 100 in the wallet and an amount of 30 leaves 70 in the wallet and adds
                // 30 to the account, then ActualizarCreditos runs after the wallet change.
                if (Session.GetHabbo().Credits >= cantidad)
                {
                    Session.GetHabbo().Credits -= cantidad;
                    Session.GetRoleplay().CuentaBancaria += cantidad;
                    Session.GetRoleplay().ActualizarCreditos();
                    Juego.Chat(Session, $"*ingresa su tarjeta de debito en el cajero e ingresa su PIN*", 26);
                    Juego.Chat(Session,
                        $"*hace una transacción y deposita ${cantidad} en su cuenta bancaria*", 26);
                }
                else
                    Session.SendWhisper($"No tienes ${cantidad} en tu billetera.");
            }
            else
            {
                // Callers with neither the company-commands right nor any employer stop here
                // silently, before the cooldown is set.
                if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") &&
                    Session.GetRoleplay().Empresa == null)
                    return;

                // && binds tighter than ||, so this reads: company-commands right, or (bank
                // employee and currently working).
                if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") ||
                    Juego.EmpleoPermiso(Session, "banco") && Session.GetRoleplay().Trabajando)
                {
                    if (Params.Length != 3)
                    {
                        Session.SendWhisper("Uso del comando - :depositar %usuario% %cantidad%");
                        return;
                    }

                    var otrousuario = Params.Length >= 1 ? Params[1] : string.Empty;
                    int.TryParse(Params[2], out var cantidad);

                    if (string.IsNullOrEmpty(otrousuario) || cantidad < 1)
                    {
                        Session.SendWhisper("La cantidad no es valida o el usuario no fue encontrado.");
                        return;
                    }

                    var client = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(otrousuario);

                    if (client == null)
                    {
                        Session.SendWhisper("El usuario no fue encontrado.");
                        return;
                    }

                    // The target must be online and in the caller's current room; otherwise the
                    // method whispers and returns without setting the cooldown.
                    if (client.GetHabbo().CurrentRoomId !=
                        Session.GetHabbo().CurrentRoomId)
                    {
                        Session.SendWhisper("El usuario no se encuentra en la sala.");
                        return;
                    }

                    // When the target lacks the amount nothing is said, though the cooldown still
                    // applies. On success, the target gets the new wallet balance in a
                    // CreditBalanceComposer packet and the caller earns 5 achievement points.
                    if (client.GetHabbo().Credits >= cantidad)
                    {
                        client.GetRoleplay().CuentaBancaria += cantidad;
                        client.GetHabbo().Credits -= cantidad;
                        client.SendPacket(new CreditBalanceComposer(client.GetHabbo().Credits));
                        Session.GetHabbo().GetStats().AchievementPoints += 5;
                        Juego.Chat(Session,
                            $"*Deposito ${cantidad} en la cuenta bancaria de {client.GetHabbo().Username}*", 26);
                    }
                }
            }

            // Reached after a deposit, after a short wallet, or when the caller has an employer
            // but is not a working bank employee; early returns for bad input skip it.
            Session.GetRoleplay().MultiplesColisiones["depositar"] = 25;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
