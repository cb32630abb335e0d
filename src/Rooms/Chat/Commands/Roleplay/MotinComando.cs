/*
 * Gathers arrested callers in the prison room into a riot. Each one is added to
 * Juego.MotinPrisioneros and gets Motin set, and the third joiner sets Juego.Motin and calls the
 * police radio. Joining needs at least Juego.PoliciasMotin police on the list, and a 50 cooldown
 * is set only after a join.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Rooms;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class MotinComando : IChatCommand
    {
		public string PermissionRequired
		{
			get { return "comando_crimen_motin"; }
		}

		public string Parameters
		{
			get { return ""; }
		}

		public string Description
		{
			get { return "Comenzar motin en la prisión."; }
		}

		public void Execute(GameClient Session, Room Room, string[] Params)
		{
			if (Room.Id != Juego.SalaPrision) { Session.SendWhisper("Debes estar en la prision.", 1); return; }
			if (Session.GetRoleplay().Trabajando) { Session.SendWhisper("No puedes hacer esto mientras trabajas.", 1); return; }
			if (Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Esposado || Session.GetRoleplay().Muerto) { Session.SendWhisper("No puedes participar en un motin.", 1); return; }
            
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("motin")) { Session.GetRoleplay().MultiplesColisiones.Add("motin", 0); }
            if (Session.GetRoleplay().MultiplesColisiones["motin"] > 0) { Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["motin"] + "/50]", 1); return; }
            
			// This only blocks once the break has started; a prisoner still waiting in FugaUsuario
			// with Fuga false can join.
			if (Juego.Fuga && Juego.FugaUsuario == Session) { Session.SendWhisper("No puedes participar en el motin por que estas intentando escapar de prisión.", 1); return; }
			// While Juego.Motin is true nobody joins, so after the third joiner starts the riot
			// the list stops growing here.
			if (Juego.Motin) { Session.SendWhisper("Ya hay un proceso de motin actualmente o ya se realizo un motin hoy.", 1); return; }
			if (Juego.EmpPolicia.Count < Juego.PoliciasMotin) { Session.SendWhisper("Por ahora no hay oportunidad de un motin.", 1); return; }
			if (Juego.MotinPrisioneros.Contains(Session)) { Session.SendWhisper("Ya estas participando en el motin.", 1); return; }
			if (Session.GetRoleplay().Arrestado)
			{
				Juego.MotinPrisioneros.Add(Session);
				Session.GetRoleplay().Motin = true;
				Session.SendWhisper("Te acabas de unir al motin.", 1);
				// The loop runs after Add, so the joiner also receives the joined message.
				foreach (GameClient Prisionero in Juego.MotinPrisioneros)
				{
					Prisionero.SendWhisper(Session.GetHabbo().Username + " se acaba de unir al motin", 1);
				}
				// The third join brings Count to 3 and starts the riot. A fourth cannot arrive
				// because of the check on Juego.Motin.
				if (Juego.MotinPrisioneros.Count >= 3)
				{
					foreach (GameClient Prisionero in Juego.MotinPrisioneros)
					{
						Prisionero.SendWhisper("El motin a comenzado, acaba con todos los policias.", 1);
					}
					Juego.Motin = true;
					PlusEnvironment.GetGame().GetClientManager().RadioPolicia(Session, true, "Tenemos un motin en la prisión, todas las unidades acudan de manera urgente.");
				}
                // Refused callers, including the non-arrested ones below, get no cooldown.
                Session.GetRoleplay().MultiplesColisiones["motin"] = 50; Session.GetRoleplay().CheckingMultiCooldown = true;
				return;
			}else{ Session.SendWhisper("No puedes participar en el motin ahora.", 1); return;}
            
		}
    }
}
