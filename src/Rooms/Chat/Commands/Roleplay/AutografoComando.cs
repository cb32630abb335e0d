/*
 * Implements the :autografo chat command, an interaction in which the caller gives an autograph to
 * another player in the same room. Execute checks the argument, then a per-player cooldown stored
 * under the "interaccion" key of MultiplesColisiones, then whether the target is present and
 * whether they have blocked the caller. It posts an action line when the two players stand within
 * distance 1, and then starts a cooldown of 20.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using System;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    /// <summary>
    /// Class AutografoComando.
    /// </summary>
    class AutografoComando : IChatCommand
    {
        /// <summary>
        /// Gets the permission required.
        /// </summary>
        /// <value>The permission required.</value>
        public string PermissionRequired
        {
            get { return "comando_interacciones_autografo"; }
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
            get { return "Dar un autografo."; }
        }

        /// <summary>
        /// Executes the specified session.
        /// </summary>
        /// <param name="Session">The session.</param>
        /// <param name="Room">The room.</param>
        /// <param name="Params">The parameters.</param>
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Params[0] is the command word, so exactly one username must follow it.
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :autografo %usuario%", 1);
                return;
            }

            string User = ((Params.Length >= 1) ? Params[1] : "");

            if (string.IsNullOrEmpty(User))
            {
                Session.SendWhisper("No se encontro el usuario.", 1);
            }
            else
            {
                // The cooldown entry is created with 0 on first use, so the dictionary read on the
                // next line cannot fail for a new player.
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("interaccion"))
                {
                    Session.GetRoleplay().MultiplesColisiones.Add("interaccion", 0);
                }
                // Any value above 0 means the cooldown is still running. The whisper shows the
                // remaining value against the full 20.
                if (Session.GetRoleplay().MultiplesColisiones["interaccion"] > 0)
                {
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["interaccion"] + "/20]", 1);
                    return;
                }
                else
                {
                    GameClient Target = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(User);

                    // The target must be online, must not be the caller (compared by username) and
                    // must be in the same room id.
                    if (Target == null || Target.GetHabbo().Username == Session.GetHabbo().Username || Session.GetHabbo().CurrentRoomId != Target.GetHabbo().CurrentRoomId)
                    {
                        Session.SendWhisper("No se encontro el usuario o eres tu mismo.", 1);
                    }
                    else if (Target.GetRoleplay().Bloqueados.Contains(Session.GetHabbo().Id))
                    {
                        // The target's Bloqueados list holds the ids of players they have blocked.
                        // If the caller's id is in it, the interaction is refused.
                        Session.SendWhisper("No puedes interactuar con este usuario.", 1);
                    }
                    else
                    {
                        // Only the chat line depends on the players being within distance 1. The
                        // cooldown below starts either way, so an attempt made from too far away
                        // still costs 20.
                        if (Session.GetRoleplay().DistanciaUsuario(Session.GetRoleplay().GetRoomUser, Target.GetRoleplay().GetRoomUser, 1))
                        {
                            Juego.Chat(Session, "*le dio un autografo a " + Target.GetHabbo().Username + "*", 6);
                        }
                        Session.GetRoleplay().MultiplesColisiones["interaccion"] = 20;
                        // CheckingMultiCooldown is raised together with the counter, the same
                        // pairing every command here uses after setting a MultiplesColisiones
                        // entry.
                        Session.GetRoleplay().CheckingMultiCooldown = true;
                    }
                }
            }
        }
    }
}
