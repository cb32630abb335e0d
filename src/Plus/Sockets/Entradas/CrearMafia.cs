/*
 * Creates a mafia from the comma-separated text
 * "nombre,placa,colorPrimario,colorSecundario,insignia". NuevaMafia silently ignores users who
 * already have a mafia, have fewer than 1000 credits or are below level 3. It also refuses users
 * whose "crear_mafia" cooldown is above zero, and input with empty fields. After Mafias.CrearMafia
 * runs, it closes the creation panel through a WebSockets event and sets the cooldown to 15.
 */
using System;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.Core;
using Plus.Database.Interfaces;
using Plus.HabboHotel.Achievements;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay.Mafias;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;

namespace Plus.Sockets.Entradas
{
    public class CrearMafia
    {
        internal static void NuevaMafia(GameClient Usuario, string Datos)
        {
            // These early returns send no message to the user.
            if (Usuario.GetRoleplay().MiMafia != null)
                return;

            if (Usuario.GetHabbo().Credits < 1000 || Usuario.GetRoleplay().Nivel < 3)
                return;

            if (!Usuario.GetRoleplay().MultiplesColisiones.ContainsKey("crear_mafia"))
            {
                Usuario.GetRoleplay().MultiplesColisiones.Add("crear_mafia", 0);
            }
            if (Usuario.GetRoleplay().MultiplesColisiones["crear_mafia"] > 0)
            {
                Usuario.SendWhisper("Relajate! [" + Usuario.GetRoleplay().MultiplesColisiones["crear_mafia"] + "/15]", 1);
                return;
            }

            // Text with fewer than five comma-separated parts makes the indexing below throw.
            string[] the_split = Datos.Split(',');

            string nombre = the_split[0];
            string placa = the_split[1];
            string colorPrimario = the_split[2];
            string colorSecundario = the_split[3];
            string insignia = the_split[4];

            // The name and placa only reject empty strings, so whitespace-only values pass, while
            // the two colours and insignia also reject whitespace.
            if (string.IsNullOrEmpty(nombre) || string.IsNullOrEmpty(placa) || string.IsNullOrWhiteSpace(colorPrimario) || string.IsNullOrWhiteSpace(colorSecundario) || string.IsNullOrWhiteSpace(insignia))
                return;

            // The comparison is exact and case-sensitive, so "Red" and "red" count as different
            // colours.
            if (colorPrimario == colorSecundario)
            {
                WebSockets.EnviarEventoID("cerrar_cuadro:CUADRO_MAFIA_C", Usuario.GetHabbo().Id);
                Usuario.SendWhisper("El color primario y el secundario no pueden ser los mismos.", 1);
                return;
            }

            Mafias.CrearMafia(Usuario, nombre, placa, insignia, colorPrimario, colorSecundario, true);

            WebSockets.EnviarEventoID("cerrar_cuadro:CUADRO_MAFIA_C", Usuario.GetHabbo().Id);

            // The cooldown starts only after a mafia has been created; rejected attempts do not
            // set it.
            Usuario.GetRoleplay().MultiplesColisiones["crear_mafia"] = 15;
            Usuario.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
