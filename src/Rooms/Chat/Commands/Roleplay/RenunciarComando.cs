/*
 * Removes the caller's employer and shift count, ends any running shift and announces the
 * resignation in chat. GuardarEstadoEmpleo is then called after the fields are cleared. A 60-step
 * cooldown under renunciar is set whether or not the caller had a job.
 */
#region

using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;

#endregion

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class RenunciarComando : IChatCommand
    {
        public string PermissionRequired => "comando_trabajo_renunciar";

        public string Parameters => "";

        public string Description => "Renunciar al empleo.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("renunciar"))
                Session.GetRoleplay().MultiplesColisiones.Add("renunciar", 0);

            if (Session.GetRoleplay().MultiplesColisiones["renunciar"] > 0)
            {
                Session.SendWhisper(
                    $"Relajate! [{Session.GetRoleplay().MultiplesColisiones["renunciar"]}/60]");
                return;
            }

            if (Session.GetRoleplay().Empresa != null)
            {
                if (Session.GetRoleplay().Trabajando)
                {
                    Session.GetRoleplay().Trabajando = false;
                    Session.GetRoleplay().TrabajoTiempo = 0;
                }

                // The announcement must come before Empresa is cleared, because it reads the
                // position name from it.
                Juego.Chat(Session,
                    $"*renuncio a su empleo de {Session.GetRoleplay().Empresa.PuestoNombre}*", 3);
                Session.GetRoleplay().Turnos = 0;
                Session.GetRoleplay().Empresa = null;
                // Called only after Turnos and Empresa are cleared, so it sees the jobless state.
                Session.GetRoleplay().GuardarEstadoEmpleo();
            }
            else Session.SendWhisper("No tienes empleo.");

            Session.GetRoleplay().MultiplesColisiones["renunciar"] = 60;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
