/*
 * Settles a bank robbery with a single roll: the robber is knocked out by the guards, arrested and
 * jailed, or escapes with a large sum. Each branch does all of its own work. No branch returns
 * early, because nothing follows the if chain, and only the cash branch posts chat, whispers and
 * writes a history entry.
 */
using Plus.HabboHotel.Roleplay;
using System;

namespace Plus.HabboHotel.Roleplay.Asaltos.Tipos
{
    class SalaBanco : IAsaltos
    {
        public void Execute(Plus.HabboHotel.GameClients.GameClient Usuario, Plus.HabboHotel.Rooms.Room Sala)
        {
            string tipoRobo = "robo la sala";
            string roboa = "nada";
            int monto = 0;
            // caso runs from 1 to 99, so 30–60 (31 values) knock the robber out through Muerte,
            // 61–99 (39 values) arrest, and 1–29 (29 values) succeed. The upper bound of 100 in
            // the second test is never reached.
            int caso = new System.Random().Next(1, 100);
            if (caso >= 30 && caso <= 60)
            {
                PlusEnvironment.GetGame().GetClientManager().CNN(Usuario, true, Usuario.GetHabbo().Username + " fue noqueado por los guardias del banco tras ser sorprendido robando el banco con arma de fuego.");
                // The cause-of-death text includes a random count from 2 to 9.
                Usuario.GetRoleplay().CausaMuerte = "retirar " + new System.Random().Next(2, 10) + " balas de goma de su cuerpo";
                Usuario.GetRoleplay().Muerte();
                Usuario.GetRoleplay().RobandoSala = false;
                Usuario.GetRoleplay().RoboSalaTiempo = 0;
            }
            else if (caso >= 61 && caso <= 100)
            {
                PlusEnvironment.GetGame().GetClientManager().CNN(Usuario, true, Usuario.GetHabbo().Username + " fue arrestado por los guardias del banco después de ser sorprendido robando.");
                // The arrest steps match the other robbery types: clear actions, effect and wanted
                // state, set a duration of 5, start the "prision" timer, move the user to prison,
                // then update the statistics and the achievement.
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
            }
            else
            {
                tipoRobo = "termina de meter todo el dinero a las bolsas completando su asalto";
                // Cash runs from 1000 to 5999, the highest range of the robbery types here.
                monto = new System.Random().Next(1000, 6000);
                Usuario.GetHabbo().Credits += monto;
                Usuario.GetRoleplay().ActualizarCreditos();
                roboa = "$" + monto;
                Juego.Chat(Usuario, "*" + tipoRobo + "*", 26);
                Usuario.SendWhisper("Lograste robar " + roboa);
                Juego.InsertarHistoriaUsuario(Usuario.GetHabbo().Id, "Asalto la sala " + Usuario.GetHabbo().CurrentRoom.Name + " robando " + roboa);
            }
        }
    }
}
