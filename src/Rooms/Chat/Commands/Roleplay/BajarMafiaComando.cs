/*
 * Demotes a member of the caller's mafia to rank 1, which the messages call the lowest rank.
 * Checks run in a fixed order: per-command cooldown, membership, founder status, argument
 * presence, target online, same mafia, and rank not already 1. Only a full success saves the new
 * state, whispers to both players and starts a 15-unit cooldown, so failed attempts never lock the
 * command.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class BajarMafiaComando : IChatCommand
    {
        public string PermissionRequired => "comando_mafia_bajar";

        public string Parameters => "%usuario%";

        public string Description => "Bajar usuario de una mafia.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Cooldowns live in the shared MultiplesColisiones dictionary under a per-command key,
            // and the entry is created at 0 on first use so the indexer below always finds it.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("bajar_mafia"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("bajar_mafia", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["bajar_mafia"] > 0)
            {
                // The whisper shows the remaining counter against 15, the value it is set to on
                // success.
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["bajar_mafia"] + "/15]", 1);
                return;
            }
            if (Session.GetRoleplay().MiMafia == null)
            {
                Session.SendWhisper("No perteneces a ninguna mafia.", 1);
                return;
            }
            // Only the mafia's founder, matched by Habbo id, may demote.
            if (Session.GetRoleplay().MiMafia.Fundador != Session.GetHabbo().Id)
            {
                Session.SendWhisper("No puedes bajar a usuarios de la mafia.", 1);
                return;
            }
            if (Params.Length == 1)
            {
                Session.SendWhisper("Error en la sintaxis del comando - :bajarmafia %usuario%.", 1);
                return;
            }
            string Usuario = Params.Length >= 1 ? Params[1] : "";
            if (string.IsNullOrEmpty(Usuario))
            {
                Session.SendWhisper("No pse encontro el usuario.", 1);
                return;
            }
            // The target may be online in any room; no room match is required.
            GameClient Target = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Usuario);
            if (Target == null)
            {
                Session.SendWhisper("No se encontro el usuario.", 1);
                return;
            }
            // Membership is compared by mafia Id, not by object identity.
            if (Target.GetRoleplay().MiMafia == null || Target.GetRoleplay().MiMafia.Id != Session.GetRoleplay().MiMafia.Id)
            {
                Session.SendWhisper("No puedes bajar a este usuario.", 1);
                return;
            }
            if (Target.GetRoleplay().MafiaPuesto == 1)
            {
                Session.SendWhisper("Este usuario ya tiene el puesto mas bajo.", 1);
                return;
                
            }
            Target.GetRoleplay().MafiaPuesto = 1;
            // The target's mafia object gets Puesto written too, in addition to the player's own
            // rank, before GuardarEstadoMafia saves the state.
            Target.GetRoleplay().MiMafia.Puesto = 1;
            Target.GetRoleplay().GuardarEstadoMafia();
            Session.SendWhisper("Bajaste a " + Target.GetHabbo().Username + " en la mafia.", 1);
            Target.SendWhisper("Fuiste bajado en la mafia.", 0);
            Session.GetRoleplay().MultiplesColisiones["bajar_mafia"] = 15;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
