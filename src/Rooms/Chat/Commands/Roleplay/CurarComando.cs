/*
 * Implements the :curar chat command. A hospital worker on duty, or a holder of comandos_empresas,
 * heals an injured player while both are in the hospital room. Execute checks the job and room,
 * the argument, a cooldown of 5 under the "vida" key and the patient's state, then requires the
 * two players to be within distance 2. A successful heal marks the patient Curado, starts a "vida"
 * timer on them and may give the healer a random tip. The healer then receives statistics, an
 * achievement step, experience and achievement points, after which the cooldown starts.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using System;
using System.Drawing;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    /// <summary>
    /// Class CurarComando.
    /// </summary>
    class CurarComando : IChatCommand
    {
        /// <summary>
        /// Gets the permission required.
        /// </summary>
        /// <value>The permission required.</value>
        public string PermissionRequired
        {
            get { return "comando_hospital_curar"; }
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
            get { return "Curar a un usuario."; }
        }

        /// <summary>
        /// Executes the specified session.
        /// </summary>
        /// <param name="Session">The session.</param>
        /// <param name="Room">The room.</param>
        /// <param name="Params">The parameters.</param>
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // A caller with neither the comandos_empresas right nor a company is dropped silently.
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null) return;
            // Because && binds tighter than ||, the comandos_empresas right bypasses both the
            // hospital job check and the Trabajando check.
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || Juego.EmpleoPermiso(Session, "hospital") && Session.GetRoleplay().Trabajando)
            {
                // The caller must be in Juego.SalaHospital. The patient is found through the
                // caller's room, so a healed patient is in the hospital room too.
                if (Session.GetHabbo().CurrentRoomId != Juego.SalaHospital)
                {
                    Session.SendWhisper("No te encuentras en el hospital.", 1);
                    return;
                }
                if (Params.Length != 2)
                {
                    Session.SendWhisper("Uso del comando - :curar %usuario%", 1);
                    return;
                }

                string User = ((Params.Length >= 1) ? Params[1] : "");

                if (string.IsNullOrEmpty(User))
                {
                    Session.SendWhisper("No se encontro el usuario.", 1);
                }
                else
                {
                    // A missing "vida" entry is seeded with 0 so the read below cannot fail. This
                    // entry is the healer's own cooldown and is separate from the patient's "vida"
                    // timer created later.
                    if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("vida"))
                    {
                        Session.GetRoleplay().MultiplesColisiones.Add("vida", 0);
                    }
                    // A positive value blocks the command and is shown against the full 5.
                    if (Session.GetRoleplay().MultiplesColisiones["vida"] > 0)
                    {
                        Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["vida"] + "/5]", 1);
                        return;
                    }
                    else
                    {
                        GameClient UserSaport = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(User);
                        // Both room users come from the caller's current room. A missing user, or
                        // the same user twice, ends the command.
                        RoomUser vSession = Session.GetHabbo().CurrentRoom.GetRoomUserManager().GetRoomUserByHabbo(Session.GetHabbo().Username);
                        RoomUser vUserSaport = Session.GetHabbo().CurrentRoom.GetRoomUserManager().GetRoomUserByHabbo(User);
                        Random random = new Random();
                        // rnd lies in 1..49 because Next excludes its upper bound. It is drawn
                        // here but only read after a successful heal.
                        int rnd = random.Next(1, 50);
                        if (vSession == null || vUserSaport == null || vSession == vUserSaport)
                        {
                            Session.SendWhisper("No se encontro el usuario o eres tu mismo.", 1);
                            return;
                        }
                        else if (UserSaport.GetRoleplay().Curado || UserSaport.GetRoleplay().Muerto)
                        {
                            // A patient who is already Curado or is Muerto is refused.
                            Session.SendWhisper("El paciente ya esta siendo curado o esta muerto.", 1);
                            return;
                        }
                        else if (UserSaport.GetRoleplay().Vida >= UserSaport.GetRoleplay().VidaMaxima)
                        {
                            // A patient at or above VidaMaxima is not healed and no cooldown
                            // starts; only a chat line is posted.
                            Juego.Chat(Session, "*intento curar a " + UserSaport.GetHabbo().Username + " pero esta perfectamente sano*", 11);
                            return;
                        }
                        else
                        {
                            Point MyPoint2D = new Point(vSession.X, vSession.Y);
                            Point OtherPoint2D = new Point(vUserSaport.X, vUserSaport.Y);
                            // The distance uses the two RoomUsers' X and Y. Beyond 2, the healer
                            // is told to stand next to the patient and receives no reward and no
                            // cooldown.
                            double Distance = Juego.GetDistanceBetweenPoints2D(MyPoint2D, OtherPoint2D);
                            if (Distance <= 2)
                            {
                                //Chat
                                Juego.Chat(Session, "*mejoro la salud de " + UserSaport.GetHabbo().Username + "*", 4);

                                // Curado is set before the timer is created. While it stays true,
                                // a repeated :curar on the same patient is refused by the check
                                // above.
                                UserSaport.GetRoleplay().Curado = true;
                                // CrearTiempo registers a timer named "vida" with the value 1000
                                // and false on the patient's AdmTiempos. What happens when it runs
                                // out is decided there.
                                UserSaport.GetRoleplay().AdmTiempos.CrearTiempo("vida", 1000, false);
                                // rnd values 26..29 are 4 of 49, about 8%. The tip Valor is then
                                // 5..99; for example, 40 adds 40 credits to the healer and sends
                                // the new balance.
                                if (rnd >= 26 && rnd <= 29)
                                {
                                    int Valor = random.Next(5, 100);
                                    Session.GetHabbo().Credits = Session.GetHabbo().Credits += Valor;
                                    Session.SendPacket(new Plus.Communication.Packets.Outgoing.Inventory.Purse.CreditBalanceComposer(Session.GetHabbo().Credits));
                                    Juego.Chat(UserSaport, "*gracias " + Session.GetHabbo().Username + ", toma " + Valor + " billetes*", 6);
                                }
                                // Each successful heal adds 1 to the healer's Curados total and
                                // weekly count, and advances ACH_Curados by 1.
                                Session.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.Curados, 1);
                                Session.GetRoleplay().AgregarSemanal(Rol.TipoSemanales.Curados, 1);
                                //Logro
                                PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session, "ACH_Curados", 1);

                                //Experiencia
                                NivelesRol.darExperiencia(Session, 10);
                            }
                            else
                            {
                                Session.SendWhisper("Debes estar junto al paciente", 1);
                                return;
                            }
                            // This is reached only after a successful heal, because the distance
                            // failure returns first. The cooldown of 5 then starts.
                            Session.GetHabbo().GetStats().AchievementPoints += 5;

                            Session.GetRoleplay().MultiplesColisiones["vida"] = 5;
                            Session.GetRoleplay().CheckingMultiCooldown = true;
                        }
                    }
                }
            }
        }
    }
}
