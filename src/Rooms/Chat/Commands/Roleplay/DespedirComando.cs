/*
 * Fires an employee through a chat command, for callers holding the "comandos_empresas" right or
 * whose own Empresa is flagged Gerente. An online target is edited in memory and saved with
 * GuardarEstadoEmpleo. An offline target is found by username in users, checked against
 * rol_usuarios, and reset by direct UPDATE statements. Both paths share one cooldown counter under
 * the "despedir" key of MultiplesColisiones, which is armed at the end of the command, so every
 * early return leaves it untouched.
 */
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using System;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
	class DespedirComando : IChatCommand
	{
		public string PermissionRequired => "comando_trabajo_despedir";

		public string Parameters => "%usuario%";

		public string Description => "Despedir del trabajo.";

		public void Execute(GameClient Session, Room Room, string[] Params)
		{
			GameClient Target = null;

			// Callers with neither the right nor any company stop here without a message. An
			// employee who is not Gerente passes this check but fails the next one, also silently.
			if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null)
				return;

			if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || (Session.GetRoleplay().Empresa != null && Session.GetRoleplay().Empresa.Gerente))
			{
				if (Params.Length != 2)
				{
					Session.SendWhisper("Uso del comando - :despedir %usuario%", 1);
					return;
				}

				// The key is created with 0 on first use, so the indexer reads below always find
				// it. A positive value means the command is still cooling down, and it is shown
				// against its starting value of 15.
				if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("despedir"))
					Session.GetRoleplay().MultiplesColisiones.Add("despedir", 0);

				if (Session.GetRoleplay().MultiplesColisiones["despedir"] > 0)
				{
					Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["despedir"] + "/15]", 1);
					return;
				}

				string Usuario = Params.Length >= 1 ? Params[1] : string.Empty;
				if (string.IsNullOrEmpty(Usuario))
				{
					Session.SendWhisper("El usuario no es valido.", 1);
					return;
				}

				Target = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Usuario);

				if (Target != null)
				{
					if (Target.GetRoleplay().Empresa == null)
					{
						Session.SendWhisper("El usuario no tiene empleo.", 1);
						return;
					}

					// Holding the right skips both ownership checks, so such callers can fire
					// anyone with a job, managers included.
					if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas"))
					{
						if (Target.GetRoleplay().Empresa.Id != Session.GetRoleplay().Empresa.Id)
						{
							Session.SendWhisper("El usuario no trabaja para ti.", 1);
							return;
						}

						if (Target.GetRoleplay().Empresa.Gerente)
						{
							Session.SendWhisper("El usuario también es gerente.", 1);
							return;
						}
					}

					// An employee on shift is taken off it and the shift time is cleared before
					// the company is removed.
					if (Target.GetRoleplay().Trabajando)
					{
						Target.GetRoleplay().Trabajando = false;
						Target.GetRoleplay().TrabajoTiempo = 0;
					}

					Juego.Chat(Session, "*despidio a " + Target.GetHabbo().Username + " de su empleo*", 3);
					Target.SendWhisper("Acabas de ser despedido de tu empleo.", 1);
					// Turnos is zeroed along with the company, just as the offline path resets
					// turnos in rol_estadisticas.
					Target.GetRoleplay().Turnos = 0;
					Target.GetRoleplay().Empresa = null;
					Target.GetRoleplay().GuardarEstadoEmpleo();
				}
				else
				{
					// No online client has that username, so the stored record is changed instead.
					using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
					{
						dbClient.SetQuery("SELECT `id` FROM users WHERE `username` = @usuario");
						dbClient.AddParameter("usuario", Usuario);
						System.Data.DataRow uid = dbClient.GetRow();
						System.Data.DataRow rl = null;

						if (uid != null)
						{
							dbClient.SetQuery("SELECT `id_empleo`,`id_empleo_puesto` FROM rol_usuarios WHERE `id` = @usuarioid");
							dbClient.AddParameter("usuarioid", Convert.ToInt32(uid["id"]));
							rl = dbClient.GetRow();
						}

						if (uid != null && rl != null)
						{
							// Offline targets are compared by rank number rather than by the
							// Gerente flag. With the caller at Puesto 3, a target whose
							// id_empleo_puesto is 3 or higher is refused, and one at 2 is allowed.
							if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas"))
							{
								if (Convert.ToInt32(rl["id_empleo"]) != Session.GetRoleplay().Empresa.Id)
								{
									Session.SendWhisper("El usuario no trabaja para ti.", 1);
									return;
								}

								if (Convert.ToInt32(rl["id_empleo_puesto"]) >= Session.GetRoleplay().Empresa.Puesto)
								{
									Session.SendWhisper("El usuario tiene el mismo o mayor puesto que tu.", 1);
									return;
								}
							}

							dbClient.SetQuery("UPDATE `rol_usuarios` SET `id_empleo` = '0', `id_empleo_puesto` = '0' WHERE `id` = @usuarioid");
							dbClient.AddParameter("usuarioid", Convert.ToInt32(uid["id"]));
							dbClient.RunQuery();

							dbClient.SetQuery("UPDATE `rol_estadisticas` SET `turnos` = '0' WHERE `id` = @usuarioid");
							dbClient.AddParameter("usuarioid", Convert.ToInt32(uid["id"]));
							dbClient.RunQuery();

							// The offline emote uses the typed username, since no Habbo object
							// exists for the target.
							Juego.Chat(Session, "*despidio a " + Usuario + " del empleo*", 3);
						}
						else Session.SendWhisper("No se encontro el usuario.", 1);
					}
				}

				// This line is reached after either path, including the not-found whisper, so an
				// unknown username still starts the 15-count cooldown.
				Session.GetRoleplay().MultiplesColisiones["despedir"] = 15;
				Session.GetRoleplay().CheckingMultiCooldown = true;
			}
		}
	}
}
