/*
 * A police chat command that frees an arrested player. Staff with the comandos_empresas right may
 * always use it. Other callers need a company, police permission through Juego.EmpleoPermiso, and
 * an active shift. A per-caller cooldown kept in MultiplesColisiones under "policia_liberar"
 * blocks reuse while its value is above 0. A successful release sets that value to 10 and raises
 * CheckingMultiCooldown.
 */
using Plus.HabboHotel.GameClients;
using Plus.Utilities;
using static Plus.HabboHotel.Roleplay.Rol;
using Plus.Database.Interfaces;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class LiberarComando : IChatCommand
    {
        public string PermissionRequired
        { get { return "comando_policia_liberar"; } }

        public string Parameters
        { get { return "%usuario%"; } }

        public string Description
        { get { return "Liberar usuario."; } }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // A caller with neither the staff right nor any company is turned away silently,
            // before any permission check that reads the company.
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null)
                return;

            // && binds tighter than ||, so this reads: staff, or (police permission and
            // Trabajando). A non-staff caller who is off duty gets no message.
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || Juego.EmpleoPermiso(Session, "policia") && Session.GetRoleplay().Trabajando)
            {
                if (Params.Length != 2)
                {
                    Session.SendWhisper("Uso del comando - :liberar %usuario%", 1);
                    return;
                }

                // The key is created at 0 on first use so the indexer read below cannot throw
                // KeyNotFoundException.
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("policia_liberar"))
                {
                    Session.GetRoleplay().MultiplesColisiones.Add("policia_liberar", 0);
                }

                if (Session.GetRoleplay().MultiplesColisiones["policia_liberar"] > 0)
                {
                    // The remaining value is shown against 10, the amount a successful release
                    // sets.
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["policia_liberar"] + "/10]", 1);
                    return;
                }

                string Username = (Params.Length >= 1) ? Params[1] : "";

                if (string.IsNullOrEmpty(Username))
                {
                    Session.SendWhisper("No se encontro el usuario.", 1);
                    return;
                }

                GameClient TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Username);

                if (TargetClient == null)
                {
                    Session.SendWhisper("No se encontro el usuario.", 1);
                    return;
                }

                // Staff may target themselves; other callers may not.
                if (TargetClient.GetHabbo() == Session.GetHabbo() && !Session.GetHabbo().GetPermissions().HasRight("comandos_empresas"))
                {
                    Session.SendWhisper("No puedes liberarte a ti mismo.", 1);
                    return;
                }

                // Only a plain arrest can be lifted: being in a riot (Motin) or escaped (Fugado)
                // blocks the release, even while Arrestado is true.
                if (TargetClient.GetRoleplay().Arrestado && !TargetClient.GetRoleplay().Motin && !TargetClient.GetRoleplay().Fugado)
                {
                    TargetClient.GetRoleplay().Arrestado = false;
                    // ArrestadoDurante is zeroed together with the flag, so no arrest time is left
                    // over.
                    TargetClient.GetRoleplay().ArrestadoDurante = 0;

                    Juego.Chat(Session, "*libero a " + TargetClient.GetHabbo().Username + " de la prisión*", 37);
                    PlusEnvironment.GetGame().GetClientManager().RadioPolicia(Session, false, "Libere a " + TargetClient.GetHabbo().Username);
                    // The cooldown starts only after a successful release; a failed attempt can be
                    // retried at once.
                    Session.GetRoleplay().MultiplesColisiones["policia_liberar"] = 10;
                    Session.GetRoleplay().CheckingMultiCooldown = true;
                }
                else
                    Session.SendWhisper(TargetClient.GetHabbo().Username + " no esta arrestado, se encuentra fugado o en un motin.", 1);
            }
        }
    }
}
