/*
 * Runs a timed ATM robbery for one player. Execute is called repeatedly, and each call subtracts
 * 1000 ms, so the code treats a call as one second. Every call first checks that the player is
 * still robbing, awake, free, alive and within one tile of Juego.FurniCajero; if any check fails,
 * the robbery is cancelled and a news entry is posted. TiempoRestante counts down the total time,
 * while TiempoCuenta counts calls up to 60 and drives the minute countdown in CajeroTiempo that
 * the player sees. When the total runs out, the reward is paid, and RobandoCajero and CajeroTiempo
 * are reset before Finalizar.
 */
using System;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    public class CajeroTiempo : TiempoRol
    {
        public CajeroTiempo(string Tipo, GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            // Fixed at 300000 ms, so the robbery lasts 300 calls. This value, not CajeroTiempo,
            // decides when the robbery ends.
            TiempoRestante = 300000;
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
                // With no room user the call returns without counting or finishing, so the timer
                // is kept.
                if (Client.GetRoomUser() == null)
                    return;
                // Arrest only cancels the robbery when the player has not escaped (Fugado). Being
                // asleep, dead, more than one tile from the ATM, or having RobandoCajero cleared
                // elsewhere also cancels it.
                if (!Client.GetRoleplay().RobandoCajero || Client.GetHabbo().GetRoomUser().IsAsleep || (Client.GetRoleplay().Arrestado && !Client.GetRoleplay().Fugado) || Client.GetRoleplay().Muerto || !Client.GetRoleplay().DistanciaItem(Client.GetHabbo().CurrentRoom, Juego.FurniCajero, 1))
                {
                    Juego.Chat(Client, "*dejo de robar el cajero*", 3);
                    Client.GetRoleplay().RobandoCajero = false;
                    Juego.InsertarNoticia(Client.GetHabbo().Username + " intento robar a un cajero en " + Client.GetHabbo().CurrentRoom.RoomData.Name + ".");
                    Client.GetRoleplay().CajeroTiempo = 0;
                    Finalizar();
                    return;
                }

                TiempoCuenta++;
                TiempoRestante -= 1000;

                // On every 60th call one minute is taken off the displayed counter. TiempoCuenta
                // is reset only in the branch below, so the decrement and the whisper happen on
                // the same call.
                if (TiempoCuenta == 60)
                {
                    Client.GetRoleplay().CajeroTiempo--;
                }

                if (TiempoRestante > 0)
                {
                    if (TiempoCuenta == 60)
                    {
                        Juego.Chat(Client, "*continua maniobrando para obtener acceso al cajero*", 7);
                        Client.SendWhisper("Te restan " + Client.GetRoleplay().CajeroTiempo + " minuto(s) para robar el cajero");
                        TiempoCuenta = 0;
                    }
                    return;
                }
                // System.Random.Next(60, 500) excludes the upper bound, so the payout is 60 to 499
                // credits.
                Random random = new Random();
                int Credits = random.Next(60, 500);
                Client.GetHabbo().Credits += Credits;
                Client.GetRoleplay().ActualizarCreditos();
                NivelesRol.darExperiencia(Client, 10);
                Client.GetRoleplay().RobandoCajero = false;
                Client.GetRoleplay().CajeroTiempo = 0;
                Juego.Chat(Client, "*completo el robo al cajero*", 26);
                Client.SendWhisper("Lograste tomar $" + Credits + " billetes");
                Juego.InsertarNoticia("Robo a un cajero en " + Client.GetHabbo().CurrentRoom.RoomData.Name + ".");
                Juego.InsertarHistoriaUsuario(Client.GetHabbo().Id, "Robo un cajero tomando $" + Credits + " billetes");
                Client.GetHabbo().GetStats().AchievementPoints += 10;
                // A player in a mafia also earns mafia experience and 5 mafia points, and a log
                // entry is added for the mafia.
                if (Client.GetRoleplay().MiMafia != null)
                {
                    NivelesRol.darExperienciaMafia(Client, 15);
                    Client.GetRoleplay().MiMafia.Puntos += 5;
                    Plus.HabboHotel.Roleplay.Mafias.Mafias.ActualizarEstadisticas(Client);
                    Juego.InsertarLogroMafia(Client.GetRoleplay().MiMafia.Id, "Un miembro robo un cajero tomando $" + Credits + " billetes", 2);
                }
                // During an active purge the robbery also counts toward the purge reward.
                if (Juego.EstadoPurga)
                    Juego.RecompensaPurga(Client, 10);
                Finalizar();
            }
            catch (Exception)
            {
                // Any exception ends the timer instead of letting the next call retry.
                Finalizar();
            }
        }
    }
}
