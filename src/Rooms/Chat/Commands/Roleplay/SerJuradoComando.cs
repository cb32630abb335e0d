/*
 * Lets a caller join the jury of the running trial. A caller who is not arrested, wanted, working,
 * frozen or dead is added to Juego.Jurado until Juego.CantidadJurado is reached, gets Jurado and
 * EnTransporte set, and is sent to Juego.SalaCorte when elsewhere. Jurors then vote with the
 * voting command, and the verdict command clears the list and the flags.
 */
using Plus.HabboHotel.GameClients;
using System;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Rooms;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class SerJuradoComando : IChatCommand
    {
		public string PermissionRequired
		{
			get { return "comando_corte_ser_jurado"; }
		}

		public string Parameters
		{
			get { return ""; }
		}

		public string Description
		{
			get { return "Aceptar invitación del jurado."; }
		}

		public void Execute(GameClient Session, Room Room, string[] Params)
		{
            if (!Juego.Juicio)
            {
                Session.SendWhisper("No se esta llevando a cabo ningun juicio actualmente");
                return;
            }

            if (Session.GetRoleplay().Arrestado || Session.GetRoleplay().Buscado || Session.GetRoleplay().Trabajando || Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Muerto)
            {
                Session.SendWhisper("No estas invitado a ser parte del jurado");
                return;
            }

            // Both the list and the flag are checked, so either one alone keeps a juror from
            // joining twice.
            if (Juego.Jurado.Contains(Session) || Session.GetRoleplay().Jurado)
            {
                Session.SendWhisper("Ya eres parte del jurado");
                return;
            }

            // E.g. with CantidadJurado at 5, the fifth joiner is accepted at Count 4 and the sixth
            // is refused.
            if (Juego.Jurado.Count >= Juego.CantidadJurado)
            {
                Session.SendWhisper("El jurado ya esta completo, gracias por tu interes");
                return;
            }

            // The 15 cooldown is set only on a join. Until the verdict clears Jurado, the check
            // above refuses a rejoin anyway.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("jurado")) { Session.GetRoleplay().MultiplesColisiones.Add("jurado", 0); }
            if (Session.GetRoleplay().MultiplesColisiones["jurado"] > 0) { Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["jurado"] + "/15]"); return; }


            Juego.Chat(Session, "*Acepto la invitación para ser parte del jurado*", 5);
            Juego.Jurado.Add(Session);
            Session.GetRoleplay().Jurado = true;
            Session.GetRoleplay().EnTransporte = true;

            if (Session.GetHabbo().CurrentRoomId != Juego.SalaCorte)
                Juego.EnviarUsuario(Session, Juego.SalaCorte, "");

            Session.GetRoleplay().MultiplesColisiones["jurado"] = 15;
            Session.GetRoleplay().CheckingMultiCooldown = true;

		}
    }
}
