/*
 * Drives the random fire event as a repeating countdown. Each Execute call takes 1000 ms off the
 * wait and sends staff the remaining minutes every 120 calls. Once the wait runs out, it either
 * restarts the wait with a staff alert when a fire can't start, or picks a room, announces the
 * fire, records it in the shared Juego fire fields and creates an "incendiosala" timer with the
 * same Parametros. After a fire starts, or after any abort, the wait is reset so the cycle
 * repeats.
 */
using System;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    /// <summary>
    /// Siguiente incendio.
    /// </summary>
    public class IncendioTiempo : TiempoSistema
    {
        public IncendioTiempo(string Tipo, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Tiempo, Duracion, Parametros)
        {
            // Juego.IncendioTiempo is in minutes; for example, 30 gives 30 × 1000 × 60 = 1,800,000
            // ms.
            TiempoRestante = Juego.IncendioTiempo * 1000 * 60;
            TiempoCuenta = 0;
        }

        public override void Execute()
        {
            try
            {
                TiempoCuenta++;
                TiempoRestante = TiempoRestante - 1000;

                if (TiempoRestante > 0)
                {
                    // 120 calls of 1000 ms each make two minutes. The minutes shown use integer
                    // division, so 1,680,000 ms prints 28 and any partial minute is dropped.
                    if (TiempoCuenta == 120)
                    {
                        PlusEnvironment.GetGame().GetClientManager().StaffAlert(null, "El siguiente incendio comenzara en " + (TiempoRestante / 60000) + " minutos.");
                        TiempoCuenta = 0;
                    }
                }
                else
                {
                    // Every abort below resets the wait to Juego.IncendioTiempo minutes; with the
                    // fires switched off (Juego.Incendios) no fire starts.
                    if (!Juego.Incendios || PlusEnvironment.GetGame().GetRoomManager().Count == 0)
                    {
                        TiempoRestante = Juego.IncendioTiempo * 60000;
                        TiempoCuenta = 0;
                        return;
                    }

                    if (Juego.EmpBombero.Count == 0)
                    {
                        PlusEnvironment.GetGame().GetClientManager().StaffAlert(null, "Se reinicio el conteo de incendio por falta de bomberos.");
                        TiempoRestante = Juego.IncendioTiempo * 60000;
                        TiempoCuenta = 0;
                        return;
                    }

                    // Only one fire is tracked at a time through Juego.Incendio and
                    // Juego.IncendioId, so a running fire postpones the next one by a full wait.
                    if (Juego.Incendio && Juego.IncendioId != 0)
                    {
                        PlusEnvironment.GetGame().GetClientManager().StaffAlert(null, "Se reinicio el conteo de incendio por que hay uno activo actualmente.");
                        TiempoRestante = Juego.IncendioTiempo * 60000;
                        TiempoCuenta = 0;
                        return;
                    }

                    // The drawn value is used directly as a room id for LoadRoom, ranging from 1
                    // to the loaded-room count minus one, since the upper bound of Random.Next is
                    // exclusive.
                    int RoomId = new Random().Next(1, PlusEnvironment.GetGame().GetRoomManager().Count);
                    Rooms.Room Room = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(RoomId);

                    if (Room == null)
                    {
                        PlusEnvironment.GetGame().GetClientManager().StaffAlert(null, "Se reinicio el conteo de incendio por un error con la sala seleccionada.");
                        TiempoRestante = Juego.IncendioTiempo * 60000;
                        TiempoCuenta = 0;
                        return;
                    }

                    // The hospital room is never set on fire; the whole wait restarts instead of
                    // another room being drawn.
                    if (Room.Id == Juego.SalaHospital)
                    {
                        PlusEnvironment.GetGame().GetClientManager().StaffAlert(null, "Se reinicio el conteo de incendio por ser el hospital.");
                        TiempoRestante = Juego.IncendioTiempo * 60000;
                        TiempoCuenta = 0;
                        return;
                    }

                    PlusEnvironment.GetGame().GetClientManager().CNN(null, true, "Hay un incendio en la sala  " + Room.Name + " precaución por favor.");
                    PlusEnvironment.GetGame().GetClientManager().RadioBomberos(null, true, "Se reporta un incendio en la sala  " + Room.Name + " [" + Room.Id + "], todas las unidades al servicio.");
                    // Other timers read these shared fields to know a fire is running; TaxiTiempo,
                    // for one, cancels rides that start or end in this room.
                    Juego.Incendio = true;
                    Juego.IncendioId = Room.Id;
                    // IncendioNivel is set to a value from 1000 to 9999.
                    Juego.IncendioNivel = new Random().Next(1000, 10000);
                    Juego.AdmTiempos.CrearTiempo("incendiosala", 1000, false, Parametros);
                    TiempoRestante = Juego.IncendioTiempo * 60000;
                    TiempoCuenta = 0;
                }
            }
            catch (Exception e)
            {
                // Any exception is handed to FinalizarTiempo instead of propagating out of
                // Execute.
                FinalizarTiempo();
            }
        }
    }
}
