/*
 * Runs one player's room robbery as a role timer lasting RoboSalaTiempo minutes, with each Execute
 * call counting as one second. The player must keep RobandoSala set, stay awake and alive, not be
 * arrested unless escaped, stay in a room whose description contains "robosala", and be armed with
 * something other than a cana or supercana. At the end the current room id selects which assault
 * type from Asaltos.AdmAsaltos runs. Experience, achievement points, possible camera news, mafia
 * rewards and purge rewards follow.
 */
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.HabboHotel.Achievements;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay.Mafias;
using Plus.HabboHotel.Rooms;
using System;
using System.Linq;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    public class SalaTiempo : TiempoRol
    {
        public SalaTiempo(string Tipo, GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            // For example, RoboSalaTiempo 2 gives 120000 ms, so 120 counted calls.
            TiempoRestante = 60000 * Client.GetRoleplay().RoboSalaTiempo;
        }

        public override void Execute()
        {
            try
            {
                // A missing client, Habbo or profile ends the timer. A missing avatar only returns
                // without counting, so the robbery clock does not run until the avatar is back.
                if (Client == null || Client.GetHabbo() == null || Client.GetRoleplay() == null)
                {
                    Finalizar();
                    return;
                }
                else if (Client.GetRoomUser() == null)
                    return;
                else if (!Client.GetRoleplay().RobandoSala || Client.GetHabbo().GetRoomUser().IsAsleep || Client.GetRoleplay().Arrestado && !Client.GetRoleplay().Fugado || Client.GetRoleplay().Muerto || !Client.GetHabbo().CurrentRoom.RoomData.Description.Contains("robosala") || Client.GetRoleplay().ArmaEquipada == null)
                {
                    // Any failed condition stops the robbery and clears RobandoSala; by precedence
                    // the arrest test reads Arrestado and not Fugado.
                    Juego.Chat(Client, "*dejo de robar la sala*", 3);
                    Client.GetRoleplay().RobandoSala = false;
                    Finalizar();
                    return;
                }
                else if (Client.GetRoleplay().ArmaEquipada.Arma == "cana" || Client.GetRoleplay().ArmaEquipada.Arma == "supercana")
                {
                    // A cana or supercana as the equipped weapon ends the timer with no message.
                    Finalizar();
                    return;
                }
                TiempoCuenta = TiempoCuenta + 1;
                TiempoRestante = TiempoRestante - 1000;
                // RoboSalaTiempo is lowered before the minute whisper reads it; with 2 minutes,
                // call 60 leaves 60000 ms and the whisper prints 1.
                if (TiempoCuenta == 60)
                {
                    Client.GetRoleplay().RoboSalaTiempo = Client.GetRoleplay().RoboSalaTiempo - 1;
                }
                
                if (TiempoRestante <= 0)
                {
                    // Next(0, 2) gives 0 or 1, so the camera news report further down fires half
                    // of the time.
                    int Probabilidad = new Random().Next(0, 2);
                    // Room ids are compared in this order against Juego's configured rooms; any
                    // other room passing the "robosala" check gets the "general" assault.
                    if (Client.GetHabbo().CurrentRoomId == Juego.SalaAeropuerto)
                        Asaltos.AdmAsaltos.TipoAsalto("aeropuerto").Execute(Client, Client.GetHabbo().CurrentRoom);
                    else if (Client.GetHabbo().CurrentRoomId == Juego.SalaArmeria)
                        Asaltos.AdmAsaltos.TipoAsalto("armeria").Execute(Client, Client.GetHabbo().CurrentRoom);
                    else if (Client.GetHabbo().CurrentRoomId == Juego.SalaAutomotriz)
                        Asaltos.AdmAsaltos.TipoAsalto("automotriz").Execute(Client, Client.GetHabbo().CurrentRoom);
                    else if (Client.GetHabbo().CurrentRoomId == Juego.SalaBanco)
                        Asaltos.AdmAsaltos.TipoAsalto("banco").Execute(Client, Client.GetHabbo().CurrentRoom);
                    else if (Client.GetHabbo().CurrentRoomId == Juego.SalaBiblioteca)
                        Asaltos.AdmAsaltos.TipoAsalto("biblioteca").Execute(Client, Client.GetHabbo().CurrentRoom);
                    else if (Client.GetHabbo().CurrentRoomId == Juego.SalaFarmacia)
                        Asaltos.AdmAsaltos.TipoAsalto("farmacia").Execute(Client, Client.GetHabbo().CurrentRoom);
                    else if (Client.GetHabbo().CurrentRoomId == Juego.SalaPaqueteria)
                        Asaltos.AdmAsaltos.TipoAsalto("paqueteria").Execute(Client, Client.GetHabbo().CurrentRoom);
                    else if (Client.GetHabbo().CurrentRoomId == Juego.SalaRopa)
                        Asaltos.AdmAsaltos.TipoAsalto("ropa").Execute(Client, Client.GetHabbo().CurrentRoom);
                    else if (Client.GetHabbo().CurrentRoomId == Juego.SalaMuseo)
                        Asaltos.AdmAsaltos.TipoAsalto("museo").Execute(Client, Client.GetHabbo().CurrentRoom);
                    else
                        Asaltos.AdmAsaltos.TipoAsalto("general").Execute(Client, Client.GetHabbo().CurrentRoom);

                    // After the assault the player gets 10 experience and 10 achievement points
                    // added straight to the stats, and the robbery fields are cleared.
                    NivelesRol.darExperiencia(Client, 10);
                    Client.GetRoleplay().RobandoSala = false;
                    Client.GetRoleplay().RoboSalaTiempo = 0;
                    Client.GetHabbo().GetStats().AchievementPoints = Client.GetHabbo().GetStats().AchievementPoints + 10;
                    if (Probabilidad == 1)
                    {
                        PlusEnvironment.GetGame().GetClientManager().CNN(Client, true, "Las camaras captaron de " + Client.GetHabbo().CurrentRoom.RoomData.Name + " captaron a " + Client.GetHabbo().Username + " asaltando el lugar.");
                    }
                    // Mafia members add 10 mafia experience and 5 points, refresh statistics and
                    // log the assaulted room's name; during a purge RecompensaPurga adds 15.
                    if (Client.GetRoleplay().MiMafia != null)
                    {
                        NivelesRol.darExperienciaMafia(Client, 10);
                        Client.GetRoleplay().MiMafia.Puntos = Client.GetRoleplay().MiMafia.Puntos + 5;
                        Mafias.Mafias.ActualizarEstadisticas(Client);
                        Juego.InsertarLogroMafia(Client.GetRoleplay().MiMafia.Id, "Un miembro asalto " + Client.GetHabbo().CurrentRoom.Name, 3);
                    }
                    if (Juego.EstadoPurga == true)
                        Juego.RecompensaPurga(Client, 15);
                    Finalizar();
                }
                else if (TiempoCuenta == 60)
                {
                    // Reached on minute boundaries before the end; resetting TiempoCuenta starts
                    // the next minute.
                    Juego.Chat(Client, "*sigue buscando objetos de valor y intimidando al personal de la tienda*", 7);
                    Client.SendWhisper("Te restan " + Client.GetRoleplay().RoboSalaTiempo + " minuto(s) para robar la sala.", 1);
                    TiempoCuenta = 0;
                }
            }
            catch (Exception)
            {
                // Any exception ends the timer, leaving RobandoSala and RoboSalaTiempo as they
                // were.
                Finalizar();
            }
        }
    }
}
