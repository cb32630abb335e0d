/*
 * Settles an airport robbery with a single roll: the robber is arrested and sent to prison, takes
 * a random plane from the plane registry, or collects credits. The arrest path and the
 * failed-plane paths reset RobandoSala and RoboSalaTiempo and return. The plane and cash paths
 * fall through to a shared ending that announces the result in chat, whispers it to the robber and
 * writes a history entry naming the current room.
 */
using Plus.HabboHotel.Roleplay;
using System;
using Plus.HabboHotel.Roleplay.Autos;
using Plus.HabboHotel.Roleplay.Aviones;

namespace Plus.HabboHotel.Roleplay.Asaltos.Tipos
{
    class SalaAeropuerto : IAsaltos
    {
        public void Execute(Plus.HabboHotel.GameClients.GameClient Usuario, Plus.HabboHotel.Rooms.Room Sala)
        {  
            string tipoRobo = "robo la sala";
            string roboa = "nada";
            int monto = 0;
            // Random.Next excludes its upper bound, so caso runs from 1 to 99. Values 50–99 (50
            // values) arrest, 40–49 (10 values) steal a plane, and 1–39 (39 values) pay cash.
            int caso = new System.Random().Next(1, 100);
            if (caso >= 50)
            {
                PlusEnvironment.GetGame().GetClientManager().CNN(Usuario, true, Usuario.GetHabbo().Username + " fue arrestado por los guardias del aeropuerto después de ser sorprendido robando.");
                // The arrest clears ongoing actions, the active effect and wanted status before
                // the arrest is marked and the prison timer starts. The arrest is then counted in
                // the total and weekly statistics and in the achievement.
                Usuario.GetRoleplay().TerminarAcciones();
                Usuario.GetHabbo().Effects().ApplyEffect(0);
                Usuario.GetRoleplay().NivelBuscado = 0;
                Usuario.GetRoleplay().UltimaSala = 0;
                Usuario.GetRoleplay().Buscado = false;
                Usuario.GetRoleplay().Arrestado = true;
                Usuario.GetRoleplay().ArrestadoDurante = 5;
                Usuario.GetRoleplay().AdmTiempos.CrearTiempo("prision", 1000, false);
                Juego.EnviarUsuario(Usuario, Juego.SalaPrision);
                Usuario.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.Arrestado, 1);
                Usuario.GetRoleplay().AgregarSemanal(Rol.TipoSemanales.Arrestado, 1);
                PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Usuario, "ACH_Arrestado", 1);
                Usuario.GetRoleplay().RobandoSala = false;
                Usuario.GetRoleplay().RoboSalaTiempo = 0;
                return;
            }
            else if (caso >= 40 && caso <= 49)
            {
                // The plane id is drawn from 1 to Count-1. An id that is not in the registry gives
                // null.
                EstructuraAvion Avion = PlusEnvironment.GetGame().ObAvionesAdministrador().GenObAviones(new System.Random().Next(1, PlusEnvironment.GetGame().ObAvionesAdministrador().Aviones.Count));
                if (Avion == null)
                {
                    Usuario.GetRoleplay().RobandoSala = false;
                    Usuario.GetRoleplay().RoboSalaTiempo = 0;
                    return;
                }
                else if (Usuario.GetRoleplay().MisAviones.ContainsKey(Avion.Id))
                {
                    Usuario.GetRoleplay().RobandoSala = false;
                    Usuario.GetRoleplay().RoboSalaTiempo = 0;
                    return;
                }
                Usuario.GetRoleplay().AgregarAvion(Avion);
                // The plane's Avion name is the text used in the chat line, the whisper and the
                // history entry.
                tipoRobo = "toma las llaves de un " + Avion.Avion + " y se lo lleva";
                roboa = "un " + Avion.Avion;
            }
            else
            {
                tipoRobo = "termina de meter todo el dinero a las bolsas completando su asalto";
                // Cash runs from 100 to 2999. ActualizarCreditos is called after Credits changes,
                // so it works with the new total.
                monto = new System.Random().Next(100, 3000);
                Usuario.GetHabbo().Credits += monto;
                Usuario.GetRoleplay().ActualizarCreditos();
                roboa = "$" + monto;
            }
            Juego.Chat(Usuario, "*" + tipoRobo + "*", 26);
            Usuario.SendWhisper("Lograste robar " + roboa);
            Juego.InsertarHistoriaUsuario(Usuario.GetHabbo().Id, "Asalto la sala " + Usuario.GetHabbo().CurrentRoom.Name + " robando " + roboa);
        }
    }
}
