/*
 * Lets a mafia's founder remove another member. The target's mafia and position are cleared, their
 * state is passed to GuardarEstadoMafia, and their AsesinatosMafia statistic is reset to 0. The
 * caller's cooldown of 15 is checked before anything else and is set only when an expulsion
 * succeeds.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms.Chat.Commands;
using Plus.HabboHotel.Rooms;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class ExpulsarMafiaComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_mafia_expulsar"; }
        }

        public string Parameters
        {
            get { return "%usuario%"; }
        }

        public string Description
        {
            get { return "Expulsar usuario de una mafia."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("expulsar_mafia"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("expulsar_mafia", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["expulsar_mafia"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["expulsar_mafia"] + "/15]", 1);
                return;
            }

            if (Session.GetRoleplay().MiMafia == null)
            {
                Session.SendWhisper("No perteneces a ninguna mafia.", 1);
                return;
            }

            // Only the founder may expel; a member holding any other position is refused.
            if (Session.GetRoleplay().MiMafia.Fundador != Session.GetHabbo().Id)
            {
                Session.SendWhisper("No puedes expulsar a usuarios de la mafia.", 1);
                return;
            }

            // A length of 1 means no name was given; any words after the name are ignored.
            if (Params.Length == 1)
            {
                Session.SendWhisper("Error en la sintaxis del comando - :expulsarmafia %usuario%.", 1);
                return;
            }

            string Nombre = Params.Length >= 1 ? Params[1] : "";

            if (string.IsNullOrEmpty(Nombre))
            {
                Session.SendWhisper("No pse encontro el usuario.", 1);
                return;
            }
            GameClient Target = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Nombre);

            if (Target == null)
            {
                Session.SendWhisper("No se encontro el usuario.", 1);
                return;
            }
            // There are three refusal cases: the target has no mafia, the target is their own
            // mafia's founder, or the target belongs to a different mafia than the caller. Since
            // the caller is the founder, this also stops them from expelling themselves.
            if (Target.GetRoleplay().MiMafia == null || Target.GetRoleplay().MiMafia.Fundador == Target.GetHabbo().Id || Target.GetRoleplay().MiMafia.Id != Session.GetRoleplay().MiMafia.Id)
            {
                Session.SendWhisper("No puedes expulsar a este usuario.", 1);
                return;
            }

            // Both fields are cleared before GuardarEstadoMafia, so that call sees the member with
            // no mafia and position 0.
            Target.GetRoleplay().MiMafia = null;
            Target.GetRoleplay().MafiaPuesto = 0;
            Target.GetRoleplay().GuardarEstadoMafia();
            Target.GetRoleplay().PonerEstadistica(HabboHotel.Roleplay.Rol.TipoEstadistica.AsesinatosMafia, 0);
            Session.SendWhisper("Expulsaste a " + Target.GetHabbo().Username + " de la mafia.", 1);

            Session.GetRoleplay().MultiplesColisiones["expulsar_mafia"] = 15;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
