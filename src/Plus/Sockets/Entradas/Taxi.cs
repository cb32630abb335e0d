/*
 * Moves a player to another room by numeric id after a series of guards: the player must be free
 * to travel, not already in the room, off the "taxi" cooldown, and both rooms must allow taxis. A
 * branch then picks the vehicle: an on-duty job vehicle, the player's own car with a speed-based
 * wait, or a paid taxi whose wait depends on rank. SolicitandoTaxi is set before the blocking
 * wait, and the car and taxi branches recheck it and the player's state afterwards. On success the
 * flag is cleared, the player is sent and the cooldown is set to 10.
 */
using System;
using System.Threading;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Rooms;

namespace Plus.Sockets.Entradas
{
    public class Taxi
    {
        internal static void Solicitar(GameClient Usuario, string Sala)
        {
            //Taxi
            int a = 0;

            // A non-numeric string throws FormatException here; a null string gives 0, which the a
            // < 1 check then rejects.
            a = Convert.ToInt32(Sala);

            //Posibilidad de llegar a la sala
            Room sala = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(Usuario.GetHabbo().CurrentRoomId);

            if (Usuario.GetRoleplay().Arrestado || Usuario.GetRoleplay().Muerto || Usuario.GetRoleplay().Entrenando || Usuario.GetRoleplay().Paralizado || Usuario.GetRoleplay().Esposado)
            {
                Usuario.SendWhisper("El taxi no acepto tu parada.", 1);
                return;
            }

            // Ids of 0 or below get the same "already in the room" reply as the current room id.
            if (a < 1 || a == Usuario.GetHabbo().CurrentRoomId)
            {
                Usuario.SendWhisper("Ya te encuentras en la sala.", 1);
                return;
            }

            if (!Usuario.GetRoleplay().MultiplesColisiones.ContainsKey("taxi"))
            {
                Usuario.GetRoleplay().MultiplesColisiones.Add("taxi", 0);
            }
            if (Usuario.GetRoleplay().MultiplesColisiones["taxi"] > 0)
            {
                Usuario.SendWhisper("Relajate! [" + Usuario.GetRoleplay().MultiplesColisiones["taxi"] + "/10]", 1);
                return;
            }

            // A null result means no room exists with that id.
            RoomData roomData = PlusEnvironment.GetGame().GetRoomManager().GenerateRoomData(a);

            if (roomData == null)
            {
                Usuario.SendWhisper("No encontramos la sala.", 1);
                return;
            }

            // Both origin and destination must mention "taxi" and the destination must not mention
            // "cerrada"; a destination described "taxi cerrada" is rejected.
            if (!roomData.Description.Contains("taxi") || roomData.Description.Contains("cerrada") || !sala.Description.Contains("taxi"))
            {
                Usuario.SendWhisper("El taxi no puede llegar a tu sala o a la sala de destino, tendrás que caminar.", 1);
                return;
            }

            //Llamados a la policia
            if (Juego.EmpleoPermiso(Usuario, "policia") && Usuario.GetRoleplay().Trabajando)
            {
                Juego.Chat(Usuario, "*pone en marcha la patrulla con direccion a " + roomData.Name + " (ID: " + roomData.Id + ")*", 37);
                Usuario.GetRoleplay().SolicitandoTaxi = true;
                // Thread.Sleep blocks the calling thread for the whole wait.
                Thread.Sleep(1000);
            }
            else if (Juego.EmpleoPermiso(Usuario, "swat") && Usuario.GetRoleplay().Trabajando)
            {
                Juego.Chat(Usuario, "*pone en marcha la camioneta de SWAT con direccion a " + roomData.Name + " (ID: " + roomData.Id + ")*", 37);
                Usuario.GetRoleplay().SolicitandoTaxi = true;
                Thread.Sleep(1000);
            }
            else if (Juego.EmpleoPermiso(Usuario, "transito") && Usuario.GetRoleplay().Trabajando)
            {
                Juego.Chat(Usuario, "*pone en marcha la patrulla de transito con direccion a " + roomData.Name + " (ID: " + roomData.Id + ")*", 37);
                Usuario.GetRoleplay().SolicitandoTaxi = true;
                Thread.Sleep(1000);
            }

            //Llamados a hospitales accidentes medicos.
            else if ((Juego.EmpleoPermiso(Usuario, "paramedico") || Juego.EmpleoPermiso(Usuario, "hospital")) && Usuario.GetRoleplay().Trabajando)
            {
                Juego.Chat(Usuario, "*pone en marcha la ambulancia con direccion a " + roomData.Name + " (ID: " + roomData.Id + ")*", 15);
                Usuario.GetRoleplay().SolicitandoTaxi = true;
                Thread.Sleep(500);
            }
            else if (Usuario.GetRoleplay().Conduciendo && Usuario.GetRoleplay().AutoEquipado != null)
            {
                // The trip fails if Estado or Combustible is 0 or any Multa is pending.
                if (Usuario.GetRoleplay().AutoEquipado.Estado == 0 || Usuario.GetRoleplay().AutoEquipado.Combustible == 0 || Usuario.GetRoleplay().AutoEquipado.Multa > 0)
                {
                    Usuario.SendWhisper("Tu automovil no logro llegar hasta el destino.", 1);
                    return;
                }

                Juego.Chat(Usuario, "*pone en marcha su " + Usuario.GetRoleplay().AutoEquipado.Garage + " con direccion a " + roomData.Name + " (ID: " + roomData.Id + ")*", 25);
                Usuario.GetRoleplay().SolicitandoTaxi = true;

                // Wait by Velocidad: 1 is 4 s, 2 is 3 s, 3 is 2 s, 4 is 1 s; any other value, such
                // as 0 or 5, waits 5 s.
                if (Usuario.GetRoleplay().AutoEquipado.Velocidad == 1)
                {
                    Usuario.SendWhisper("Llegaras a tu destino en 4 segundos", 1);
                    Thread.Sleep(4000);
                }
                else if (Usuario.GetRoleplay().AutoEquipado.Velocidad == 2)
                {
                    Usuario.SendWhisper("Llegaras a tu destino en 3 segundos", 1);
                    Thread.Sleep(3000);
                }
                else if (Usuario.GetRoleplay().AutoEquipado.Velocidad == 3)
                {
                    Usuario.SendWhisper("Llegaras a tu destino en 2 segundos", 1);
                    Thread.Sleep(2000);
                }
                else if (Usuario.GetRoleplay().AutoEquipado.Velocidad == 4)
                {
                    Usuario.SendWhisper("Llegaras a tu destino en 1 segundo", 1);
                    Thread.Sleep(1000);
                }
                else
                {
                    Usuario.SendWhisper("Llegaras a tu destino en 5 segundos", 1);
                    Thread.Sleep(5000);
                }

                // State may change during the wait, so travel is cancelled if the player was
                // arrested, lost or left the car, died, was paralysed or handcuffed, or
                // SolicitandoTaxi is no longer true.
                if (Usuario.GetRoleplay().Arrestado || Usuario.GetRoleplay().AutoEquipado == null || !Usuario.GetRoleplay().Conduciendo || Usuario.GetRoleplay().Muerto || Usuario.GetRoleplay().Paralizado || Usuario.GetRoleplay().Esposado || !Usuario.GetRoleplay().SolicitandoTaxi)
                {
                    Usuario.SendWhisper("Tu automovil no logro llegar hasta el destino.", 1);
                    return;
                }
            }
            else
            {
                // At least 3 credits are required, so a player with 2 is turned away.
                if (Usuario.GetHabbo().Credits < 3)
                {
                    Usuario.SendWhisper("Necesitas $3 créditos para pagar el taxi", 1);
                    return;
                }
                // Rank 6 and above travels with no wait.
                if (Usuario.GetHabbo().Rank >= 6)
                {
                    Juego.Chat(Usuario, "*solicita un uber black con direccion a " + roomData.Name + " (ID: " + roomData.Id + ")*", 15);
                    Usuario.GetRoleplay().SolicitandoTaxi = true;
                }
                else if (Usuario.GetHabbo().VIPRank > 1 || (Usuario.GetHabbo().Rank >= 2 && Usuario.GetHabbo().Rank <= 5))
                {
                    Juego.Chat(Usuario, "*solicita un uber con direccion a " + roomData.Name + " (ID: " + roomData.Id + ")*", 5);
                    Usuario.GetRoleplay().SolicitandoTaxi = true;
                    Thread.Sleep(3000);
                }
                else
                {
                    Juego.Chat(Usuario, "*solicita un taxi con direccion a " + roomData.Name + " (ID: " + roomData.Id + ")*", 14);
                    Usuario.GetRoleplay().SolicitandoTaxi = true;
                    Thread.Sleep(5000);
                }
                // Same post-wait recheck as the car branch; the job branches have none.
                if (Usuario.GetRoleplay().Arrestado || Usuario.GetRoleplay().Muerto || Usuario.GetRoleplay().Paralizado || Usuario.GetRoleplay().Esposado || !Usuario.GetRoleplay().SolicitandoTaxi)
                {
                    Usuario.SendWhisper("El taxi te solicito que te bajaras del taxi.", 1);
                    return;
                }
            }
            // This holds for every branch: a player with AutoEquipado set can only reach rooms
            // whose description contains "auto".
            if (!roomData.Description.Contains("auto") && Usuario.GetRoleplay().AutoEquipado != null)
            {
                Usuario.SendWhisper("No puedes llegar en auto hasta esta sala, estacionate primero.", 1);
                return;
            }
            // The flag is cleared before the move so it does not stay true after arrival.
            Usuario.GetRoleplay().SolicitandoTaxi = false;
            Juego.EnviarUsuario(Usuario, a, "");

            // The cooldown is only set after a successful move; every earlier return leaves it
            // untouched, so a refused request can be retried at once.
            Usuario.GetRoleplay().MultiplesColisiones["taxi"] = 10;
            Usuario.GetRoleplay().CheckingMultiCooldown = true;
            return;
        }
    }
}
