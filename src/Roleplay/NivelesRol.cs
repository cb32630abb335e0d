/*
 * Tracks three kinds of progression using cumulative experience thresholds: the player's own
 * level, the level of the player's mafia, and the strength or defence training level. Each dar*
 * method adds experience to a counter on the session's roleplay data. It then asks the matching
 * SubirNivel* check whether the next threshold is reached, and if so raises the level by one and
 * announces it. The checks must run after the experience is added, because they read the updated
 * counter. Every method wraps its work in a try/catch that swallows exceptions, so a failure ends
 * silently or returns false.
 */
using System;
using System.Collections.Generic;
using Plus.HabboHotel.GameClients;
using Plus.Sockets;
using Plus.Sockets.Eventos;
using Plus.HabboHotel.Roleplay.Mafias;

namespace Plus.HabboHotel.Roleplay
{
    public static class NivelesRol
    {
        /// <summary>
        /// Each key is a player level and each value is the total experience needed to have it.
        /// Level 1 needs 0, and the table stops at 25, which is also the cap SubirNivel enforces.
        /// </summary>
        public static readonly Dictionary<int, int> niveles = new Dictionary<int, int>() {
            {1, 0},
            {2, 250},
            {3, 800},
            {4, 2000},
            {5, 3300},
            {6, 5000},
            {7, 9300},
            {8, 12670},
            {9, 16000},
            {10, 20000},
            {11, 30000},
            {12, 40000},
            {13, 50000},
            {14, 60000},
            {15, 70000},
            {16, 80000},
            {17, 90000},
            {18, 100000},
            {19, 120000},
            {20, 140000},
            {21, 160000},
            {22, 180000},
            {23, 200000},
            {24, 220000},
            {25, 250000}
        };

        /// <summary>
        /// Mafia thresholds by level, read by SubirNivelMafia with a cap at 10. Going from level 9
        /// to 10 needs 400000 total experience.
        /// </summary>
        public static readonly Dictionary<int, int> NivelesMafia = new Dictionary<int, int>() {
            {1,0},
            {2,100},
            {3,500},
            {4,2500},
            {5,5000},
            {6,7500},
            {7,12000},
            {8,18000},
            {9,27000},
            {10,400000}
        };

        /// <summary>
        /// Thresholds shared by the strength and defence counters, read by SubirNivelEntrenamiento
        /// with a cap at level 10.
        /// </summary>
        public static readonly Dictionary<int, int> NivelesEntrenamiento = new Dictionary<int, int>() {
            {1,0},
            {2,100},
            {3,300},
            {4,600},
            {5,1000},
            {6,1500},
            {7,2200},
            {8,3000},
            {9,3700},
            {10,5500}
        };

