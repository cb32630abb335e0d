/*
 * Police backup request. It checks that the caller has the company-command right or is an on-duty
 * police employee, and enforces a per-user cooldown kept under the "policia_apoyo" key. It then
 * announces the request in room chat and on the police radio, giving the room name and id.
 */
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class ApoyoComando : IChatCommand
    {
        public string PermissionRequired => "comando_policia_apoyo";
        public string Parameters => "";
        public string Description => "Solicitar apoyo.";
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Callers without the "comandos_empresas" right need a company, police permission and
            // on-duty status; each failed check returns silently.
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null) { return; }
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && (!HabboHotel.Roleplay.Juego.EmpleoPermiso(Session, "policia") || !Session.GetRoleplay().Trabajando)) { return; }
            // The key is created at 0 on first use, so the indexer below never throws for a new
            // user.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("policia_apoyo"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("policia_apoyo", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["policia_apoyo"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["policia_apoyo"] + "/10]");
                return;
            }
            HabboHotel.Roleplay.Juego.Chat(Session, "*solicito apoyo policial*", 37);
            PlusEnvironment.GetGame().GetClientManager().RadioPolicia(Session, false, "Solicito apoyo en " + Session.GetHabbo().CurrentRoom.Name + "(" + Session.GetHabbo().CurrentRoomId + ")");
            // Setting 10 and raising CheckingMultiCooldown starts the cooldown; while it is above
            // 0 the whisper shows the remaining count out of 10.
            Session.GetRoleplay().MultiplesColisiones["policia_apoyo"] = 10;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
