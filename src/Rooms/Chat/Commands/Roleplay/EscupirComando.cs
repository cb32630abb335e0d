/*
 * Lets a player spit at another player in the same room. Unlike kissing and slapping, distance
 * only picks the wording: close targets get a spat-in-the-face pair of emotes and others a
 * spat-nearby pair, so once the checks pass there is always output. It shares the "interaccion"
 * cooldown of 20 with those commands.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms.Chat.Commands;

using Plus.HabboHotel.Rooms;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class EscupirComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_interacciones_escupir"; }
        }

        public string Parameters
        {
            get { return "%usuario%"; }
        }

        public string Description
        {
            get { return "Escupir a usuario."; }
        }
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :escupir %usuario%", 1);
                return;
            }

            string Nombre = Params.Length >= 1 ? Params[1] : "";

            if (string.IsNullOrEmpty(Nombre))
            {
                Session.SendWhisper("No se encontro el usuario.", 1);
                return;
            }

            // A missing key is seeded with 0 so the first spit is allowed.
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

            // The target must be online, must not be the caller by username, and must be in the
            // caller's current room.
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

            // Distance here is measured on the room users returned by GetHabbo().GetRoomUser() for
            // each client, with 1 passed as the third argument.
            if (Session.GetRoleplay().DistanciaUsuario(Session.GetHabbo().GetRoomUser(), Target.GetHabbo().GetRoomUser(), 1))
            {
                HabboHotel.Roleplay.Juego.Chat(Session, "*escupe a " + Target.GetHabbo().Username + " en el rostro*", 27);
                HabboHotel.Roleplay.Juego.Chat(Target, "*se molesta y limpia su rostro por que " + Session.GetHabbo().Username + " le escupio*", 27);
            }
            else
            {
                HabboHotel.Roleplay.Juego.Chat(Session, "*escupe hacia " + Target.GetHabbo().Username + "*", 27);
                HabboHotel.Roleplay.Juego.Chat(Target, "*se molesta por que " + Session.GetHabbo().Username + " escupio cerca de el*", 27);
            }

            // This is set on both branches and blocks the next kiss, slap or spit until the
            // counter is back to 0.
            Session.GetRoleplay().MultiplesColisiones["interaccion"] = 20;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
