/*
 * Shows the caller's bank balance as two emote lines when they stand within distance 1 of the cash
 * machine item. The cooldown of 15 under "saldo" is set on every run that gets past the cooldown
 * check. That includes runs where the caller is away from the machine and nothing is shown.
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

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class SaldoComando : IChatCommand
    {
        public string PermissionRequired => "comando_banco_saldo";

        public string Parameters => "";

        public string Description => "Ver saldo en cuenta bancaria.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("saldo"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("saldo", 0);
            }

            if (Session.GetRoleplay().MultiplesColisiones["saldo"] > 0)
            {
                // Any positive counter blocks the command; the whisper shows it out of 15.
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["saldo"] + "/15]");
                return;
            }

            if (Session.GetRoleplay().DistanciaItem(Room, Juego.FurniCajero, 1))
            {
                Juego.Chat(Session, "*ingresa su tarjeta de debito en el cajero e ingresa su PIN*", 26);
                Juego.Chat(Session, "*$" + Session.GetRoleplay().CuentaBancaria + " en su cuenta bancaria*", 26);
            }

            Session.GetRoleplay().MultiplesColisiones["saldo"] = 15;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
