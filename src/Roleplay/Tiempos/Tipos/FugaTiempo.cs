/*
 * Runs a prison-escape countdown as a roleplay timer. The constructor sets 180000 ms remaining.
 * Each Execute call rechecks the shared escape state in Juego, aborts if a condition fails, and
 * otherwise takes 1000 ms off. Every 60 calls it warns both players and the police radio. When
 * time runs out it marks the prisoner as escaped and clears the shared fields.
 */
using System;
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    /// <summary>
    /// Fuga de prisión: corre en la sesión del segundo de la pareja (prisionero y ayudante) y, tras
    /// tres minutos con los dos en la prisión, deja fugado al prisionero. La policía la corta al
    /// paralizar, esposar o arrestar a uno de ellos, que apaga Juego.Fuga.
    /// </summary>
    public class FugaTiempo : TiempoRol
    {
        public FugaTiempo(string Tipo, GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            // Sets the 180000 ms (three-minute) budget after the base constructor, so this value
            // replaces whatever the base assigned.
            TiempoRestante = 180000;
        }

        public override void Execute()
        {
            try
            {
                if (Client == null || Client.GetHabbo() == null || Client.GetRoleplay() == null)
                {
                    Finalizar();
                    return;
                }
                // With no room user, the call returns before counting, so the countdown pauses
                // rather than ends.
                if (Client.GetRoomUser() == null)
                    return;

                GameClient Prisionero = Juego.FugaUsuario;
                GameClient Ayudante = Juego.FugaAyudante;
                // Aborts if the escape flag is off, either player is missing, dead or outside
                // SalaPrision, the prisoner is no longer arrested, or fewer police than
                // PoliciasFuga are on duty.
                if (!Juego.Fuga || Prisionero == null || Ayudante == null || Prisionero.GetRoleplay() == null || Ayudante.GetRoleplay() == null ||
                    Prisionero.GetHabbo().CurrentRoomId != Juego.SalaPrision || Ayudante.GetHabbo().CurrentRoomId != Juego.SalaPrision ||
                    !Prisionero.GetRoleplay().Arrestado || Prisionero.GetRoleplay().Muerto || Ayudante.GetRoleplay().Muerto || Juego.EmpPolicia.Count < Juego.PoliciasFuga)
                {
                    Juego.Chat(Client, "*dejo de intentar la fuga*", 3);
                    Juego.Fuga = false;
                    Juego.FugaUsuario = null;
                    Juego.FugaAyudante = null;
                    Finalizar();
                    return;
                }

                // TiempoCuenta counts calls since the last warning; each call is treated as one
                // second.
                TiempoCuenta++;
                TiempoRestante -= 1000;
                if (TiempoRestante > 0)
                {
                    // After 60 calls TiempoRestante is 120000, and integer division reports 2
                    // minutes; after 120 calls it reports 1. At 180 calls it reaches 0 and the
                    // success path runs instead of a warning.
                    if (TiempoCuenta == 60)
                    {
                        Juego.Chat(Client, "*sigue perforando el muro de la prision*", 7);
                        Prisionero.SendWhisper("Te restan " + (TiempoRestante / 60000) + " minuto(s) para completar la fuga.", 1);
                        Ayudante.SendWhisper("Te restan " + (TiempoRestante / 60000) + " minuto(s) para completar la fuga.", 1);
                        PlusEnvironment.GetGame().GetClientManager().RadioPolicia(Client, true, "Hay un intento de fuga en la prision (ID: " + Juego.SalaPrision + ")");
                        TiempoCuenta = 0;
                    }
                    return;
                }

                Prisionero.GetRoleplay().Fugado = true;
                Juego.Chat(Prisionero, "*logro escapar de la prision*", 7);
                Ayudante.SendWhisper("La fuga fue un exito, " + Prisionero.GetHabbo().Username + " escapo de la prision.", 1);
                PlusEnvironment.GetGame().GetClientManager().RadioPolicia(Prisionero, true, Prisionero.GetHabbo().Username + " escapo de la prision con ayuda de " + Ayudante.GetHabbo().Username + ".");
                Juego.InsertarHistoriaUsuario(Prisionero.GetHabbo().Id, "Escapo de la prision");
                // Clears the shared escape fields, as the abort path does.
                Juego.Fuga = false;
                Juego.FugaUsuario = null;
                Juego.FugaAyudante = null;
                Finalizar();
            }
            catch (Exception)
            {
                // Any exception thrown during a call ends the timer.
                Finalizar();
            }
        }
    }
}