        /// <summary>
        /// Adds Experiencia to the player's total. When SubirNivel reports the next threshold met,
        /// it raises the level by exactly one and grants 1000 achievement points. A surplus
        /// covering several thresholds is handled one level per later call. Example: a level 2
        /// player with 790 who gains the default 10 reaches 800, which equals niveles[3], so the
        /// player becomes level 3.
        /// </summary>
        public static void darExperiencia(GameClient Session, int Experiencia = 10)
        {
            try
            {
                if (Session != null)
                {
                    Session.GetRoleplay().Experiencia += Experiencia;
                    if (SubirNivel(Session))
                    {
                        Session.GetRoleplay().Nivel += 1;
                        Session.GetHabbo().GetStats().AchievementPoints += 1000;
                        Juego.Chat(Session, "*subio su nivel de jugador a " + Session.GetRoleplay().Nivel + "*", 26);
                        // The stats event is pushed on both branches when SocketsBarras is on, so
                        // the client bar shows the new experience even without a level-up.
                        if (Session.GetRoleplay().SocketsBarras)
                            WebSockets.EnviarEventoID("estadisticas:" + EstadisticasUsuario.DevolverEstadisticasUsuario(Session), Session.GetHabbo().Id);
                    }
                    else
                    {
                        if (Session.GetRoleplay().SocketsBarras)
                            WebSockets.EnviarEventoID("estadisticas:" + EstadisticasUsuario.DevolverEstadisticasUsuario(Session), Session.GetHabbo().Id);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Adds random experience to the counter named by TipoEntrenamiento. Any other training
        /// type changes nothing.
        /// </summary>
        public static void darExperienciaEntrenamiento(GameClient Session)
        {
            Random random = new Random();
            // The upper bound of Next is exclusive, so each call adds 50 to 79 experience. Going
            // from level 1 to 2 at 100 therefore takes at least two calls.
            int numero = random.Next(50, 80);

            try
            {
                if (Session != null)
                {
                    if (Session.GetRoleplay().TipoEntrenamiento == Rol.TiposEntrenamiento.Fuerza)
                    {
                        Session.GetRoleplay().FuerzaExperiencia += numero;
                        // SubirNivelEntrenamiento picks its counter from the same
                        // TipoEntrenamiento, so it checks the strength experience that was just
                        // raised.
                        if (SubirNivelEntrenamiento(Session))
                        {
                            Session.GetRoleplay().FuerzaNivel += 1;
                            Juego.Chat(Session, "*subio su nivel de fuerza a " + Session.GetRoleplay().FuerzaNivel + "*", 26);
                            Session.GetHabbo().GetStats().AchievementPoints += 250;
                        }
                    }
                    else if (Session.GetRoleplay().TipoEntrenamiento == Rol.TiposEntrenamiento.Defensa)
                    {
                        Session.GetRoleplay().DefensaExperiencia += numero;
                        if (SubirNivelEntrenamiento(Session))
                        {
                            Session.GetRoleplay().DefensaNivel += 1;
                            Session.GetHabbo().GetStats().AchievementPoints += 250;
                            // Each defence level adds 10 to VidaMaxima, and the whisper that
                            // follows reports the new value.
                            Session.GetRoleplay().VidaMaxima += 10;
                            Juego.Chat(Session, "*subio su nivel de defensa a " + Session.GetRoleplay().DefensaNivel + "*", 26);
                            Session.SendWhisper("Ahora tu vida maxima es " + Session.GetRoleplay().VidaMaxima, 0);
                        }
                    }

                }
            }
            catch { }
        }

        /// <summary>
        /// Does nothing when the player has no mafia. A level-up is announced in chat and to the
        /// mafia through RadioMafia, while an ordinary gain only whispers the amount to the player
        /// who earned it.
        /// </summary>
        public static void darExperienciaMafia(GameClient Session, int Experiencia = 5)
        {
            try
            {
                if (Session != null)
                {
                    if (Session.GetRoleplay().MiMafia != null)
                    {
                        Session.GetRoleplay().MiMafia.Experiencia += Experiencia;
                        if (SubirNivelMafia(Session))
                        {
                            Session.GetRoleplay().MiMafia.Nivel += 1;
                            Juego.Chat(Session, "*su mafia " + Session.GetRoleplay().MiMafia.Nombre + " a subido de nivel al " + Session.GetRoleplay().MiMafia.Nivel + "*", 6);
                            PlusEnvironment.GetGame().GetClientManager().RadioMafia(Session, "La mafia acaba de subir al nivel " + Session.GetRoleplay().MiMafia.Nivel, Session.GetRoleplay().MiMafia.Id);
                        }
                        else
                            Session.SendWhisper("Conseguiste " + Experiencia + " de experiencia para tu mafia.", 1);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns true when the player is below level 25 and Experiencia has reached the threshold
        /// for Nivel + 1. It only checks and never changes state. A level with no key in niveles
        /// throws, and the catch reports that as false.
        /// </summary>
        public static bool SubirNivel(GameClient Session)
        {
            try
            {
                if (Session != null)
                {
                    int Experiencia = Session.GetRoleplay().Experiencia;
                    int Nivel = Session.GetRoleplay().Nivel;

                    if (Nivel < 25)
                    {
                        if (Experiencia >= niveles[Nivel + 1])
                        {
                            return true;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Makes the same check against NivelesMafia, with a cap at level 10.
        /// </summary>
        public static bool SubirNivelMafia(GameClient Session)
        {
            try
            {
                if (Session != null)
                {
                    // These reads come before the null test on MiMafia, so for a player without a
                    // mafia the method ends in the catch and returns false.
                    int Experiencia = Session.GetRoleplay().MiMafia.Experiencia;
                    int Nivel = Session.GetRoleplay().MiMafia.Nivel;

                    if (Session.GetRoleplay().MiMafia != null)
                    {
                        if (Nivel < 10)
                        {
                            if (Experiencia >= NivelesMafia[Nivel + 1])
                            {
                                return true;
                            }
                            else
                                return false;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Chooses the strength or defence experience and level by TipoEntrenamiento and compares
        /// them against NivelesEntrenamiento, with a cap at 10. Any other training type returns
        /// false.
        /// </summary>
        public static bool SubirNivelEntrenamiento(GameClient Session)
        {
            try
            {
                if (Session != null)
                {
                    if (Session.GetRoleplay().TipoEntrenamiento == Rol.TiposEntrenamiento.Fuerza)
                    {
                        int Experiencia = Session.GetRoleplay().FuerzaExperiencia;
                        int Nivel = Session.GetRoleplay().FuerzaNivel;

                        if (Nivel < 10)
                        {
                            if (Experiencia >= NivelesEntrenamiento[Nivel + 1])
                            {
                                return true;
                            }
                            else
                                return false;
                        }
                        else
                            return false;
                    }
                    else if (Session.GetRoleplay().TipoEntrenamiento == Rol.TiposEntrenamiento.Defensa)
                    {
                        int Experiencia = Session.GetRoleplay().DefensaExperiencia;
                        int Nivel = Session.GetRoleplay().DefensaNivel;

                        if (Nivel < 10)
                        {
                            if (Experiencia >= NivelesEntrenamiento[Nivel + 1])
                            {
                                return true;
                            }
                            else
                                return false;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }
    }
}
