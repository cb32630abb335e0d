/*
 * Answers a staff chat command that names a company and shows who is working for it. The one
 * argument is lower-cased and matched against company names and numeric aliases. Each matched case
 * reads one of the shared static employee collections on Juego and builds one line per employee
 * from the client's username and job title. That text, or a fallback message for an empty list or
 * an unknown company, goes only to the caller as a room notification window titled with the
 * argument as typed.
 */
#region

using System.Text;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;

#endregion

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    /// <summary>
    /// Chat command handler that only reads the Juego employee lists and changes no game state.
    /// </summary>
    internal class ListaEmpleadosComando : IChatCommand
    {
        /// <summary>
        /// Permission key the command system checks before Execute runs.
        /// </summary>
        public string PermissionRequired => "comando_staff_lista_empleados";
        public string Parameters => "%empresa%";
        public string Description => "Ver lista de empleados segun la empresa";

        /// <summary>
        /// Params[0] is the command word and Params[1] the company, so a valid call has exactly two
        /// entries.
        /// </summary>
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // No argument, or more than one word, ends here with the usage whisper, so a company
            // name containing a space can't be matched.
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :listaempleados %empresa%");
                return;
            }

            // Kept in the caller's casing for the notification title; only the switch compares it
            // lower-cased.
            var empresax = Params.Length >= 1 ? Params[1] : "";

            // Collects the notification body; each employee adds a line ending in a newline, so a
            // non-empty list leaves a trailing newline.
            StringBuilder txt = new StringBuilder();

            // Lower-casing makes "Policia", "POLICIA" and "policia" reach the same branch, and
            // ":listaempleados 5" lands there too through the stacked numeric label.
            switch (empresax.ToLower())
            {
                // Each company accepts its name and a numeric alias as fall-through labels; every
                // branch has the same shape and differs only in which Juego list it reads.
                case "aeropuerto":
                case "8":
                    // An empty list yields a single message instead of an empty body; otherwise
                    // the foreach runs as the else statement.
                    if (Juego.EmpAeropuerto.Count == 0) txt.Append("No hay empleados trabajando"); else
                    foreach (GameClient empleado in Juego.EmpAeropuerto)
                    {
                        // Line format is " - " + username + "(" + job title + ")" with no space
                        // before the parenthesis, e.g. " - User1(Guard)\n"; it reads
                        // GetRoleplay().Empresa for every listed client.
                        txt.Append(" - " + empleado.GetHabbo().Username + "(" + empleado.GetRoleplay().Empresa.PuestoNombre + ")\n");
                    }
                    break;

                case "armeria":
                case "2":
                    if (Juego.EmpArmeria.Count == 0) txt.Append("No hay empleados trabajando"); else
                    foreach (GameClient empleado in Juego.EmpArmeria)
                    {
                        txt.Append(" - " + empleado.GetHabbo().Username + "(" + empleado.GetRoleplay().Empresa.PuestoNombre + ")\n");
                    }
                    break;

                case "automotriz":
                case "6":
                    if (Juego.EmpAutomotriz.Count == 0) txt.Append("No hay empleados trabajando"); else
                    foreach (GameClient empleado in Juego.EmpAutomotriz)
                    {
                        txt.Append(" - " + empleado.GetHabbo().Username + "(" + empleado.GetRoleplay().Empresa.PuestoNombre + ")\n");
                    }
                    break;
                
                case "banco":
                case "1":
                    if (Juego.EmpBanco.Count == 0) txt.Append("No hay empleados trabajando"); else
                    foreach (GameClient empleado in Juego.EmpBanco)
                    {
                        txt.Append(" - " + empleado.GetHabbo().Username + "(" + empleado.GetRoleplay().Empresa.PuestoNombre + ")\n");
                    }
                    break;

                // Dealer is reachable by three different words as well as its numeric alias.
                case "dealer":
                case "narco":
                case "narcotraficante":
                case "4":
                    if (Juego.EmpDealer.Count == 0) txt.Append("No hay empleados trabajando"); else
                    foreach (GameClient empleado in Juego.EmpDealer)
                    {
                        txt.Append(" - " + empleado.GetHabbo().Username + "(" + empleado.GetRoleplay().Empresa.PuestoNombre + ")\n");
                    }
                    break;

                case "herreria":
                case "16":
                    if (Juego.EmpHerreria.Count == 0) txt.Append("No hay empleados trabajando"); else
                    foreach (GameClient empleado in Juego.EmpHerreria)
                    {
                        txt.Append(" - " + empleado.GetHabbo().Username + "(" + empleado.GetRoleplay().Empresa.PuestoNombre + ")\n");
                    }
                    break;

                case "hospital":
                case "3":
                    if (Juego.EmpHospital.Count == 0) txt.Append("No hay empleados trabajando"); else
                    foreach (GameClient empleado in Juego.EmpHospital)
                    {
                        txt.Append(" - " + empleado.GetHabbo().Username + "(" + empleado.GetRoleplay().Empresa.PuestoNombre + ")\n");
                    }
                    break;
                
                case "policia":
                case "5":
                    if (Juego.EmpPolicia.Count == 0) txt.Append("No hay empleados trabajando"); else
                    foreach (GameClient empleado in Juego.EmpPolicia)
                    {
                        txt.Append(" - " + empleado.GetHabbo().Username + "(" + empleado.GetRoleplay().Empresa.PuestoNombre + ")\n");
                    }
                    break;

                case "taller":
                case "17":
                    if (Juego.EmpTaller.Count == 0) txt.Append("No hay empleados trabajando"); else
                    foreach (GameClient empleado in Juego.EmpTaller)
                    {
                        txt.Append(" - " + empleado.GetHabbo().Username + "(" + empleado.GetRoleplay().Empresa.PuestoNombre + ")\n");
                    }
                    break;

                case "transito":
                case "18":
                    if (Juego.EmpTransito.Count == 0) txt.Append("No hay empleados trabajando"); else
                    foreach (GameClient empleado in Juego.EmpTransito)
                    {
                        txt.Append(" - " + empleado.GetHabbo().Username + "(" + empleado.GetRoleplay().Empresa.PuestoNombre + ")\n");
                    }
                    break;
                
                case "paramedico":
                case "9":
                    if (Juego.EmpParamedico.Count == 0) txt.Append("No hay empleados trabajando"); else
                    foreach (GameClient empleado in Juego.EmpParamedico)
                    {
                        txt.Append(" - " + empleado.GetHabbo().Username + "(" + empleado.GetRoleplay().Empresa.PuestoNombre + ")\n");
                    }
                    break;

                case "swat":
                case "21":
                    if (Juego.EmpSwat.Count == 0) txt.Append("No hay empleados trabajando"); else
                    foreach (GameClient empleado in Juego.EmpSwat)
                    {
                        txt.Append(" - " + empleado.GetHabbo().Username + "(" + empleado.GetRoleplay().Empresa.PuestoNombre + ")\n");
                    }

                    break;
                
                // Farmacia has no numeric alias here, so only the word reaches this list.
                case "farmacia":
                    if (Juego.EmpFarmacia.Count == 0) txt.Append("No hay empleados trabajando"); else
                    foreach (GameClient empleado in Juego.EmpFarmacia)
                    {
                        txt.Append(" - " + empleado.GetHabbo().Username + "(" + empleado.GetRoleplay().Empresa.PuestoNombre + ")\n");
                    }
                    break;
                
                case "veterinario":
                case "20":
                    if (Juego.EmpVeterinario.Count == 0) txt.Append("No hay empleados trabajando"); else
                    foreach (GameClient empleado in Juego.EmpVeterinario)
                    {
                        txt.Append(" - " + empleado.GetHabbo().Username + "(" + empleado.GetRoleplay().Empresa.PuestoNombre + ")\n");
                    }
                    break;
                
                case "corte":
                case "10":
                    if (Juego.EmpCorte.Count == 0) txt.Append("No hay empleados trabajando"); else
                    foreach (GameClient empleado in Juego.EmpCorte)
                    {
                        txt.Append(" - " + empleado.GetHabbo().Username + "(" + empleado.GetRoleplay().Empresa.PuestoNombre + ")\n");
                    }
                    break;
                
                case "restaurante":
                case "15":
                    if (Juego.EmpRestaurante.Count == 0) txt.Append("No hay empleados trabajando"); else
                    foreach (GameClient empleado in Juego.EmpRestaurante)
                    {
                        txt.Append(" - " + empleado.GetHabbo().Username + "(" + empleado.GetRoleplay().Empresa.PuestoNombre + ")\n");
                    }
                    break;

                // Any other word or number ends up here, and the message is still sent in the same
                // notification window.
                default:
                    txt.Append("No se encontro la empresa");
                    break;
            }
            
            // Title is "Empleados de " followed by the raw argument; the three trailing empty
            // strings are passed to the composer unchanged.
            Session.SendPacket(new RoomNotificationComposer("Empleados de "+empresax, txt.ToString(), "", "", ""));
        }
    }
}
