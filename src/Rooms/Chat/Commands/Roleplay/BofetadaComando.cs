/*
 * Lets a player slap another player in the same room, producing one emote from each through
 * Juego.Chat. The checks run in this order: argument count, the shared "interaccion" cooldown,
 * target lookup, then the target's block list. The last step only decides whether the emotes
 * appear.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms.Chat.Commands;

using Plus.HabboHotel.Rooms;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class BofetadaComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_interacciones_bofetada"; }
        }

        public string Parameters
        {
            get { return "%usuario%"; }
        }

        public string Description
        {
            get { return "Dar una bofetada a otro usuario."; }
        }
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :bofetada %usuario%", 1);
                return;
            }

            string Nombre = Params.Length >= 1 ? Params[1] : "";

            if (string.IsNullOrEmpty(Nombre))
            {
                Session.SendWhisper("No se encontro el usuario.", 1);
                return;
            }

            // Creating the key with 0 on first use lets a first-time slap pass the cooldown check.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("interaccion"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("interaccion", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["interaccion"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["interaccion"] + "/20]", 1);
                return;
            }
            GameClient Target = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Nombre);

            // Fails when the target is offline, is the caller by username, or is in a different
            // room.
            if (Target == null || Target.GetHabbo().Username == Session.GetHabbo().Username || Session.GetHabbo().CurrentRoomId != Target.GetHabbo().CurrentRoomId)
            {
                Session.SendWhisper("No se encontro el usuario o eres tu mismo.", 1);
                return;
            }

            if (Target.GetRoleplay().Bloqueados.Contains(Session.GetHabbo().Id))
            {
                Session.SendWhisper("No puedes interactuar con este usuario.", 1);
                return;
            }

            // Out of range produces no emotes and no whisper, yet the cooldown of 20 is still
            // applied below.
            if (Session.GetRoleplay().DistanciaUsuario(Session.GetRoleplay().GetRoomUser, Target.GetRoleplay().GetRoomUser, 1))
            {
                HabboHotel.Roleplay.Juego.Chat(Session, "*le dio una bofetada a " + Target.GetHabbo().Username + "*", 27);
                HabboHotel.Roleplay.Juego.Chat(Target, "*queda en shock por la bofetada que le dio " + Session.GetHabbo().Username + "*", 27);
            }
            // The counter is shared with kissing and spitting, so a slap also holds those back for
            // the same period.
            Session.GetRoleplay().MultiplesColisiones["interaccion"] = 20;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
