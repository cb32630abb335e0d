/*
 * Ties a worker's session to a target player by setting paired flags and ids on both roleplay
 * states: the caller's AnclajeTrabajo and AncladoUsuarioId, and the target's AnclajeUsuario and
 * AncladoTrabajadorId. Nothing else happens here; whatever reads those fields acts on the link.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms.Chat.Commands;
using Plus.HabboHotel.Rooms;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class AnclajeComandos : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_policia_llevar"; }
        }

        public string Parameters
        {
            get { return "%usuario%"; }
        }

        public string Description
        {
            get { return "Llevar usuario."; }
        }
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // The command stops only when both conditions hold, so a caller with the
            // comandos_empresas right, or with any Empresa set, continues. This return sends no
            // whisper.
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null) return;

            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :anclar %usuario%", 1);
                return;
            }

            string Nombre = Params.Length >= 1 ? Params[1] : "";

            if (string.IsNullOrEmpty(Nombre))
            {
                Session.SendWhisper("No se encontro el usuario.", 1);
                return;
            }

            GameClient Target = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Nombre);

            if (Target == null)
            {
                Session.SendWhisper("No se encontro el usuario.", 1);
                return;
            }

            // No room, distance or self check is made, so a caller can link to any player found
            // online by name, themselves included.
            Session.GetRoleplay().AnclajeTrabajo = true;
            Target.GetRoleplay().AnclajeUsuario = true;
            Target.GetRoleplay().AncladoTrabajadorId = Session.GetHabbo().Id;
            Session.GetRoleplay().AncladoUsuarioId = Target.GetHabbo().Id;
        }
    }
}
