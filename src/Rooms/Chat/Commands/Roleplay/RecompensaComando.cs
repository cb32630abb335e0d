/*
 * Lets a player put a credit bounty of at least 500 on another online player. Execute gates on
 * TransferirDinero (its failure message asks for 3 days) and PoderCombatir, parses the target and
 * amount, and refuses targets that already carry a bounty. It then deducts the amount from the
 * caller and whispers the news to the target and to players in rooms. The target's
 * PremioRecompensa and Recompensa flag are set last.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using System;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class RecompensaComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_general_recompensa"; }
        }

        public string Parameters
        {
            get { return "%usuario% %cantidad%"; }
        }

        public string Description
        {
            get { return "Ofrecer recompensa por un usuario."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetRoleplay().TransferirDinero())
            {
                Session.SendWhisper("Debes tener al menos 3 días para poder usar este comando.", 1);
                return;
            }

            // A false PoderCombatir ends the command with no message from this code.
            if (!Session.GetRoleplay().PoderCombatir())
                return;

            if (Params.Length != 3)
            {
                Session.SendWhisper("Uso del comando - :recompensa %usuario% %cantidad%", 1);
                return;
            }

            // The target name is lowercased before the lookup.
            string Usuario = Params.Length >= 1 ? Params[1].ToLower() : "";
            int Cantidad = 0;

            if (Params.Length >= 1)
            {
                // A non-numeric amount returns silently; 499 is refused with a message, while 500
                // is accepted.
                if (Int32.TryParse(Params[2], out Cantidad))
                {
                    if (Cantidad < 500)
                    {
                        Session.SendWhisper("La recompensa debe ser minimo de $500.", 1);
                        return;
                    }
                }
                else
                    return;
            }

            GameClient For = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Usuario);
            if (For == null)
            {
                Session.SendWhisper("No se encontro el usuario");
                return;
            }
            // Only one bounty per target: a second offer is refused and the existing prize is
            // shown, with nothing added to it.
            if (For.GetRoleplay().Recompensa)
            {
                Session.SendWhisper($"{For.GetHabbo().Username} ya tiene una recompensa de (${For.GetRoleplay().PremioRecompensa})");
                return;
            }

            // Not enough credits ends the command with no message and nothing charged.
            if (Session.GetHabbo().Credits < Cantidad)
            {
                return;
            }

            // The amount leaves the caller's credits here, before any message is sent.
            Session.GetHabbo().Credits = Session.GetHabbo().Credits - Cantidad;
            Session.GetRoleplay().ActualizarCreditos();
            HabboHotel.Roleplay.Juego.Chat(Session, $"*Agrego una recompensa por {For.GetHabbo().Username} de ${Cantidad}*", 26);
            For.SendWhisper("[RECOMPENSAS] Estan ofreciendo una recompensa por ti.", 1);

            // Every connected client in a room, except the target and users asleep, is told about
            // the bounty.
            foreach (GameClient Client in PlusEnvironment.GetGame().GetClientManager().GetClients)
            {
                // The caller passes this filter too, so they also receive the list message.
                if (Client == null || Client.GetHabbo() == null || Client.GetRoleplay() == null || Client == For || Client.GetHabbo().GetRoomUser() == null || Client.GetHabbo().GetRoomUser().IsAsleep)
                    continue;

                Client.SendWhisper($"[RECOMPENSAS]: {For.GetHabbo().Username} fue agregado a la lista de recompensas por ${Cantidad}.", 1);
            }

            // PremioRecompensa is the value shown to later callers in the refusal message above.
            For.GetRoleplay().PremioRecompensa = Cantidad;
            For.GetRoleplay().Recompensa = true;
        }
    }
}
