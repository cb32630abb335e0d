/*
 * Removes the caller from their mafia: membership and rank are reset, the state is saved and the
 * mafia-kill statistic is zeroed. Any member may leave. The 15-unit cooldown under "salir_mafia"
 * starts only after a successful exit.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;
using static Plus.HabboHotel.Roleplay.Rol;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class SalirMafiaComando : IChatCommand
    {
        public string PermissionRequired => "comando_mafia_salir";

        public string Parameters => "";

        public string Description => "Salir de la mafia actual.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("salir_mafia"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("salir_mafia", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["salir_mafia"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["salir_mafia"] + "/15]", 1);
                return;
            }
            if (Session.GetRoleplay().MiMafia == null)
            {
                Session.SendWhisper("No perteneces a ninguna mafia.",1);
                return;
            }
            // Both fields are reset before GuardarEstadoMafia, so that call saves no mafia and
            // rank 0.
            Session.GetRoleplay().MiMafia = null;
            Session.GetRoleplay().MafiaPuesto = 0;
            Session.GetRoleplay().GuardarEstadoMafia();
            // The AsesinatosMafia statistic is set outright to 0 on leaving.
            Session.GetRoleplay().PonerEstadistica(TipoEstadistica.AsesinatosMafia,0);
            Session.SendWhisper("Salites de la mafia.", 1);
            Session.GetRoleplay().MultiplesColisiones["salir_mafia"] = 15;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
