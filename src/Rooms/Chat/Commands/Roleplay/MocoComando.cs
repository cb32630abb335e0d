/*
 * Handles a targeted emote command that takes one username and posts an ACTION_DOS line naming the
 * target. It follows the same sequence as LamerPiesComando: usage, the shared "interaccion"
 * cooldown, target lookup in the sender's room, then the target's Bloqueados. After those comes a
 * range-1 DistanciaUsuario test that decides only whether the line is posted. The cooldown of 20
 * is applied after any attempt that gets past the block check, whether or not the line was posted.
 */
using System;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Achievements;
using Plus.Roleplay.Representations;
namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class MocoComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_interacciones_moco"; }
        }

        public string Parameters
        {
            get { return "%usuario%"; }
        }

        public string Description
        {
            get { return "Pegar moco a un usuario."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Because this check comes first, a wrong argument count is reported even while the
            // cooldown is running.
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :moco %usuario%", 1);
                return;
            }

            // The key is created with 0 so that the indexer read does not throw for a user with no
            // prior interaction.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("interaccion"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("interaccion", 0);
            }

            // The counter is shared with the other "interaccion" commands, e.g. a recent
            // PatearComando makes this reply "Relajate! [20/20]".
            if (Session.GetRoleplay().MultiplesColisiones["interaccion"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["interaccion"] + "/20]", 1);
                return;
            }
            
             // With Params.Length fixed at 2, this always yields Params[1].
             var Username = Params.Length >= 1 ? Params[1] : "";
            if (string.IsNullOrEmpty(Username))
            {
                Session.SendWhisper("No se encontro el usuario.", 1);
                return;
            }
            
            var TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Username);
            // The lookup searches online clients by name, so an offline or misspelled user ends
            // here like the sender's own name.
            if (TargetClient == null || TargetClient.GetHabbo().Username == Session.GetHabbo().Username || Session.GetHabbo().CurrentRoomId != TargetClient.GetHabbo().CurrentRoomId)
            {
                Session.SendWhisper("No se encontro el usuario o eres tu mismo.", 1);
                return;
            }
                
            // The search runs on the target's Bloqueados with the sender's Id; the sender's own
            // list is not consulted.
            if (TargetClient.GetRoleplay().Bloqueados.Contains(Session.GetHabbo().Id))
            {
                Session.SendWhisper("No puedes interactuar con este usuario.", 1);
                return;
            }

            // When the users are out of range 1, nothing is posted, but execution still falls
            // through to the cooldown.
            if (Session.GetRoleplay().DistanciaUsuario(Session.GetRoleplay().GetRoomUser, TargetClient.GetRoleplay().GetRoomUser, 1))
                Plus.HabboHotel.Roleplay.Juego.Chat(Session, "*le pega un moco " + TargetClient.GetHabbo().Username + " en la ropa*", ChatMessageType.ACTION_DOS);

            Session.GetRoleplay().MultiplesColisiones["interaccion"] = 20;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
