/*
 * Shows every row of rol_empresas, ordered by id, in a MOTD notification, then starts a 10-count
 * cooldown under the "empresas" key.
 */
using System.Data;
using System.Text;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
	class EmpresasComando : IChatCommand
	{
		public string PermissionRequired => "comando_empleos_empresas";

		public string Parameters => "";

		public string Description => "Ver todos los empleos.";

		public void Execute(GameClient Session, Room Room, string[] Params)
		{
			// The key is seeded with 0 on first use, so the read below always finds it.
			if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("empresas"))
				Session.GetRoleplay().MultiplesColisiones.Add("empresas", 0);

			if (Session.GetRoleplay().MultiplesColisiones["empresas"] > 0)
			{
				Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["empresas"] + "/10]", 1);
				return;
			}
			else
			{
				DataTable Trabajos = null;
				StringBuilder Lista = new StringBuilder();
				Lista.Append("-- Lista de Empresas --\n\n");

				using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
				{
					dbClient.SetQuery("SELECT `id`,`empresa`,`sala` FROM `rol_empresas` ORDER BY `id` ASC");
					Trabajos = dbClient.GetTable();

					foreach (DataRow lista in Trabajos.Rows)
					{
						// Each row becomes one line. A row with id 3, empresa Banco and sala 12
						// gives " - [3] Banco | Sala: 12".
						Lista.Append(" - [" + lista["id"] + "] " + lista["empresa"] + " | Sala: " + lista["sala"] + "\n");
					}
				}

				Session.SendPacket(new Plus.Communication.Packets.Outgoing.Notifications.MOTDNotificationComposer(Lista.ToString()));

				// The cooldown is set only after the list is sent, so an exception during the
				// query leaves it unarmed.
				Session.GetRoleplay().MultiplesColisiones["empresas"] = 10;
				Session.GetRoleplay().CheckingMultiCooldown = true;
			}
		}
	}
}
