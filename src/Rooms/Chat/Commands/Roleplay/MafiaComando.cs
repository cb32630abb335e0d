/*
 * Whispers the caller's mafia statistics: deaths, kills, points and level, all read from the
 * MiMafia object. A 10-unit cooldown under the "mafia" key blocks repeats. That cooldown is set
 * only after the stats are shown, so a non-member can retry at once.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class MafiaComando : IChatCommand
    {
        public string PermissionRequired => "comando_mafia";

        public string Parameters => "";

        public string Description => "Ver mi mafia.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("mafia"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("mafia", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["mafia"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["mafia"] + "/10]", 1);
                return;
            }
            if (Session.GetRoleplay().MiMafia == null)
            {
                Session.SendWhisper("No eres miembro de ninguna mafia.", 1);
                return;
            }
            Session.SendWhisper("Tu mafia tiene " + Session.GetRoleplay().MiMafia.Muertes + " muertes, " + Session.GetRoleplay().MiMafia.Asesinatos + " asesinatos, " + Session.GetRoleplay().MiMafia.Puntos + " puntos y es nivel " + Session.GetRoleplay().MiMafia.Nivel + ".", 1);
            Session.GetRoleplay().MultiplesColisiones["mafia"] = 10;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
