/*
 * Resolves one robbery with an even coin flip: a 1 whispers a failure and clears the robbery
 * flags, while a 0 pays cash and posts the shared chat, whisper and history entry.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;
using System;

namespace Plus.HabboHotel.Roleplay.Asaltos.Tipos
{
    class SalaGeneral : IAsaltos
    {
        public void Execute(GameClient Usuario, Room Sala)
        {
            string Acciones = "robo la sala";
            string Robado = "nada";
            int CantidadRobada = 0;
            // Next(0, 2) returns only 0 or 1.
            int Probabilidad = new Random().Next(0, 2);

            if (Probabilidad == 1)
            {
                Usuario.SendWhisper("No lograste robar nada.", 0);
                Usuario.GetRoleplay().RobandoSala = false;
                Usuario.GetRoleplay().RoboSalaTiempo = 0;
                return;
            }
            else
            {
                Acciones = "termina de meter todo el dinero a las bolsas completando su asalto";
                // Yields 100 to 2999; checked throws rather than wrapping if the balance would
                // pass int.MaxValue.
                CantidadRobada = new Random().Next(100, 3000);
                Usuario.GetHabbo().Credits = checked(Usuario.GetHabbo().Credits + CantidadRobada);
                Usuario.GetRoleplay().ActualizarCreditos();
                Robado = "$" + CantidadRobada;
            }

            Juego.Chat(Usuario, "*" + Acciones + "*", 26);
            Usuario.SendWhisper("Lograste robar " + Robado, 1);
            Juego.InsertarHistoriaUsuario(Usuario.GetHabbo().Id, "Asalto la sala " + Usuario.GetHabbo().CurrentRoom.Name + " robando " + Robado);
        }
    }
}
