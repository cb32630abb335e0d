/*
 * Settles a car-dealership robbery with a single roll: the robber is arrested and jailed, drives
 * off with a random car from the car registry, or collects credits. The arrest path and the
 * failed-car paths reset RobandoSala and RoboSalaTiempo and return. The car and cash paths share a
 * closing step that posts a chat action, whispers the loot and writes a history entry with the
 * current room's name.
 */
using Plus.HabboHotel.Roleplay;
using System;
using Plus.HabboHotel.Roleplay.Autos;

namespace Plus.HabboHotel.Roleplay.Asaltos.Tipos
{
    class SalaAutomotriz : IAsaltos
    {
        public void Execute(Plus.HabboHotel.GameClients.GameClient Usuario, Plus.HabboHotel.Rooms.Room Sala)
        {  
            string tipoRobo = "robo la sala";
            string roboa = "nada";
            int monto = 0;
            // caso runs from 1 to 99 because Random.Next excludes its upper bound. Values 50–99
            // arrest, 40–49 steal a car, and 1–39 pay cash.
            int caso = new System.Random().Next(1, 100);
            if (caso >= 50)
            {
                PlusEnvironment.GetGame().GetClientManager().CNN(Usuario, true, Usuario.GetHabbo().Username + " fue arrestado por los guardias de la automotriz después de ser sorprendido robando.");
                // The arrest clears actions, the effect and wanted status, marks the user arrested
                // for a duration of 5, starts the "prision" timer and moves the user to the prison
                // room, then records the arrest in the statistics and the achievement.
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
                // The car id is drawn from 1 to Count-1. An id with no registry entry returns
                // null, which ends the robbery with nothing.
                EstructuraAuto Carro = PlusEnvironment.GetGame().ObAutosAdministrador().GenObAutos(new System.Random().Next(1, PlusEnvironment.GetGame().ObAutosAdministrador().Autos.Count));
                if (Carro == null)
                {
                    Usuario.GetRoleplay().RobandoSala = false;
                    Usuario.GetRoleplay().RoboSalaTiempo = 0;
                    return;
                }
                else if (Usuario.GetRoleplay().MisAutos.ContainsKey(Carro.Id))
                {
                    Usuario.GetRoleplay().RobandoSala = false;
                    Usuario.GetRoleplay().RoboSalaTiempo = 0;
                    return;
                }
                Usuario.GetRoleplay().AgregarAuto(Carro);
                // The car's Garage field is the text shown in chat, in the whisper and in the
                // history entry.
                tipoRobo = "toma las llaves de un " + Carro.Garage + " y se lo lleva";
                roboa = "un " + Carro.Garage;
            }
            else
            {
                tipoRobo = "termina de meter todo el dinero a las bolsas completando su asalto";
                // Cash runs from 100 to 2999. ActualizarCreditos runs after the addition, so it
                // sees the updated balance.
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
