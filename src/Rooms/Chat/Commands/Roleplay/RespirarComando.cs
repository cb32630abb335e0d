/*
 * Posts one of three BOCADILLO emote lines for the sender, then sets the shared "interaccion"
 * cooldown to 20. Unlike the other targeted commands, the username is optional, and no
 * argument-count usage message, Bloqueados check or distance test is made. A missing or unknown
 * name gives the plain line. A name that resolves to the sender or to a user in another room gives
 * the self-directed line, and any other online user is named in the line.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Achievements;
using Plus.Roleplay.Representations;
namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class RespirarComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_interacciones_respirar"; }
        }

        public string Parameters
        {
            get { return "%usuario%"; }
        }

        public string Description
        {
            get { return "Tomar un aire."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("interaccion"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("interaccion", 0);
            }

            if (Session.GetRoleplay().MultiplesColisiones["interaccion"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["interaccion"] + "/20]", 1);
                return;
            }

            GameClient TargetClient = null;
            // Only an exact two-entry Params triggers the lookup; with zero or several arguments
            // TargetClient stays null and the plain line is used.
            if (Params.Length == 2)
                TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Params[1]);

            if (TargetClient != null)
            {
                // E.g. passing one's own name, or the name of someone in another room, yields
                // "*tomando un respiro (mucho estres conmigo mism@)*".
                if (TargetClient.GetHabbo().Username == Session.GetHabbo().Username || Session.GetHabbo().CurrentRoomId != TargetClient.GetHabbo().CurrentRoomId)
                    Plus.HabboHotel.Roleplay.Juego.Chat(Session, "*tomando un respiro (mucho estres conmigo mism@)*", ChatMessageType.BOCADILLO);
                else
                    Plus.HabboHotel.Roleplay.Juego.Chat(Session, "*respirando por que " + TargetClient.GetHabbo().Username + " me estresa*", ChatMessageType.BOCADILLO);
            }
            else
                Plus.HabboHotel.Roleplay.Juego.Chat(Session, "*tomando un respiro*", ChatMessageType.BOCADILLO);

            // Every path through the branches above reaches this, so each successful call costs 20
            // on the counter shared with the other "interaccion" commands.
            Session.GetRoleplay().MultiplesColisiones["interaccion"] = 20;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
