/*
 * Handles a chat command that blocks another user. It returns early, in order, on a failed
 * PoderCombatir gate, a wrong argument count, an active cooldown, an unknown or invalid target, or
 * a target already in Bloqueados. Only then does it call MisBloqueado with true and post an emote
 * line. The cooldown is kept in the sender's MultiplesColisiones under "interaccion_bloquear",
 * which DesbloquearComando reads and sets too, so blocking also delays unblocking.
 * LamerPiesComando, MocoComando and PatearComando refuse a sender whose Id is in the target's
 * Bloqueados.
 */
using System;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Achievements;
using Plus.Roleplay.Representations;
namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class BloquearComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_interacciones_bloquear"; }
        }

        public string Parameters
        {
            get { return "%usuario%"; }
        }

        public string Description
        {
            get { return "Bloquear a un usuario."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Returns with no whisper at all, before the usage check, so a sender who fails this
            // gate gets no usage hint either.
            if (!Session.GetRoleplay().PoderCombatir())
                return;

            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :bloquear %usuario%", 1);
                return;
            }

            // The key is seeded with 0 because reading a missing key through the dictionary
            // indexer would throw KeyNotFoundException.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("interaccion_bloquear"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("interaccion_bloquear", 0);
            }

            // Any positive value refuses the command, and the whisper shows it against 15, e.g.
            // "[15/15]" if nothing has lowered it since the last block.
            if (Session.GetRoleplay().MultiplesColisiones["interaccion_bloquear"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["interaccion_bloquear"] + "/15]", 1);
                return;
            }
             // After the length check Params holds exactly two entries, so this always takes
             // Params[1].
             var Username = Params.Length >= 1 ? Params[1] : "";

            if (string.IsNullOrEmpty(Username))
            {
                Session.SendWhisper("No se encontro el usuario.", 1);
                return;
            }

            var TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Username);
            // The self check compares usernames as exact strings, and a user in another room gets
            // the same whisper as an unknown name.
            if (TargetClient == null || TargetClient.GetHabbo().Username == Session.GetHabbo().Username || Session.GetHabbo().CurrentRoomId != TargetClient.GetHabbo().CurrentRoomId)
            {
                Session.SendWhisper("No se encontro el usuario o eres tu mismo.", 1);
                return;
            }

            // A repeat block is refused here, before MisBloqueado runs, and leaves the cooldown
            // untouched.
            if (Session.GetRoleplay().Bloqueados.Contains(TargetClient.GetHabbo().Id))
            {
                Session.SendWhisper("Este usuario ya esta en tu lista de bloqueados.", 1);
                return;
            }

            Session.GetRoleplay().MisBloqueado(true, TargetClient.GetHabbo().Id);
            Plus.HabboHotel.Roleplay.Juego.Chat(Session, "*se aburrio de "+ TargetClient.GetHabbo().Username + " y decidio bloquearlo*", ChatMessageType.BOCADILLO);

            // The cooldown is armed only after a successful block; every early return above leaves
            // it as it was.
            Session.GetRoleplay().MultiplesColisiones["interaccion_bloquear"] = 15;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
