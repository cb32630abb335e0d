/*
 * Settles an armory robbery: a roll decides whether the clerk kills the robber or the robber
 * collects cash, with a chance to also take a weapon picked from the weapon registry. Only the
 * success path posts chat, whispers and writes a history entry. The death path sets the cause of
 * death, calls Muerte and resets the robbery flags.
 */
using Plus.HabboHotel.Roleplay;
using System;
using Plus.HabboHotel.Roleplay.Armas;

namespace Plus.HabboHotel.Roleplay.Asaltos.Tipos
{
    class SalaArmeria : IAsaltos
    {
        public void Execute(Plus.HabboHotel.GameClients.GameClient Usuario, Plus.HabboHotel.Rooms.Room Sala)
        {
            string tipoRobo = "robo la sala";
            string roboa = "nada";
            int monto = 0;
            int caso = new System.Random().Next(1, 100);
            // Random.Next excludes its upper bound, so caso2 is 1 here, and whether a weapon is
            // taken depends only on whether the user already owns it.
            int caso2 = new System.Random().Next(1, 2);
            // The weapon is fetched before the outcome is known, using an id from 1 to Count-1.
            EstructuraArma Arma = PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas(new System.Random().Next(1, PlusEnvironment.GetGame().ObArmasAdministrador().Armas.Count));
            // caso runs from 1 to 99, so 30–99 (70 values) kill the robber and 1–29 (29 values)
            // succeed.
            if (caso >= 30)
            {
                PlusEnvironment.GetGame().GetClientManager().CNN(Usuario, true, Usuario.GetHabbo().Username + " fue asesinado por el encargado de la armeria al intentar asalatar el lugar.");
                // The cause-of-death text includes a random count from 1 to 4.
                Usuario.GetRoleplay().CausaMuerte = "retirar " + new System.Random().Next(1, 5) +  " balas de escopeta de su cuerpo";
                Usuario.GetRoleplay().Muerte();
                Usuario.GetRoleplay().RobandoSala = false;
                Usuario.GetRoleplay().RoboSalaTiempo = 0;
            }
            else
            {
                // Cash runs from 500 to 2999. It is added before the weapon check, so both success
                // outcomes pay it.
                monto = new System.Random().Next(500, 3000);
                Usuario.GetHabbo().Credits += monto;
                Usuario.GetRoleplay().ActualizarCreditos();
                if (caso2 == 1 && !Usuario.GetRoleplay().MisArmas.ContainsKey(Arma.Id))
                {
                    Usuario.GetRoleplay().AgregarArma(Arma, true);
                    roboa = "$" + monto + " y una " + Arma.Arma;
                    tipoRobo = "termina de meter $" + monto + " billetes en la bolsa y se lleva una " + Arma.Arma + " completando su asalto";
                }
                else
                {
                    roboa = "$" + monto;
                    tipoRobo = "termina de meter $" + monto + " billetes en la bolsa completando su asalto";
                }
                Juego.Chat(Usuario, "*" + tipoRobo + "*", 26);
                Usuario.SendWhisper("Lograste robar " + roboa);
                Juego.InsertarHistoriaUsuario(Usuario.GetHabbo().Id, "Asalto la sala " + Usuario.GetHabbo().CurrentRoom.Name + " robando " + roboa);
            }
        }
    }
}
