/*
 * Closes the trial held in Juego's shared state with the caller's verdict and sentence, after
 * jurors have joined and voted through the jury and voting commands. A guilty verdict re-arrests
 * the defendant, restarts the "prision" timer with the sentence and sends them to
 * Juego.SalaPrision. An innocent verdict clears the arrest and its length. Both verdicts then
 * reset the same shared state: the defendant, the Juicio flag, each juror's Jurado flag, the jury
 * list and both vote lists, so the next trial and its jury start empty.
 */
using Plus.HabboHotel.GameClients;
using System;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Tiempos;
using Plus.HabboHotel.Rooms;
using System.Threading;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class DecisionJuicioComando : IChatCommand
    {
		public string PermissionRequired
		{
			get { return "comando_corte_decision_juicio"; }
		}

		public string Parameters
		{
			get { return "%decision% %sentencia%"; }
		}

		public string Description
		{
			get { return "Decision final del juicio."; }
		}

		public void Execute(GameClient Session, Room Room, string[] Params)
		{
            // Callers with the "comandos_empresas" right pass both checks. Others need an Empresa
            // here and, below, the "corte" employment while Trabajando is true. Failing either
            // check returns without any whisper.
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || Session.GetRoleplay().Empresa != null)
            {
                if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || (Juego.EmpleoPermiso(Session, "corte") && Session.GetRoleplay().Trabajando))
                {

                    // Params[1] is the verdict and Params[2] the sentence, so any other count gets
                    // the usage line.
                    if (Params.Length != 3) { Session.SendWhisper(":decisionjuicio %decision% %sentencia%"); return; }

                    string Decision = Params.Length >= 1 ? Params[1] : "";
                    // A non-numeric sentence gets the usage line here, before any trial check runs.
                    int Sentencia;
                    if (!int.TryParse(Params[2], out Sentencia)) { Session.SendWhisper(":decisionjuicio %decision% %sentencia%"); return; }

                    if (!Juego.Juicio)
                    {
                        Session.SendWhisper("No se esta llevando a cabo ningun juicio actualmente");
                        return;
                    }

                    if (Session.GetHabbo().CurrentRoomId != Juego.SalaCorte)
                    {
                        Session.SendWhisper("No estas en el jurado");
                        return;
                    }

                    // One vote of either kind is enough, e.g. one guilty and zero innocent. The
                    // tally never picks the verdict, which comes only from the caller's word.
                    if (Juego.JuradoCulpable.Count < 1 && Juego.JuradoInocente.Count < 1)
                    {
                        Session.SendWhisper("Espera a que el jurado vote para tomar una decisión");
                        return;
                    }

                    if (string.IsNullOrEmpty(Decision))
                        return;

                    // A stored arrest length above 1 replaces the typed sentence: typed 10 with a
                    // stored 30 gives 30, while a stored 0 or 1 keeps 10.
                    if (Juego.JugadorEnJuicio.GetRoleplay().ArrestadoDurante > 1)
                        Sentencia = Juego.JugadorEnJuicio.GetRoleplay().ArrestadoDurante;

                    // ToLower makes the verdict case-insensitive. Any other word only whispers and
                    // leaves the trial and its votes in place.
                    switch (Decision.ToLower())
                    {
                        case "culpable":

                            Juego.Chat(Session, "*Tome la decisión de que el acusado " + Juego.JugadorEnJuicio.GetHabbo().Username + " es culpable con " + Juego.JuradoCulpable.Count + " voto(s) a favor y " + Juego.JuradoInocente.Count + " en contra*", 7);
                            Thread.Sleep(500);
                            Juego.JugadorEnJuicio.GetRoleplay().Arrestado = true;
                            Juego.Chat(Session, "*Este juicio termino, todos pueden retirarse*", 6);

                            // El culpable vuelve a la prisión a cumplir la sentencia.
                            TiempoRol Prision;
                            // Ending any running "prision" timer first leaves a single timer,
                            // created after ArrestadoDurante holds the sentence.
                            if (Juego.JugadorEnJuicio.GetRoleplay().AdmTiempos.TiemposActivos.TryGetValue("prision", out Prision))
                                Prision.Finalizar();
                            Juego.JugadorEnJuicio.GetRoleplay().ArrestadoDurante = Sentencia;
                            Juego.JugadorEnJuicio.GetRoleplay().AdmTiempos.CrearTiempo("prision", 1000);
                            Juego.EnviarUsuario(Juego.JugadorEnJuicio, Juego.SalaPrision);

                            Juego.JugadorEnJuicio.GetRoleplay().EnJuicio = false;
                            // EnJuicio must be cleared on the line before, since once
                            // JugadorEnJuicio is null the defendant can no longer be reached
                            // through Juego.
                            Juego.JugadorEnJuicio = null;
                            Juego.Juicio = false;

                            // Clearing each juror's flag before emptying the list lets them join a
                            // later jury, which the jury command refuses while the flag is set.
                            foreach (GameClient Jurado in Juego.Jurado)
                            {
                                Jurado.GetRoleplay().Jurado = false;
                            }

                            Juego.Jurado.Clear();
                            Juego.JuradoCulpable.Clear();
                            Juego.JuradoInocente.Clear();

                            break;
                        case "inocente":

                            Juego.Chat(Session, "*Tome la decisión de que el acusado " + Juego.JugadorEnJuicio.GetHabbo().Username + " es inocente con " + Juego.JuradoCulpable.Count + " voto(s) a favor y " + Juego.JuradoInocente.Count + " en contra*", 7);
                            Juego.JugadorEnJuicio.GetRoleplay().Arrestado = false;
                            // Zeroing the stored length means a later guilty verdict against this
                            // user falls back to the typed sentence.
                            Juego.JugadorEnJuicio.GetRoleplay().ArrestadoDurante = 0;
                            Juego.Chat(Session, "*Este juicio termino, todos pueden retirarse*", 6);

                            Juego.JugadorEnJuicio.GetRoleplay().EnJuicio = false;
                            Juego.JugadorEnJuicio = null;
                            Juego.Juicio = false;

                            foreach (GameClient Jurado in Juego.Jurado)
                            {
                                Jurado.GetRoleplay().Jurado = false;
                            }

                            Juego.Jurado.Clear();
                            Juego.JuradoCulpable.Clear();
                            Juego.JuradoInocente.Clear();

                            break;

                        default:

                            Session.SendWhisper("Culpable o inocente, no hay más.");

                            break;
                    }
                }
            }
		}
    }
}
