/*
 * Handles a kick emote command against one named user, posted as ACTION_DOS. Control passes
 * through the argument-count check, the shared "interaccion" cooldown, the online lookup, the self
 * and room checks, and the target's Bloqueados. Last comes a DistanciaUsuario test at range 1 that
 * gates only the chat line. Every call that passes the block check sets the cooldown to 20,
 * including one where the users are too far apart.
 */
using System;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Achievements;
using Plus.Roleplay.Representations;
namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class PatearComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_interacciones_patear"; }
        }

        public string Parameters
        {
            get { return "%usuario%"; }
        }

        public string Description
        {
            get { return "Patear usuario."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Checked before the cooldown, so usage errors are reported at any time.
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :patada %usuario%", 1);
                return;
            }

            // Seeding 0 lets a first-time user pass the next check instead of triggering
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
            
             // After the exact-length check this always reads Params[1].
             var Username = Params.Length >= 1 ? Params[1] : "";

            if (string.IsNullOrEmpty(Username))
            {
                Session.SendWhisper("No se encontro el usuario.", 1);
                return;
            }
            
            var TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Username);
            // All three failures, no such client, the sender's own name or another room, share one
            // whisper.
            if (TargetClient == null || TargetClient.GetHabbo().Username == Session.GetHabbo().Username || Session.GetHabbo().CurrentRoomId != TargetClient.GetHabbo().CurrentRoomId)
            {
                Session.SendWhisper("No se encontro el usuario o eres tu mismo.", 1);
                return;
            }
                
            // A target who holds the sender's Id in Bloqueados cannot be kicked by the sender;
            // this check runs before the distance test.
            if (TargetClient.GetRoleplay().Bloqueados.Contains(Session.GetHabbo().Id))
            {
                Session.SendWhisper("No puedes interactuar con este usuario.", 1);
                return;
            }

            // Range 1 is passed here, and a failed test is silent in this method.
            if (Session.GetRoleplay().DistanciaUsuario(Session.GetRoleplay().GetRoomUser, TargetClient.GetRoleplay().GetRoomUser, 1))
                Plus.HabboHotel.Roleplay.Juego.Chat(Session, "*se acerca a " + TargetClient.GetHabbo().Username + " y lo patea*", ChatMessageType.ACTION_DOS);

            // The cooldown is set even when the line above was skipped for distance.
            Session.GetRoleplay().MultiplesColisiones["interaccion"] = 20;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
