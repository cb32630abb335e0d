/*
 * Records a juror's guilty or innocent vote in Juego.JuradoCulpable or Juego.JuradoInocente, the
 * lists the verdict command counts and requires to be non-empty. The voter must be on
 * Juego.Jurado, have Jurado set and stand in Juego.SalaCorte, and each juror votes once across
 * both lists. A recorded vote adds 10 achievement points and starts a 15 cooldown.
 */
using Plus.HabboHotel.GameClients;
using System;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Rooms;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class VotarJuicioComando : IChatCommand
    {

		public string PermissionRequired
		{
			get { return "comando_corte_votar_juicio"; }
		}

		public string Parameters
		{
			get { return "%voto%"; }
		}

		public string Description
		{
			get { return "Votar si es culpable o inocente."; }
		}

		public void Execute(GameClient Session, Room Room, string[] Params)
		{
			// A wrong argument count returns with no whisper.
			if (Params.Length != 2)
				return;

            string Voto = Params.Length >= 1 ? Params[1] : "";

            if (!Juego.Juicio)
            {
                Session.SendWhisper("No se esta llevando a cabo ningun juicio actualmente");
                return;
            }

            // Being on the list is not enough: a juror still outside the court room is refused.
            if (!Juego.Jurado.Contains(Session) || Session.GetHabbo().CurrentRoomId != Juego.SalaCorte || !Session.GetRoleplay().Jurado)
            {
                Session.SendWhisper("No eres parte del jurado");
                return;
            }

            // Checking both lists stops a juror from voting twice or switching sides.
            if (Juego.JuradoCulpable.Contains(Session) || Juego.JuradoInocente.Contains(Session))
            {
                Session.SendWhisper("Ya haz dado tu voto");
                return;
            }

            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("votar_juicio")) { Session.GetRoleplay().MultiplesColisiones.Add("votar_juicio", 0); }
            if (Session.GetRoleplay().MultiplesColisiones["votar_juicio"] > 0) { Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["votar_juicio"] + "/15]"); return; }

            if (string.IsNullOrEmpty(Voto))
                return;

            // ToLower makes the vote case-insensitive. Any other word returns before the points
            // and cooldown.
            switch (Voto.ToLower())
            {
                case "culpable":
                    Juego.Chat(Session, "*Culpable*", 5);
                    Juego.JuradoCulpable.Add(Session);
                    // The count is read after Add, so the third guilty voter announces 3.
                    Juego.Chat(Session, Juego.JuradoCulpable.Count + " voto(s) culpable", 1);
                    break;

                case "inocente":
                    Juego.Chat(Session, "*Inocente*", 5);
                    Juego.JuradoInocente.Add(Session);
                    Juego.Chat(Session, Juego.JuradoInocente.Count + " voto(s) inocente", 1);
                    break;

                default:
                    Session.SendWhisper("Culpable o inocente, no hay más.");
                    return;
            }

            // Points and cooldown are applied only once a vote has been recorded.
            Session.GetHabbo().GetStats().AchievementPoints = checked(Session.GetHabbo().GetStats().AchievementPoints + 10);

            Session.GetRoleplay().MultiplesColisiones["votar_juicio"] = 15;
            Session.GetRoleplay().CheckingMultiCooldown = true;
		}
    }
}
