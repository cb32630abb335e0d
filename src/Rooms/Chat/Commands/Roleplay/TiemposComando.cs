/*
 * Shows the in-game date and time and the player's one active countdown in a notification window.
 * The date and time come from static fields on the Tiempo class. The countdown is picked from an
 * ordered chain of roleplay state flags, and the command shares the "yo" cooldown key and its
 * 5-step limit with the stats command.
 */
using System.Linq;
using System.Text;

using Plus.HabboHotel.Users;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay.Tiempo;
using Plus.HabboHotel.Rooms.Chat.Commands;
using Plus.Communication.Packets.Outgoing;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.Communication.Packets.Outgoing.Rooms.Avatar;
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.Communication.Packets.Outgoing.Navigator;

using Plus.Utilities;
using Plus.HabboHotel.Quests;
using Plus.HabboHotel.Rooms.AI;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Rooms.PathFinding;
using Plus.HabboHotel.Rooms.Chat;
using Plus.HabboHotel.Roleplay;
using Plus.Communication.Packets.Outgoing.Notifications;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class TiemposComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_general_tiempos"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Ver mis tiempos."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // The key "yo" is the same one used by the stats command, so running either one puts
            // both on cooldown.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("yo")) { Session.GetRoleplay().MultiplesColisiones.Add("yo", 0); }
            // The denominator 5 matches the value armed at the end of Execute.
            if (Session.GetRoleplay().MultiplesColisiones["yo"] > 0) { Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["yo"] + "/5]", 0); return; }

            StringBuilder Comandos = new StringBuilder();
            Comandos.Append("Tiempos:\n\n");
            // The static fields are concatenated as they are, in day/month/year order, with no
            // padding or formatting applied here.
            Comandos.Append("Fecha: " + Plus.HabboHotel.Roleplay.Tiempo.Tiempo.Rol_Dias + "/" + Plus.HabboHotel.Roleplay.Tiempo.Tiempo.Rol_Mes + "/" + Plus.HabboHotel.Roleplay.Tiempo.Tiempo.Rol_Anos + "\n");
            Comandos.Append("Hora: " + Plus.HabboHotel.Roleplay.Tiempo.Tiempo.Rol_Horas + ":" + Plus.HabboHotel.Roleplay.Tiempo.Tiempo.Rol_Minutos + ":" + Plus.HabboHotel.Roleplay.Tiempo.Tiempo.Rol_Segundos + "\n");
            // Only the first true flag in this chain is reported. A player who is both working and
            // arrested sees only the pay countdown, and "no active timer" appears only when all
            // seven flags are false.
            if (Session.GetRoleplay().Trabajando)
                Comandos.Append(Session.GetRoleplay().TrabajoTiempo + " minutos para recibir tu paga.");
            else if (Session.GetRoleplay().Entrenando)
                Comandos.Append(Session.GetRoleplay().EntrenamientoTiempo + " minutos para terminar de entrenar.");
            else if (Session.GetRoleplay().Arrestado)
                Comandos.Append(Session.GetRoleplay().ArrestadoDurante + " minutos para salir de prisión.");
            else if (Session.GetRoleplay().RobandoBoveda)
                Comandos.Append(Session.GetRoleplay().BovedaTiempo + " minutos para terminar el robo al banco.");
            else if (Session.GetRoleplay().RobandoCajero)
                Comandos.Append(Session.GetRoleplay().CajeroTiempo + " minutos para terminar el robo al cajero.");
            else if (Session.GetRoleplay().RobandoSala)
                Comandos.Append(Session.GetRoleplay().RoboSalaTiempo + " minutos para terminar el robo a la sala.");
            else if (Session.GetRoleplay().Leyendo)
                Comandos.Append(Session.GetRoleplay().LecturaTiempo + " minutos para terminar tu lectura.");
            else
                Comandos.Append("No tienes ningun tiempo activo actualmente.");

            // The report goes out as a message-of-the-day notification, not as chat.
            Session.SendPacket(new MOTDNotificationComposer(Comandos.ToString()));
            // Setting the shared "yo" counter here also blocks the stats command for the same
            // period.
            Session.GetRoleplay().MultiplesColisiones["yo"] = 5;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
