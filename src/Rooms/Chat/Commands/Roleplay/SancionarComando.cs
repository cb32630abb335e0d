/*
 * Suspends an online employee for a number of minutes given in chat. Callers with the
 * "comandos_empresas" right may target anyone who has a job; otherwise the caller must be a
 * Gerente or Supervisor of the target's company. On success the target is flagged Sancionado with
 * SancionTiempo minutes, a "sancion" timer is created through AdmTiempos, staff are alerted, and a
 * 10-count cooldown starts.
 */
using System;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
	class SancionarComando : IChatCommand
	{
		public string PermissionRequired => "comando_trabajo_sancion";

		public string Parameters => "%usuario% %tiempo%";

		public string Description => "Sancionar empleado.";

		public void Execute(GameClient Session, Room Room, string[] Params)
		{
			// Callers who are neither privileged nor in charge get no message at all.
			if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || (Session.GetRoleplay().Empresa != null && (Session.GetRoleplay().Empresa.Gerente || Session.GetRoleplay().Empresa.Supervisor)))
			{
				if (Params.Length != 3)
				{
					Session.SendWhisper("Uso del comando - :sancionar %usuario% %tiempo%", 1);
					return;
				}

				if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("sancionar"))
					Session.GetRoleplay().MultiplesColisiones.Add("sancionar", 0);

				if (Session.GetRoleplay().MultiplesColisiones["sancionar"] > 0)
				{
					Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["sancionar"] + "/10]", 1);
					return;
				}

				string Usuario = Params.Length >= 1 ? Params[1] : String.Empty;
				// Params.Length is 3 here, so the default of 1 is never used; non-numeric input
				// is rejected with the usage message.
				int Tiempo = 1;
				if (Params.Length >= 2 && !int.TryParse(Params[2], out Tiempo))
				{
					Session.SendWhisper("Uso del comando - :sancionar %usuario% %tiempo%", 1);
					return;
				}

				if (string.IsNullOrEmpty(Usuario))
				{
					Session.SendWhisper("El usuario no es valido.", 1);
					return;
				}

				GameClient Target = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Usuario);

				if (Target == null)
				{
					Session.SendWhisper("No se encontro el usuario.", 1);
					return;
				}

				if (Target.GetRoleplay().Empresa == null)
				{
					Session.SendWhisper("El usuario no tiene empleo.", 1);
					return;
				}

				if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas"))
				{
					if (Target.GetRoleplay().Empresa.Id != Session.GetRoleplay().Empresa.Id)
					{
						Session.SendWhisper("El usuario no trabaja para ti.", 1);
						return;
					}

					// For callers without the right, a Gerente can never be sanctioned. A
					// Supervisor can sanction ordinary employees but not another Supervisor, while
					// a Gerente can sanction Supervisors.
					if (Target.GetRoleplay().Empresa.Gerente)
					{
						Session.SendWhisper("El usuario también es gerente.", 1);
						return;
					}

					if (Target.GetRoleplay().Empresa.Supervisor && Session.GetRoleplay().Empresa.Supervisor)
					{
						Session.SendWhisper("El usuario también es supervisor.", 1);
						return;
					}
				}

				Juego.Chat(Session, "*sanciono a " + Target.GetHabbo().Username + " durante " + Tiempo + " minutos*", 3);
				Target.SendWhisper("Fuiste sancionado durante " + Tiempo + " minutos.");
				// The same minute count goes to the room emote, the target's whisper and the staff
				// alert, so all three match.
				PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " sanciono a " + Target.GetHabbo().Username + " durante " + Tiempo + " minutos.", 0, true);

				// A call of ":sancionar Ana 5" leaves Ana with Sancionado true and SancionTiempo 5
				// before the "sancion" timer is created.
				Target.GetRoleplay().Sancionado = true;
				Target.GetRoleplay().SancionTiempo = Tiempo;
				Target.GetRoleplay().AdmTiempos.CrearTiempo("sancion", 1000, false);

				Session.GetRoleplay().MultiplesColisiones["sancionar"] = 10;
				Session.GetRoleplay().CheckingMultiCooldown = true;
			}
		}
	}
}
