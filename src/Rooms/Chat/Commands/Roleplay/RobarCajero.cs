/*
 * Starts or cancels an ATM robbery. Next to a Juego.FurniCajero item within distance 1, the caller
 * is marked RobandoCajero with CajeroTiempo 5, a "cajero" timer is created, the room and police
 * radio are told, and a 600 cooldown begins. Running it again while robbing cancels before any
 * distance check.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Rooms;
using Plus.Utilities;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class RobarCajero : IChatCommand
    {
		public string PermissionRequired
		{
			get { return "comando_crimen_robar_cajero"; }
		}

		public string Parameters
		{
			get { return ""; }
		}

		public string Description
		{
			get { return "Comenzar a robar un cajero."; }
		}

		public void Execute(GameClient Session, Room Room, string[] Params)
		{
            // The cooldown does not hold back a robber who runs the command again to cancel.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("robar_cajero")) { Session.GetRoleplay().MultiplesColisiones.Add("robar_cajero", 0); }
            if (Session.GetRoleplay().MultiplesColisiones["robar_cajero"] > 0 && !Session.GetRoleplay().RobandoCajero) { Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["robar_cajero"] + "/600]", 1); return; }
			// Because this comes before the cancel branch, a working robber who tries to cancel is
			// also refused.
			if (Session.GetRoleplay().Trabajando) { Session.SendWhisper("No puedes hacer esto mientras trabajas.", 1); return; }

			// Cancelling zeroes the time and returns without resetting the cooldown, so the 600
			// set at the start keeps running.
			if(Session.GetRoleplay().RobandoCajero){ Session.GetRoleplay().RobandoCajero = false; Session.GetRoleplay().CajeroTiempo = 0; return; }
            if (!Session.GetRoleplay().DistanciaItem(Room, Juego.FurniCajero, 1)) { Session.SendWhisper("No estas cerca de algun cajero.", 1); return; }
            Session.GetRoleplay().RobandoCajero = true;
            Session.GetRoleplay().CajeroTiempo = 5; Session.GetRoleplay().AdmTiempos.CrearTiempo("cajero", 1000, false);
            Juego.Chat(Session, Session.GetHabbo().Username + " comenzo a robar el cajero", 1);
            PlusEnvironment.GetGame().GetClientManager().RadioPolicia(Session, true, "Tenemos un reporte de robo a un cajero en la sala " + Room.Name + " (ID: " + Room.RoomId + ")");
            Session.GetRoleplay().MultiplesColisiones["robar_cajero"] = 600; Session.GetRoleplay().CheckingMultiCooldown = true;
		}
    }
}
