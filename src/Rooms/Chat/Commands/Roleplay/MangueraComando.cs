/*
 * Lets a firefighter on shift get down from the fire truck and prepare the hose. Without the
 * comandos_empresas right, the caller needs an Empresa, the "bomberos" job permission and to be
 * working. Everyone then needs CamionBomberos set and Manguera not yet set. The command sets
 * Manguera, starts a "manguera" timer of 1000 through AdmTiempos and grants 10 experience and 5
 * achievement points.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Users;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class MangueraComando : IChatCommand
    {
        public string PermissionRequired => "comando_bomberos_manguera";
        public string Parameters => "";
        public string Description => "Usar manguera.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Players lacking the right are refused silently at each of these checks, with no
            // whisper.
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas"))
            {
                if (Session.GetRoleplay().Empresa == null)
                {
                    return;
                }
            }
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas"))
            {
                if (!Juego.EmpleoPermiso(Session, "bomberos"))
                {
                    return;
                }
                if (!Session.GetRoleplay().Trabajando)
                {
                    return;
                }
            }

            if (!Session.GetRoleplay().CamionBomberos)
            {
                Session.SendWhisper("Necesitas estar en una ambulancia para trasladar a alguien.", 0);
                return;
            }
            // Returning here while Manguera is true keeps the experience and points from being
            // granted again until Manguera is cleared.
            if (Session.GetRoleplay().Manguera)
            {
                return;
            }
            Session.GetRoleplay().Manguera = true;
            Juego.Chat(Session, "*baja del camion y prepara la manguera*", 3);
            Session.GetRoleplay().AdmTiempos.CrearTiempo("manguera", 1000);

            NivelesRol.darExperiencia(Session, 10);
            
            Session.GetHabbo().GetStats().AchievementPoints += 5;
        }
    }
}
