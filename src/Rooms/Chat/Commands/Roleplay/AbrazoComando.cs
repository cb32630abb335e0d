/*
 * Lets a player hug another online player in the same room as a roleplay chat action. Execute runs
 * a chain of guards: the argument count, a per-player "interaccion" cooldown counter, the target
 * lookup, the target's block list and a matching flight state. It then checks distance, and on
 * success it speaks the action and adds one to the hug statistic. The cooldown is set to 20 at the
 * end whether or not the target was close enough, so a missed hug still costs the wait.
 */
using Plus.HabboHotel.GameClients;
using System;
using Plus.HabboHotel.Roleplay;
using static Plus.HabboHotel.Roleplay.Rol;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class AbrazoComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_interacciones_abrazo"; }
        }

        public string Parameters
        {
            get { return "%usuario%"; }
        }

        public string Description
        {
            get { return "Abrazar usuario."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :abrazo %usuario%", 1);
                return;
            }

            // The key is created at zero on first use so the indexer below can be read for a new
            // player; any value above zero means the wait is still running and the command stops.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("interaccion"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("interaccion", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["interaccion"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["interaccion"] + "/20]", 1);
                return;
            }

            string UsuarioString = Params.Length >= 1 ? Params[1] : "";
            if (String.IsNullOrEmpty(UsuarioString))
            {
                Session.SendWhisper("No se encontro el usuario.", 1);
                return;
            }

            var user = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(UsuarioString);
            // One reply covers three cases: a target that is offline, one that is the caller
            // (compared by username), or one in another room (compared by room id).
            if (user == null || user.GetHabbo().Username == Session.GetHabbo().Username || Session.GetHabbo().CurrentRoomId != user.GetHabbo().CurrentRoomId)
            {
                Session.SendWhisper("No se encontro el usuario o eres tu mismo.", 1);
                return;
            }

            if (user.GetRoleplay().Bloqueados.Contains(Session.GetHabbo().Id))
            {
                Session.SendWhisper("No puedes interactuar con este usuario.", 1);
                return;
            }

            // The two flight checks require both players to share a state. Here the caller is
            // airborne (a plane equipped or flying) while the target is not both equipped and
            // flying. The next check covers the caller on the ground and the target in the air.
            // Both reply with the same text.
            if ((Session.GetRoleplay().AvionEquipado != null || Session.GetRoleplay().Volando) && (user.GetRoleplay().AvionEquipado == null || !user.GetRoleplay().Volando))
            {
                HabboHotel.Roleplay.Juego.Chat(Session, "*intento abrazar a " + user.GetHabbo().Username + " pero se encuentra en tierra*", 3);
                return;
            }
            if ((Session.GetRoleplay().AvionEquipado == null || !Session.GetRoleplay().Volando) && (user.GetRoleplay().AvionEquipado != null || user.GetRoleplay().Volando))
            {
                HabboHotel.Roleplay.Juego.Chat(Session, "*intento abrazar a " + user.GetHabbo().Username + " pero se encuentra en tierra*", 3);
                return;
            }

            // If DistanciaUsuario returns false for the two room users with argument 1, nothing is
            // said or counted, but the cooldown below is still set.
            if (Session.GetRoleplay().DistanciaUsuario(Session.GetRoleplay().GetRoomUser, user.GetRoleplay().GetRoomUser, 1))
            {
                HabboHotel.Roleplay.Juego.Chat(Session, "*se acerca a "+ user.GetHabbo().Username + " y le da un fuerte abrazo*", 16);
                Session.GetRoleplay().AgregarEstadistica(TipoEstadistica.Abrazos, 1);
            }
            // Setting the counter to 20 and raising CheckingMultiCooldown starts the wait that the
            // "[n/20]" message above reports.
            Session.GetRoleplay().MultiplesColisiones["interaccion"] = 20;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }

}
