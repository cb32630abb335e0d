/*
 * Runs a gym training session for one player, with each Execute call counting as one second over
 * EntrenamientoTiempo minutes. Strength training requires standing on item 900388 and defence
 * training on item 9048, both at distance 0. A player who is no longer training, is asleep, is
 * jailed without escaping or is dead is also stopped. Every stop path and the normal end reset
 * TipoEntrenamiento, Entrenando and EntrenamientoTiempo and set CanWalk back to true. On
 * completion, awarding experience is left to NivelesRol.darExperienciaEntrenamiento.
 */
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using System;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    public class EntrenamientoTiempo : TiempoRol
    {
        public EntrenamientoTiempo(string Tipo, GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            // A training session lasts EntrenamientoTiempo minutes, 60 ticks per minute.
            TiempoRestante = 60000 * Client.GetRoleplay().EntrenamientoTiempo;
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
                if (Client.GetRoomUser() == null)
                    return;
                // The item check depends on the training type: a player doing Fuerza who steps off
                // item 900388 is stopped with a strength-specific message.
                if (Client.GetRoleplay().TipoEntrenamiento == Rol.TiposEntrenamiento.Fuerza && !Client.GetRoleplay().DistanciaItem(Client.GetHabbo().CurrentRoom, 900388, 0))
                {
                    Juego.Chat(Client, "*dejo de entrenar su fuerza*", 3);
                    Client.GetRoleplay().TipoEntrenamiento = Rol.TiposEntrenamiento.Ninguna;
                    Client.GetRoleplay().Entrenando = false;
                    Client.GetRoleplay().EntrenamientoTiempo = 0;
                    Client.GetHabbo().GetRoomUser().CanWalk = true;
                    Finalizar();
                    return;
                }
                if (Client.GetRoleplay().TipoEntrenamiento == Rol.TiposEntrenamiento.Defensa && !Client.GetRoleplay().DistanciaItem(Client.GetHabbo().CurrentRoom, 9048, 0))
                {
                    Juego.Chat(Client, "*dejo de entrenar su defensa*", 3);
                    Client.GetRoleplay().TipoEntrenamiento = Rol.TiposEntrenamiento.Ninguna;
                    Client.GetRoleplay().Entrenando = false;
                    Client.GetRoleplay().EntrenamientoTiempo = 0;
                    Client.GetHabbo().GetRoomUser().CanWalk = true;
                    Finalizar();
                    return;
                }
                // This general check runs after the type checks, so a player who is both off the
                // machine and asleep gets the type-specific message.
                if (!Client.GetRoleplay().Entrenando || Client.GetHabbo().GetRoomUser().IsAsleep || (Client.GetRoleplay().Arrestado && !Client.GetRoleplay().Fugado) || Client.GetRoleplay().Muerto)
                {
                    Juego.Chat(Client, "*dejo de entrenar*", 3);
                    Client.GetRoleplay().TipoEntrenamiento = Rol.TiposEntrenamiento.Ninguna;
                    Client.GetRoleplay().Entrenando = false;
                    Client.GetRoleplay().EntrenamientoTiempo = 0;
                    Client.GetHabbo().GetRoomUser().CanWalk = true;
                    Finalizar();
                    return;
                }
                TiempoCuenta++;
                TiempoRestante -= 1000;

                // EntrenamientoTiempo is the minute countdown whispered to the player and drops by
                // one every 60 calls.
                if (TiempoCuenta == 60)
                {
                    Client.GetRoleplay().EntrenamientoTiempo--;
                }

                // Example: 2 minutes gives 120000 ms. After 60 calls 60000 ms remain and the
                // whisper reports 1 minute; after 120 calls TiempoRestante reaches 0 and the
                // session completes.
                if (TiempoRestante > 0)
                {
                    if (TiempoCuenta == 60)
                    {
                        Client.SendWhisper("Te restan " + Client.GetRoleplay().EntrenamientoTiempo + " minuto(s) para terminar tu entrenamiento");
                        TiempoCuenta = 0;
                    }
                    return;
                }

                // Experience is granted while TipoEntrenamiento still holds the trained type; it
                // is reset to Ninguna only afterwards.
                NivelesRol.darExperienciaEntrenamiento(Client);
                Client.GetRoleplay().Entrenando = false;
                Client.GetRoleplay().EntrenamientoTiempo = 0;
                Client.GetRoleplay().TipoEntrenamiento = Rol.TiposEntrenamiento.Ninguna;
                Juego.Chat(Client, "*completo su sesion de entrenamiento*", 26);
                Client.GetHabbo().GetRoomUser().CanWalk = true;
                Finalizar();
            }
            catch (Exception)
            {
                // Any exception ends the session timer. The training fields and CanWalk are not
                // reset on this path.
                Finalizar();
            }
        }
    }
}
