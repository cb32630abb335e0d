/*
 * Ends the caller's work shift by clearing Trabajando and resetting TrabajoTiempo, guarded by a
 * 15-step cooldown stored under parar_trabajo in MultiplesColisiones.
 */
#region

using Plus.HabboHotel.GameClients;

#endregion

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class PararTrabajoComando : IChatCommand
    {
        public string PermissionRequired => "comando_trabajo_parar";

        public string Parameters => "";

        public string Description => "Dejar de trabajar.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Seeding the key with 0 lets the check below read it without a missing-key error.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("parar_trabajo"))
                Session.GetRoleplay().MultiplesColisiones.Add("parar_trabajo", 0);

            if (Session.GetRoleplay().MultiplesColisiones["parar_trabajo"] > 0)
            {
                Session.SendWhisper(
                    $"Relajate! [{Session.GetRoleplay().MultiplesColisiones["parar_trabajo"]}/15]", 0);
                return;
            }

            // The cooldown applies only when a shift is actually stopped; callers who are not
            // working get a whisper and can retry at once.
            if (!Session.GetRoleplay().Trabajando)
            {
                Session.SendWhisper("No estas trabajando.");
                return;
            }

            Session.GetRoleplay().Trabajando = false;
            Session.GetRoleplay().TrabajoTiempo = 0;

            Session.GetRoleplay().MultiplesColisiones["parar_trabajo"] = 15;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
