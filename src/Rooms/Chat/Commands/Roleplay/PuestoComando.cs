/*
 * Lets a company manager move an online employee of the same company to another rank. After
 * validation and a per-caller cooldown check, the rank row is read by joining rol_empresas with
 * rol_empresas_puestos for the caller's company and the requested rank. CargarEmpresas turns that
 * row into the target's Empresa, which is then stored with GuardarEstadoEmpleo. Unlike the firing
 * command, there is no offline path and no admin-right bypass.
 */
using System;
using System.Threading;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
	class PuestoComando : IChatCommand
	{
		public string PermissionRequired => "comando_trabajo_puesto";
		public string Parameters => "%usuario% %puesto%";
		public string Description => "Cambiar puesto en el trabajo.";

		public void Execute(GameClient Session, Room Room, string[] Params)
		{
			if (Session.GetRoleplay().Empresa == null)
			{
				Session.SendWhisper("No tienes empleo.", 1);
				return;
			}

			if (!Session.GetRoleplay().Empresa.Gerente)
			{
				Session.SendWhisper("No eres gerente.", 1);
				return;
			}

			// Requires exactly user and rank; a non-numeric rank gets the usage message too.
			if (Params.Length != 3)
			{
				Session.SendWhisper("Uso del comando - :puesto %usuario% %puesto%", 1);
				return;
			}

			string Usuario = Params.Length >= 1 ? Params[1] : string.Empty;
			int Puesto = 0;
			if (Params.Length >= 2 && !int.TryParse(Params[2], out Puesto))
			{
				Session.SendWhisper("Uso del comando - :puesto %usuario% %puesto%", 1);
				return;
			}

			// The cooldown is checked only after the arguments parse, so a malformed call never
			// reports a cooldown.
			if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("empleo_puesto"))
				Session.GetRoleplay().MultiplesColisiones.Add("empleo_puesto", 0);

			if (Session.GetRoleplay().MultiplesColisiones["empleo_puesto"] > 0)
			{
				Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["empleo_puesto"] + "/15]", 1);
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

			if (Target.GetRoleplay().Empresa.Id != Session.GetRoleplay().Empresa.Id)
			{
				Session.SendWhisper("No trabaja para ti.", 1);
				return;
			}

			if (Target.GetRoleplay().Empresa.Gerente)
			{
				Session.SendWhisper("También es gerente.", 1);
				return;
			}

			// Only a lower bound is enforced here; an upper bound comes from whether the join
			// finds a row. With the target at rank 2, both ":puesto Ana 2" and ":puesto Ana 0" are
			// refused.
			if (Puesto < 1 || Puesto == Target.GetRoleplay().Empresa.Puesto)
			{
				Session.SendWhisper("El puesto no es valido o ya lo tiene este empleado.", 1);
				return;
			}

			// Blocks the calling thread for one second before the database read.
			Thread.Sleep(1000);

			using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
			{
				dbClient.SetQuery("SELECT a.*,b.* FROM rol_empresas AS a JOIN rol_empresas_puestos AS b ON (a.id = b.id_empleo) WHERE b.id_empleo = @empleo AND b.id_empleo_puesto = @empleopuesto");
				dbClient.AddParameter("empleo", Session.GetRoleplay().Empresa.Id);
				dbClient.AddParameter("empleopuesto", Puesto);
				System.Data.DataRow dr = dbClient.GetRow();

				// If no rank row matches, nothing changes and no message is sent, yet the cooldown
				// below is still set.
				if (dr != null)
				{
					// The target's Empresa reference is replaced by whatever CargarEmpresas builds
					// from the joined row, and is then saved.
					Target.GetRoleplay().Empresa = Target.GetRoleplay().CargarEmpresas(dr);
					Target.GetRoleplay().GuardarEstadoEmpleo();

					Juego.Chat(Session, "*cambio el puesto de " + Target.GetHabbo().Username + " a " + dr["puesto_nombre"] + "*", 23);
					Target.SendWhisper("Han cambiado tu puesto de empleo,", 1);
				}
			}

			Session.GetRoleplay().MultiplesColisiones["empleo_puesto"] = 15;
			Session.GetRoleplay().CheckingMultiCooldown = true;
		}
	}
}
