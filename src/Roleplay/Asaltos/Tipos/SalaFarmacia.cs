/*
 * Resolves one robbery from a 1–99 roll: 80–99 arrests, 40–79 hands out backpack items and 1–39
 * pays cash. The arrest path resets wanted state, jails the player, logs statistics and clears the
 * robbery flags before returning; the other two outcomes share the final chat, whisper and history
 * entry.
 */
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;
using System;

namespace Plus.HabboHotel.Roleplay.Asaltos.Tipos
{
    class SalaFarmacia : IAsaltos
    {
        public void Execute(GameClient Usuario, Room Sala)
        {
            string Acciones = "robo la sala";
            string Robado = "nada";
            int CantidadRobada = 0;
            int Probabilidad = new Random().Next(1, 100);
            // A second roll, 1 to 9, sets how many Botiquines are granted in the item branch.
            int Probabilidad2 = new Random().Next(1, 10);

            if (Probabilidad >= (80))
            {
                PlusEnvironment.GetGame().GetClientManager().CNN(Usuario, true, Usuario.GetHabbo().Username + " fue arrestado por los guardias del banco después de ser sorprendido robando.");

                Usuario.GetRoleplay().TerminarAcciones();
                Usuario.GetHabbo().Effects().ApplyEffect(0);
                Usuario.GetRoleplay().NivelBuscado = 0;
                Usuario.GetRoleplay().UltimaSala = 0;
                Usuario.GetRoleplay().Buscado = false;

                Usuario.GetRoleplay().Arrestado = true;
                Usuario.GetRoleplay().ArrestadoDurante = 5;

                Usuario.GetRoleplay().AdmTiempos.CrearTiempo("prision", 1000,false);
                Juego.EnviarUsuario(Usuario, Juego.SalaPrision);

                Usuario.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.Arrestado, 1);
                Usuario.GetRoleplay().AgregarSemanal(Rol.TipoSemanales.Arrestado, 1);

                PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Usuario, "ACH_Arrestado", 1);

                Usuario.GetRoleplay().RobandoSala = false;
                Usuario.GetRoleplay().RoboSalaTiempo = 0;
                return;
            }

            if (Probabilidad >= (40) && Probabilidad <= 79)
            {
                // The Energizantes amount is 1 to 19 because Next excludes 20.
                CantidadRobada = new Random().Next(1, 20);
                // Each kind is added only when the current count is under 90; the check precedes
                // the add, so 89 Botiquines plus a roll of 9 ends at 98.
                if (Usuario.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Botiquines) < 90)
                    Usuario.GetRoleplay().AgregarObjeto(Rol.ObjetoMochila.Botiquines, Probabilidad2);

                if (Usuario.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Energizantes) < 90)
                    Usuario.GetRoleplay().AgregarObjeto(Rol.ObjetoMochila.Energizantes, CantidadRobada);

                Acciones = "toma " + CantidadRobada + " energizantes y " + Probabilidad2 + " botiquines.";

                Robado = CantidadRobada + " energizantes y " + Probabilidad2 + " botiquines";
            }
            else
            {
                Acciones = "termina de meter todo el dinero a las bolsas completando su asalto";
                // Cash is 100 to 2999; checked throws on int overflow rather than wrapping the
                // balance.
                CantidadRobada = new Random().Next(100, 3000);
                Usuario.GetHabbo().Credits = checked(Usuario.GetHabbo().Credits + CantidadRobada);
                Usuario.GetRoleplay().ActualizarCreditos();
                Robado = "$" + CantidadRobada;
            }

            Juego.Chat(Usuario, "*" + Acciones + "*", 26);
            Usuario.SendWhisper("Lograste robar " + Robado, 1);
            // History uses CurrentRoom.Name, so the player must still be in a room when this runs.
            Juego.InsertarHistoriaUsuario(Usuario.GetHabbo().Id, "Asalto la sala " + Usuario.GetHabbo().CurrentRoom.Name + " robando " + Robado);
        }
    }
}
