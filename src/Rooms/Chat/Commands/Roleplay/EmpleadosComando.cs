/*
 * Lists the co-workers currently on shift for a caller who has a company and is working. For each
 * company key, Juego.EmpleoPermiso decides whether the caller may see that group, and the matching
 * shared list in Juego is walked. Every granted list is appended to one text, so a caller who
 * passes several checks gets all those groups run together with no headings. The text is sent as a
 * room notification and an emote is chatted. The command sets no cooldown.
 */
using System.Text;
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Rooms;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
	class EmpleadosComando : IChatCommand
	{
		public string PermissionRequired => "comando_empleos_empleados";

		public string Parameters => "";

		public string Description => "Ver lista de empleados trabajando.";

		public void Execute(GameClient Session, Room Room, string[] Params)
		{
			if (Session.GetRoleplay().Empresa == null)
			{
				Session.SendWhisper("No eres miembro de ninguna empresa.", 1);
				return;
			}

			if (!Session.GetRoleplay().Trabajando)
			{
				Session.SendWhisper("Debes estar trabajando para hacer esto.", 1);
				return;
			}

			// Collects every line. Each entry has the form " - name(rank name)" followed by a
			// newline, so a worker Ana whose PuestoNombre is Cajero adds " - Ana(Cajero)".
			StringBuilder zarraza = new StringBuilder();

			if (Juego.EmpleoPermiso(Session, "armeria"))
			{
				// The Count guard only skips an empty loop, so an empty list adds nothing. A
				// caller whose only granted list is empty receives a notification with a blank
				// body.
				if (Juego.EmpArmeria.Count > 0)
				{
					foreach (GameClient turco in Juego.EmpArmeria)
					{
						// A listed client whose Empresa is null would throw NullReferenceException
						// here, so entries must keep a company while they are listed.
						zarraza.Append(" - " + turco.GetHabbo().Username + "(" + turco.GetRoleplay().Empresa.PuestoNombre + ")\n");
					}
				}
			}

			if (Juego.EmpleoPermiso(Session, "automotriz"))
			{
				if (Juego.EmpAutomotriz.Count > 0)
				{
					foreach (GameClient chino in Juego.EmpAutomotriz)
					{
						zarraza.Append(" - " + chino.GetHabbo().Username + "(" + chino.GetRoleplay().Empresa.PuestoNombre + ")\n");
					}
				}
			}

			if (Juego.EmpleoPermiso(Session, "banco"))
			{
				if (Juego.EmpBanco.Count > 0)
				{
					foreach (GameClient ruso in Juego.EmpBanco)
					{
						zarraza.Append(" - " + ruso.GetHabbo().Username + "(" + ruso.GetRoleplay().Empresa.PuestoNombre + ")\n");
					}
				}
			}

			// The "narco" permission key reads from EmpDealer. Unlike the other blocks, the key
			// and the list name differ.
			if (Juego.EmpleoPermiso(Session, "narco"))
			{
				if (Juego.EmpDealer.Count > 0)
				{
					foreach (GameClient vito in Juego.EmpDealer)
					{
						zarraza.Append(" - " + vito.GetHabbo().Username + "(" + vito.GetRoleplay().Empresa.PuestoNombre + ")\n");
					}
				}
			}

			if (Juego.EmpleoPermiso(Session, "herreria"))
			{
				if (Juego.EmpHerreria.Count > 0)
				{
					foreach (GameClient salvatore in Juego.EmpHerreria)
					{
						zarraza.Append(" - " + salvatore.GetHabbo().Username + "(" + salvatore.GetRoleplay().Empresa.PuestoNombre + ")\n");
					}
				}
			}

			// The hospital and paramedico checks are independent, so a caller granted both sees
			// the EmpHospital entries followed by the EmpParamedico entries.
			if (Juego.EmpleoPermiso(Session, "hospital"))
			{
				if (Juego.EmpHospital.Count > 0)
				{
					foreach (GameClient russo in Juego.EmpHospital)
					{
						zarraza.Append(" - " + russo.GetHabbo().Username + "(" + russo.GetRoleplay().Empresa.PuestoNombre + ")\n");
					}
				}
			}

			if (Juego.EmpleoPermiso(Session, "policia"))
			{
				if (Juego.EmpPolicia.Count > 0)
				{
					foreach (GameClient ortega in Juego.EmpPolicia)
					{
						zarraza.Append(" - " + ortega.GetHabbo().Username + "(" + ortega.GetRoleplay().Empresa.PuestoNombre + ")\n");
					}
				}
			}

			if (Juego.EmpleoPermiso(Session, "paramedico"))
			{
				// Only this block and the "aeropuerto" block write a placeholder for an empty
				// list. The placeholder has no trailing newline, so the first entry of any later
				// group follows it on the same line.
				if (Juego.EmpParamedico.Count == 0)
					zarraza.Append("No hay empleados trabajando");
				else
				{
					foreach (GameClient karate in Juego.EmpParamedico)
					{
						zarraza.Append(" - " + karate.GetHabbo().Username + "(" + karate.GetRoleplay().Empresa.PuestoNombre + ")\n");
					}
				}
			}

			if (Juego.EmpleoPermiso(Session, "taller"))
			{
				if (Juego.EmpTaller.Count > 0)
				{
					foreach (GameClient mexico in Juego.EmpTaller)
					{
						zarraza.Append(" - " + mexico.GetHabbo().Username + "(" + mexico.GetRoleplay().Empresa.PuestoNombre + ")\n");
					}
				}
			}

			if (Juego.EmpleoPermiso(Session, "aeropuerto"))
			{
				if (Juego.EmpAeropuerto.Count == 0)
					zarraza.Append("No hay empleados trabajando");
				else
				{
					foreach (GameClient prueba in Juego.EmpAeropuerto)
					{
						zarraza.Append(" - " + prueba.GetHabbo().Username + "(" + prueba.GetRoleplay().Empresa.PuestoNombre + ")\n");
					}
				}
			}

			if (Juego.EmpleoPermiso(Session, "farmacia"))
			{
				if (Juego.EmpFarmacia.Count > 0)
				{
					foreach (GameClient doctor in Juego.EmpFarmacia)
					{
						zarraza.Append(" - " + doctor.GetHabbo().Username + "(" + doctor.GetRoleplay().Empresa.PuestoNombre + ")\n");
					}
				}
			}

			if (Juego.EmpleoPermiso(Session, "swat"))
			{
				if (Juego.EmpSwat.Count > 0)
				{
					foreach (GameClient chimichangas in Juego.EmpSwat)
					{
						zarraza.Append(" - " + chimichangas.GetHabbo().Username + "(" + chimichangas.GetRoleplay().Empresa.PuestoNombre + ")\n");
					}
				}
			}

			if (Juego.EmpleoPermiso(Session, "corte"))
			{
				if (Juego.EmpCorte.Count > 0)
				{
					foreach (GameClient gayo in Juego.EmpCorte)
					{
						zarraza.Append(" - " + gayo.GetHabbo().Username + "(" + gayo.GetRoleplay().Empresa.PuestoNombre + ")\n");
					}
				}
			}

			if (Juego.EmpleoPermiso(Session, "transito"))
			{
				if (Juego.EmpTransito.Count > 0)
				{
					foreach (GameClient gay in Juego.EmpTransito)
					{
						zarraza.Append(" - " + gay.GetHabbo().Username + "(" + gay.GetRoleplay().Empresa.PuestoNombre + ")\n");
					}
				}
			}

			if (Juego.EmpleoPermiso(Session, "restaurante"))
			{
				if (Juego.EmpRestaurante.Count > 0)
				{
					foreach (GameClient gei in Juego.EmpRestaurante)
					{
						zarraza.Append(" - " + gei.GetHabbo().Username + "(" + gei.GetRoleplay().Empresa.PuestoNombre + ")\n");
					}
				}
			}

			Session.SendPacket(new RoomNotificationComposer("Empleados trabajando", zarraza.ToString(), ""));
			// The emote is sent after the list on every call that got this far, whether or not any
			// names were found.
			Juego.Chat(Session, "*comenzo a ver los empleados de su empresa*", 6);
		}
	}
}
