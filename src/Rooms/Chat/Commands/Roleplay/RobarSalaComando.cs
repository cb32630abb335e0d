/*
 * Starts or cancels a room robbery with the same command. Starting needs a room whose description
 * contains "robosala", a caller who is off shift and not restrained, and an equipped weapon other
 * than "cana" or "supercana". It then sets RobandoSala and a random RoboSalaTiempo, creates a
 * "sala" timer through AdmTiempos, and alerts police over RadioPolicia. Sending the command again
 * while RobandoSala is true cancels the robbery.
 */
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.HabboHotel.Roleplay;
using System;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
	class RobarSalaComando : IChatCommand
	{
		public string PermissionRequired => "comando_crimen_robar_sala";
		public string Parameters => "";
		public string Description => "Comenzar a robar la sala.";

		public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
		{
			if (!Room.Description.Contains("robosala"))
			{
				Session.SendWhisper("Esta sala no puede ser robada.", 1);
				return;
			}

			if (Session.GetRoleplay().Trabajando)
			{
				Session.SendWhisper("No puedes hacer esto mientras trabajas.", 1);
				return;
			}

			if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("robar_sala"))
				Session.GetRoleplay().MultiplesColisiones.Add("robar_sala", 0);

			// The cooldown does not block a caller whose robbery is in progress, so they can still
			// cancel while the 600-count runs.
			if (Session.GetRoleplay().MultiplesColisiones["robar_sala"] > 0 && !Session.GetRoleplay().RobandoSala)
			{
				Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["robar_sala"] + "/600]", 1);
				return;
			}

			if (Session.GetHabbo().GetRoomUser().Frozen || (Session.GetRoleplay().Arrestado && !Session.GetRoleplay().Fugado) || Session.GetRoleplay().Esposado || Session.GetRoleplay().Muerto)
			{
				Session.SendWhisper("No puedes robar la sala.", 1);
				return;
			}

			// Cancelling clears only the flag and the time; any cooldown already set stays in
			// place.
			if (Session.GetRoleplay().RobandoSala)
			{
				Session.GetRoleplay().RobandoSala = false;
				Session.GetRoleplay().RoboSalaTiempo = 0;
			}
			else
			{
				if (Session.GetRoleplay().ArmaEquipada == null)
				{
					Session.SendWhisper("Necesitas tener un arma equipada para robar una sala.");
					return;
				}

				if (Session.GetRoleplay().ArmaEquipada.Arma == "cana" || Session.GetRoleplay().ArmaEquipada.Arma == "supercana")
				{
					Session.SendWhisper("Necesitas tener un arma equipada para robar una sala.");
					return;
				}

				// Random.Next(5, 10) excludes its upper bound, so normal players get 5 to 9.
				// Holders of "pruebas" get 1 and also skip the cooldown below.
				if (Session.GetHabbo().GetPermissions().HasRight("pruebas"))
					Session.GetRoleplay().RoboSalaTiempo = 1;
				else
					Session.GetRoleplay().RoboSalaTiempo = new Random().Next(5, 10);

				Session.GetRoleplay().RobandoSala = true;
				Session.GetRoleplay().AdmTiempos.CrearTiempo("sala", 1000, false);

				Juego.Chat(Session, "*" + Session.GetHabbo().Username + " amaga contra el personal de la sala con su " + Session.GetRoleplay().ArmaEquipada.Arma + "*", 7);
				PlusEnvironment.GetGame().GetClientManager().RadioPolicia(Session, true, "Tenemos un reporte de robo a una sala en " + Room.Name + " (ID: " + Room.RoomId + ")");
				if (!Session.GetHabbo().GetPermissions().HasRight("pruebas"))
				{
					Session.GetRoleplay().MultiplesColisiones["robar_sala"] = 600;
					Session.GetRoleplay().CheckingMultiCooldown = true;
				}
			}
		}
	}
}
