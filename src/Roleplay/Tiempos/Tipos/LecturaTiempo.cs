/*
 * Runs a reading session as a countdown of 180000 ms that takes 1000 ms off on each Execute call,
 * so every call counts as one second. Each call first checks that the player is still reading,
 * awake, in a room whose description contains "lectura", alive, and not arrested without having
 * escaped. If any check fails, the session ends. Every 60 calls the roleplay minute counter
 * LecturaTiempo drops by one and the player gets a whisper with the minutes left. Finishing grants
 * 100 achievement points and one point of Conocimiento.
 */
namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    using Plus.HabboHotel.GameClients;
    using Plus.HabboHotel.Roleplay.Tiempos;
    using System;

    public class LecturaTiempo : TiempoRol
    {
        public LecturaTiempo(string Tipo, GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            // The length is set here to 180000 ms whatever Tiempo the constructor receives, so a
            // reading needs 180 calls to finish.
            this.TiempoRestante = 180000;
        }

        public override void Execute()
        {
            try
            {
                // If the client, its Habbo or its roleplay data is missing, the else branch ends
                // the timer at once.
                if (this.Client != null && this.Client.GetHabbo() != null && this.Client.GetRoleplay() != null)
                {
                    // With no room user the call returns without ending the timer and without
                    // advancing the countdown, so time spent outside a room does not count.
                    if (this.Client.GetRoomUser() != null)
                    {
                        // Being arrested alone does not stop the reading; only an arrest without
                        // Fugado set does.
                        if (((!this.Client.GetRoleplay().Leyendo || this.Client.GetHabbo().GetRoomUser().IsAsleep) || (!this.Client.GetHabbo().CurrentRoom.RoomData.Description.Contains("lectura") || this.Client.GetRoleplay().Arrestado && !this.Client.GetRoleplay().Fugado)) || this.Client.GetRoleplay().Muerto)
                        {
                            Juego.Chat(this.Client, "*decidio cerrar su libro dejando de leer*", 3);
                            this.Client.GetRoleplay().Leyendo = false;
                            this.Finalizar();
                        }
                        else
                        {
                            this.TiempoCuenta++;
                            this.TiempoRestante -= 1000;
                            // The minute counter drops before the finish check, so the whisper
                            // below shows the value already reduced; after 60 calls, 120000 ms
                            // remain and LecturaTiempo is one lower.
                            if (this.TiempoCuenta == 60)
                            {
                                this.Client.GetRoleplay().LecturaTiempo--;
                            }
                            if (this.TiempoRestante <= 0)
                            {
                                this.Client.GetRoleplay().Leyendo = false;
                                // Both the reading flag and the minute counter are cleared so that
                                // a later reading starts from a clean state.
                                this.Client.GetRoleplay().LecturaTiempo = 0;
                                Juego.Chat(this.Client, "*completo una nueva lectura*", 26);
                                Plus.HabboHotel.Users.HabboStats stats = this.Client.GetHabbo().GetStats();
                                stats.AchievementPoints += 100;
                                this.Client.GetRoleplay().Conocimiento++;
                                this.Finalizar();
                            }
                            else
                            {
                                if (this.TiempoCuenta == 60)
                                {
                                    this.Client.SendWhisper("Te restan " + this.Client.GetRoleplay().LecturaTiempo + " minuto(s) para terminar tu lectura", 1);
                                    // Resetting the counter starts the next minute. On the
                                    // finishing call this is skipped, but the timer is ended there
                                    // anyway.
                                    this.TiempoCuenta = 0;
                                }
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    this.Finalizar();
                }
            }
            catch (Exception)
            {
                this.Finalizar();
            }
        }
    }
}
