/*
 * Handles a chat command that undoes a block, mirroring BloquearComando step for step. The
 * differences are that the target must already be in the sender's Bloqueados and that MisBloqueado
 * is called with false. It uses the same "interaccion_bloquear" cooldown key and the same value of
 * 15, so a block followed at once by an unblock, or the reverse, is refused with "Relajate!".
 * Targets are resolved among online clients and must be another user in the sender's current room.
 */
using System;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Achievements;
using Plus.Roleplay.Representations;
namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class DesbloquearComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_interacciones_desbloquear"; }
        }

        public string Parameters
        {
            get { return "%usuario%"; }
        }

        public string Description
        {
            get { return "Desloquear a un usuario."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // A false PoderCombatir ends the command silently, before the usage message can be
            // sent.
            if (!Session.GetRoleplay().PoderCombatir())
                return;

            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :desbloquear %usuario%", 1);
                return;
            }

            // Seeding the key with 0 lets the indexer read below succeed for a first-time user
            // instead of throwing KeyNotFoundException.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("interaccion_bloquear"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("interaccion_bloquear", 0);
            }

            // This shares its counter with BloquearComando, so the value shown may come from a
            // block as well as an unblock.
            if (Session.GetRoleplay().MultiplesColisiones["interaccion_bloquear"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["interaccion_bloquear"] + "/15]", 1);
                return;
            }


            // Params has exactly two entries at this point, so Params[1] is always the value used.
            var Username = Params.Length >= 1 ? Params[1] : "";

            if (string.IsNullOrEmpty(Username))
            {
                Session.SendWhisper("No se encontro el usuario.", 1);
                return;
            }

            var TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Username);
            // A null client, the sender's own name or a different CurrentRoomId all end here with
            // one shared whisper.
            if (TargetClient == null || TargetClient.GetHabbo().Username == Session.GetHabbo().Username || Session.GetHabbo().CurrentRoomId != TargetClient.GetHabbo().CurrentRoomId)
            {
                Session.SendWhisper("No se encontro el usuario o eres tu mismo.", 1);
                return;
            }

            // Only the sender's own Bloqueados list is checked; whether the target has blocked the
            // sender plays no part.
            if (!Session.GetRoleplay().Bloqueados.Contains(TargetClient.GetHabbo().Id))
            {
                Session.SendWhisper("Este usuario no esta en tu lista de bloqueados.", 1);
                return;
            }

            // The flag passed is false here and true in BloquearComando; no other argument
            // differs.
            Session.GetRoleplay().MisBloqueado(false, TargetClient.GetHabbo().Id);
            Plus.HabboHotel.Roleplay.Juego.Chat(Session, "*perdona a " + TargetClient.GetHabbo().Username + " y decide desbloquearlo*", ChatMessageType.BOCADILLO);

            // Failed attempts return before this point, so only a successful unblock restarts the
            // 15 count.
            Session.GetRoleplay().MultiplesColisiones["interaccion_bloquear"] = 15;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
