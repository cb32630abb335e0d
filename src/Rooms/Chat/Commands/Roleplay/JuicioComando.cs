/*
 * Implements the :juicio chat command, by which a court worker on duty, or a holder of
 * comandos_empresas, summons an arrested player to trial. The global Juego.Juicio flag lets only
 * one trial run at a time, and the defendant is recorded in Juego.JugadorEnJuicio. After the
 * checks, the command invites the jury, flags the target EnJuicio and EnPatrulla, notifies them
 * and moves them to Juego.SalaCorte. It then starts a cooldown of 25 under the "juicio" key.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    /// <summary>
    /// Class JuicioComando.
    /// </summary>
    class JuicioComando : IChatCommand
    {
        /// <summary>
        /// Gets the permission required.
        /// </summary>
        /// <value>The permission required.</value>
        public string PermissionRequired
        {
            get { return "comando_corte_juicio"; }
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public string Parameters
        {
            get { return "%usuario%"; }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return "Mandar a juicio a un usuario."; }
        }

        /// <summary>
        /// Executes the specified session.
        /// </summary>
        /// <param name="Session">The session.</param>
        /// <param name="Room">The room.</param>
        /// <param name="Params">The parameters.</param>
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null) return;
            // Because && binds tighter than ||, the comandos_empresas right alone is enough.
            // Otherwise the caller needs the corte job permission and must be working.
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || Juego.EmpleoPermiso(Session, "corte") && Session.GetRoleplay().Trabajando)
            {
                if (Params.Length != 2)
                {
                    Session.SendWhisper(":juicio %usuario%");
                    return;
                }

                string User = ((Params.Length >= 1) ? Params[1] : "");

                // An empty name ends the command without a whisper, as an unknown target or a
                // self-target does further down.
                if (string.IsNullOrEmpty(User))
                    return;

                // The cooldown entry is seeded with 0 on first use so the read below cannot fail.
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("juicio"))
                {
                    Session.GetRoleplay().MultiplesColisiones.Add("juicio", 0);
                }
                if (Session.GetRoleplay().MultiplesColisiones["juicio"] > 0)
                {
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["juicio"] + "/25]");
                    return;
                }
                else
                {
                    GameClient Target = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(User);

                    // A self-target is detected by comparing the Habbo object references of the
                    // two clients.
                    if (Target == null || Target.GetHabbo() == Session.GetHabbo())
                        return;
                    else
                    {
                        // Juego.Juicio is global, so a trial started by any court worker blocks
                        // every other summons until the flag is set back to false.
                        if (Juego.Juicio)
                        {
                            Session.SendWhisper("Ya hay un juicion en proceso actualmente");
                            return;
                        }
                        else if (!Target.GetRoleplay().Arrestado || Target.GetRoleplay().EnJuicio == true || Target.GetRoleplay().Fugado == true)
                        {
                            // The target must be Arrestado and must be neither already EnJuicio
                            // nor Fugado.
                            Session.SendWhisper("El usuario no esta arrestado o ya esta en juicio");
                            return;
                        }

                        Juego.Chat(Session, "*Cito a " + Target.GetHabbo().Username + " ante el jurado*", 5);

                        // The jury invitation is sent first. Both global values are written before
                        // the target is moved.
                        PlusEnvironment.GetGame().GetClientManager().JuradoInvitacion();
                        Juego.Juicio = true;
                        Juego.JugadorEnJuicio = Target;

                        // EnJuicio is the flag the check above reads, so it prevents a second
                        // summons of the same player.
                        Target.GetRoleplay().EnJuicio = true;
                        Target.GetRoleplay().EnPatrulla = true;
                        Target.SendNotification("Fuiste solicitado en la corte.");

                        Juego.EnviarUsuario(Target, Juego.SalaCorte, "");

                        // The cooldown is set only after a successful summons; every refusal above
                        // returns before reaching it.
                        Session.GetRoleplay().MultiplesColisiones["juicio"] = 25;
                        Session.GetRoleplay().CheckingMultiCooldown = true;
                    }
                }
            }
        }
    }
}
