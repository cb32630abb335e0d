/*
 * Handles a targeted emote command that requires exactly one username argument. The command is
 * refused when the shared "interaccion" cooldown is above zero, when the target is missing, is the
 * sender or is in another room, or when the target's Bloqueados contains the sender's Id. If the
 * checks pass, the ACTION chat line is posted only when DistanciaUsuario accepts the two room
 * users at range 1. The cooldown of 20 is still set when that distance test fails.
 */
using System;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Achievements;
using Plus.Roleplay.Representations;
namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class LamerPiesComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_interacciones_lamer_pies"; }
        }

        public string Parameters
        {
            get { return "%usuario%"; }
        }

        public string Description
        {
            get { return "Lamer pies de un usuario."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // The argument count is checked before the cooldown, so a malformed call gets the
            // usage text even during a cooldown.
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :lamerpies %usuario%", 1);
                return;
            }

            // The key must exist before the indexer read below, or the read throws
            // KeyNotFoundException.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("interaccion"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("interaccion", 0);
            }

            if (Session.GetRoleplay().MultiplesColisiones["interaccion"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["interaccion"] + "/20]", 1);
                return;
            }
            
            // The length check leaves exactly two entries, so Params[1] is always the value read
            // here.
            var Username = Params.Length >= 1 ? Params[1] : "";

            if (string.IsNullOrEmpty(Username))
            {
                Session.SendWhisper("No se encontro el usuario.", 1);
                return;
            }
            
             var TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Username);
            // Same-room membership is compared by CurrentRoomId, and the self test compares exact
            // username strings.
            if (TargetClient == null || TargetClient.GetHabbo().Username == Session.GetHabbo().Username || Session.GetHabbo().CurrentRoomId != TargetClient.GetHabbo().CurrentRoomId)
            {
                Session.SendWhisper("No se encontro el usuario o eres tu mismo.", 1);
                return;
            }
                
            // It is the target's list that is searched for the sender's Id, so a user blocked by
            // the target is refused here.
            if (TargetClient.GetRoleplay().Bloqueados.Contains(Session.GetHabbo().Id))
            {
                Session.SendWhisper("No puedes interactuar con este usuario.", 1);
                return;
            }

            // The range passed is 1, and a false result posts nothing and sends no whisper from
            // this method.
            if (Session.GetRoleplay().DistanciaUsuario(Session.GetRoleplay().GetRoomUser, TargetClient.GetRoleplay().GetRoomUser, 1))
                Plus.HabboHotel.Roleplay.Juego.Chat(Session, "*le quita los tenis... los calcetines... y comienza a lamer los pies de " + TargetClient.GetHabbo().Username + "*", ChatMessageType.ACTION);

            // Reached whether or not the distance test passed, so an out-of-range attempt still
            // costs the full 20.
            Session.GetRoleplay().MultiplesColisiones["interaccion"] = 20;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
