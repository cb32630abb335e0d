/*
 * Plays a vomit chat action, aimed either at the floor or at a named player in the same room.
 * Without exactly one argument it falls back to the floor action and returns without using the
 * cooldown. With a target it refuses players who are unknown, the caller, in another room, or
 * blocking the caller. It posts the action only when DistanciaUsuario with range 1 passes, but the
 * 20-unit "interaccion" cooldown is set whether or not that check passed.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class VomitarComando : IChatCommand
    {
        public string PermissionRequired => "comando_interacciones_vomitar";

        public string Parameters => "%usuario%";

        public string Description => "Vomitar al suelo o usuario.";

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
            // Any argument count other than 2 takes this floor path, including extra words.
            if (Params.Length != 2)
            {
                Juego.Chat(Session, "*vomita hacia el suelo lo ultimo que comio*", 7);
                return;
            }
            string Usuario = Params.Length >= 1 ? Params[1] : "";
            if (string.IsNullOrEmpty(Usuario))
            {
                Session.SendWhisper("No se encontro el usuario.", 1);
                return;
            }
            GameClient Target = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Usuario);
            // The self check compares usernames, and the room check compares CurrentRoomId.
            if (Target == null || Target.GetHabbo().Username == Session.GetHabbo().Username || Session.GetHabbo().CurrentRoomId != Target.GetHabbo().CurrentRoomId)
            {
                Session.SendWhisper("No se encontro el usuario o eres tu mismo.", 1);
                return;
            }
            // The caller is refused when their Habbo id appears in the target's Bloqueados list.
            if (Target.GetRoleplay().Bloqueados.Contains(Session.GetHabbo().Id))
            {
                Session.SendWhisper("No puedes interactuar con este usuario.", 1);
                return;
            }
            // The 1 is the distance argument. When the check fails nothing is said, but the
            // cooldown below still starts.
            if (Session.GetRoleplay().DistanciaUsuario(Session.GetRoleplay().GetRoomUser, Target.GetRoleplay().GetRoomUser, 1))
            {
                Juego.Chat(Session, "*se acerca a " + Target.GetHabbo().Username + " y le vomita lo ultimo que comio*", 7);
            }
            Session.GetRoleplay().MultiplesColisiones["interaccion"] = 20;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
