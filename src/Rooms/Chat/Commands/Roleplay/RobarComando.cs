/*
 * Robs another player standing next to the caller in the same room. The checks run in this order:
 * argument count, shift, the 60-count "robar" cooldown, the caller's own state and room, the
 * target's state and room, tile distance, and then PoderCombatir. RobarUsuario performs the
 * robbery. Only a completed robbery arms the cooldown, and during a purge it also grants a reward
 * through RecompensaPurga.
 */
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
	class RobarComando : IChatCommand
	{
		public string PermissionRequired => "comando_crimen_robar";
		public string Parameters => "%usuario%";
		public string Description => "Robar usuario.";

		public void Execute(GameClient Session, Room Room, string[] Params)
		{
			if (Params.Length != 2)
			{
				Session.SendWhisper("Uso del comando - :robar %usuario%", 1);
				return;
			}

			if (Session.GetRoleplay().Trabajando)
			{
				Session.SendWhisper("No puedes hacer esto mientras trabajas.", 1);
				return;
			}

			if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("robar"))
				Session.GetRoleplay().MultiplesColisiones.Add("robar", 0);

			if (Session.GetRoleplay().MultiplesColisiones["robar"] > 0)
			{
				Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["robar"] + "/60]", 1);
				return;
			}


			// A room qualifies when its description contains "robo", which any description
			// containing "robosala" also does. An arrested caller who has escaped (Fugado) may
			// still rob.
			if (Session.GetHabbo().GetRoomUser().Frozen || (Session.GetRoleplay().Arrestado && !Session.GetRoleplay().Fugado) || Session.GetRoleplay().Esposado || Session.GetRoleplay().Muerto || !Session.GetHabbo().CurrentRoom.RoomData.Description.Contains("robo"))
			{
				Session.SendWhisper("No puedes hacer esto ahora.", 1);
				return;
			}

			GameClient Target = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Params[1]);

			if (Target == null || (Target.GetRoleplay().Arrestado && !Target.GetRoleplay().Fugado) || Target.GetRoleplay().Muerto || Target.GetRoleplay().Esposado || Target.GetHabbo().GetRoomUser().Frozen || Target.GetHabbo().CurrentRoomId != Session.GetHabbo().CurrentRoomId)
			{
				Session.SendWhisper("El usuario no esta en disposicion por lo que no puedes hacerle nada ahora.", 1);
				return;
			}

			RoomUser roomUser = Room.GetRoomUserManager().GetRoomUserByHabbo(Session.GetHabbo().Id);
			RoomUser roomUser2 = Room.GetRoomUserManager().GetRoomUserByHabbo(Target.GetHabbo().Id);

			// Comparing the two room users also rejects robbing oneself, since both lookups then
			// return the same user.
			if (roomUser == null || roomUser2 == null || roomUser == roomUser2)
			{
				Session.SendWhisper("No se encontro el usuario o eres tu mismo.", 1);
				return;
			}

			// Being more than 1 away is not treated as an error. The failed attempt is chatted
			// publicly and the command returns without arming the cooldown.
			if (!Session.GetRoleplay().DistanciaUsuario(roomUser, roomUser2, 1))
			{
				Juego.Chat(Session, "*intento robar a " + Target.GetHabbo().Username + " pero no lo logro*", 3);
				return;
			}

			if (!Session.GetRoleplay().PoderCombatir())
			{
				Session.SendWhisper("Espera un poco.");
				return;
			}
			else
			{
				if (Target.GetHabbo().GetRoomUser().IsAsleep)
				{
					Session.SendWhisper("Esta ausente, espera a que vuelva.", 1);
					return;
				}

				if (Target.GetRoleplay().StaffLaborando || Target.GetRoleplay().EmbajadorLaborando)
				{
					Session.SendWhisper("No puedes hacer esto ahora.", 1);
					return;
				}

				Session.GetRoleplay().RobarUsuario(Target);
				if (Juego.EstadoPurga) Juego.RecompensaPurga(Session, 3);
				Session.GetRoleplay().MultiplesColisiones["robar"] = 60;
				Session.GetRoleplay().CheckingMultiCooldown = true;
			}
		}
	}
}
