/*
 * Builds the player's full status report as one text block and sends it in a notification window.
 * The report covers money, level, health, weekly and lifetime counters, current state, job and
 * mafia, training levels, backpack items, weapons, cars, planes and the active countdown. Values
 * come from the Habbo object, the roleplay profile, the group manager and the level tables in
 * NivelesRol. The command shares its "yo" cooldown key and 5-step limit with the timers command.
 */
using System.Linq;
using System.Text;

using Plus.HabboHotel.Users;
using Plus.HabboHotel.GameClients;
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
using Plus.HabboHotel.Groups;

using Plus.Database.Interfaces;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class YoComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_general_yo"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Yo."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // The "yo" key is shared with the timers command, so either command arms the cooldown
            // for both.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("yo")) { Session.GetRoleplay().MultiplesColisiones.Add("yo", 0); }
            if (Session.GetRoleplay().MultiplesColisiones["yo"] > 0) { Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["yo"] + "/5]", 0); return; }

            // Empresa stays null unless the group lookup further down succeeds; it only serves as
            // that lookup's out target.
            Group Empresa = null;

            StringBuilder Comandos = new StringBuilder();
            Comandos.Append("Tus Estadisticas:\n\n");
            Comandos.Append("Billetera: $" + Session.GetHabbo().Credits + "\n");
            Comandos.Append("Diamantes: $" + Session.GetHabbo().Diamonds + "\n");
            // Staff with a rank above 5 always see the balance; everyone else sees it only with
            // VIP rank 2 or higher, otherwise they are told to visit the bank.
            if(Session.GetHabbo().Rank > 5)
                Comandos.Append("Cuenta Bancaria: $" + Session.GetRoleplay().CuentaBancaria + "\n\n");
            else
                Comandos.Append("Cuenta Bancaria: " + ((Session.GetHabbo().VIPRank > 1) ? ("$" + Session.GetRoleplay().CuentaBancaria) : "Visita el Banco") + "\n\n");
            Comandos.Append("Nivel: " + Session.GetRoleplay().Nivel + "\n");
            // At level 25 or above the maximum-level text replaces the threshold; below that, the
            // next level's entry is read, so a level 3 player sees their experience against
            // niveles[4].
            Comandos.Append("Experiencia: " + ((Session.GetRoleplay().Nivel >= 25) ? ("¡Nivel Maximo!\n\n") : (Session.GetRoleplay().Experiencia + " de " + NivelesRol.niveles[Session.GetRoleplay().Nivel + 1] + "\n\n")));
            // Health is shown as current over maximum.
            Comandos.Append("Vida: " + Session.GetRoleplay().Vida + "/" + Session.GetRoleplay().VidaMaxima + "\n");
            Comandos.Append("Energia: " + Session.GetRoleplay().Energia + "\n");
            Comandos.Append("Hambre: " + Session.GetRoleplay().Hambre + "\n");
            Comandos.Append("Ebriedad: " + "Proximamente" + "\n");
            Comandos.Append("Drogradicción: " + "Proximamente" + "\n");
            Comandos.Append("Proteccion: " + Session.GetRoleplay().Proteccion + "\n");
            // The weekly counters are read with CuentaSemanal and the lifetime ones further down
            // with CuentaEstadisticas, each keyed by its own enum.
            Comandos.Append("Numeros Semanales:\n\n");
            Comandos.Append("Turnos: " + Session.GetRoleplay().CuentaSemanal(Rol.TipoSemanales.Turnos) + "\n");
            Comandos.Append("Asesinatos: " + Session.GetRoleplay().CuentaSemanal(Rol.TipoSemanales.Asesinatos) + "\n");
            Comandos.Append("Muertes: " + Session.GetRoleplay().CuentaSemanal(Rol.TipoSemanales.Muertes) + "\n");
            Comandos.Append("Curados: " + Session.GetRoleplay().CuentaSemanal(Rol.TipoSemanales.Curados) + "\n");
            Comandos.Append("Revividos: " + Session.GetRoleplay().CuentaSemanal(Rol.TipoSemanales.Revividos) + "\n");
            Comandos.Append("Arrestados: " + Session.GetRoleplay().CuentaSemanal(Rol.TipoSemanales.Arrestado) + "\n");
            Comandos.Append("Arrestos: " + Session.GetRoleplay().CuentaSemanal(Rol.TipoSemanales.Arrestos) + "\n\n");
            Comandos.Append("Numeros Totales:\n\n");
            Comandos.Append("Conocimiento: " + Session.GetRoleplay().Conocimiento + "\n");
            Comandos.Append("Turnos: " + Session.GetRoleplay().Turnos + "\n");
            Comandos.Append("Golpes Dados: " + Session.GetRoleplay().CuentaEstadisticas(Rol.TipoEstadistica.GolpesDados) + "\n");
            Comandos.Append("Golpes Recibidos: " + Session.GetRoleplay().CuentaEstadisticas(Rol.TipoEstadistica.GolpesRecibidos) + "\n");
            Comandos.Append("Asesinatos: " + Session.GetRoleplay().CuentaEstadisticas(Rol.TipoEstadistica.Asesinatos) + "\n");
            Comandos.Append("Asesinatos con Arma: " + Session.GetRoleplay().CuentaEstadisticas(Rol.TipoEstadistica.AsesinatosArma) + "\n");
            Comandos.Append("Asesinatos a Golpes: " + Session.GetRoleplay().CuentaEstadisticas(Rol.TipoEstadistica.AsesinatosGolpe) + "\n");
            Comandos.Append("Muertes: " + Session.GetRoleplay().CuentaEstadisticas(Rol.TipoEstadistica.Muertes) + "\n");
            Comandos.Append("Muertes con Arma: " + Session.GetRoleplay().CuentaEstadisticas(Rol.TipoEstadistica.MuertesArma) + "\n");
            Comandos.Append("Muertes a Golpes: " + Session.GetRoleplay().CuentaEstadisticas(Rol.TipoEstadistica.MuertesGolpe) + "\n");
            Comandos.Append("Arrestos: " + Session.GetRoleplay().CuentaEstadisticas(Rol.TipoEstadistica.Arrestos) + "\n");
            Comandos.Append("Arrestado: " + Session.GetRoleplay().CuentaEstadisticas(Rol.TipoEstadistica.Arrestado) + "\n");
            Comandos.Append("Revividos: " + Session.GetRoleplay().CuentaEstadisticas(Rol.TipoEstadistica.Revividos) + "\n");
            Comandos.Append("Curados: " + Session.GetRoleplay().CuentaEstadisticas(Rol.TipoEstadistica.Curados) + "\n");
            Comandos.Append("Explosivos Detonados: " + Session.GetRoleplay().CuentaEstadisticas(Rol.TipoEstadistica.ExplosivosDetonados) + "\n");
            Comandos.Append("Puntos de Purga: " + Session.GetRoleplay().CuentaEstadisticas(Rol.TipoEstadistica.PuntosPurga) + "\n");
            Comandos.Append("Suicidios: " + Session.GetRoleplay().CuentaEstadisticas(Rol.TipoEstadistica.Suicidios) + "\n");
            Comandos.Append("Abrazos: " + Session.GetRoleplay().CuentaEstadisticas(Rol.TipoEstadistica.Abrazos) + "\n\n");
            // Each state line picks one of two fixed phrases from a boolean; a RelacionId of 0
            // counts as having no relationship.
            Comandos.Append("Estado Actual:\n\n");
            Comandos.Append("Vivo: " + ((Session.GetRoleplay().Muerto) ? ("¡Lo sentimos estas muert@!\n") : ("¡Estas con vida!\n")));
            Comandos.Append("Arrestado: " + ((Session.GetRoleplay().Arrestado) ? ("¡Aprende tu leccion criminal!\n") : ("¡Eres un ciudadano ejemplar!\n")));
            Comandos.Append("Relacion: " + ((Session.GetRoleplay().RelacionId != 0) ? ("¡Ya tienes una relacion!\n\n") : ("¡Estas soltero!\n\n")));
            Comandos.Append("Vida:\n\n");
            // A player with a company whose Id the group manager cannot find gets no job line at
            // all, neither the job name nor "Desempleado".
            if (Session.GetRoleplay().Empresa != null)
            {
                // The group name comes from the group manager, while the position name comes from
                // the player's own Empresa record.
                if(PlusEnvironment.GetGame().GetGroupManager().TryGetGroup(Session.GetRoleplay().Empresa.Id, out Empresa))
                {
                    Comandos.Append("Empleo: " + Empresa.Name + "\n");
                    Comandos.Append("Puesto Empleo: " + Session.GetRoleplay().Empresa.PuestoNombre + "\n");
                }
            }
            else
                Comandos.Append("Desempleado\n");
            if (Session.GetRoleplay().MiMafia != null)
            {
                Comandos.Append("Mafia: " + Session.GetRoleplay().MiMafia.Nombre + "\n");
                // The position text is looked up from the mafia's Id and the player's MafiaPuesto
                // value.
                Comandos.Append("Mafia Puesto: " + Plus.HabboHotel.Roleplay.Mafias.Mafias.ObtenerPuesto(Session.GetRoleplay().MiMafia.Id, Session.GetRoleplay().MafiaPuesto) + "\n");
                Comandos.Append("Contribuciones: " + Session.GetRoleplay().CuentaEstadisticas(Rol.TipoEstadistica.AsesinatosMafia) + " asesinatos\n");
            }
            else
                Comandos.Append("No perteneces a ninguna mafia\n");
            // The last combat command is printed as stored unless it equals the empty string, in
            // which case a fallback sentence is shown; Libro below follows the same rule.
            Comandos.Append("Ultimo Comando de Combate: " + ((Session.GetRoleplay().Combate != "") ? ("" + Session.GetRoleplay().Combate + "\n") : "No haz usado comando aun\n"));
            // The strength bonus is level times 3, so level 4 shows "+12".
            Comandos.Append("Nivel de Fuerza: " + Session.GetRoleplay().FuerzaNivel + " (bonus +" + (Session.GetRoleplay().FuerzaNivel * 3) + " por golpes)\n");
            // For strength levels of 10 or more the maximum text is shown, so NivelesEntrenamiento
            // is only read at indices 1 to 10, one above the current level.
            Comandos.Append("Experiencia Fuerza: " + ((Session.GetRoleplay().FuerzaNivel >= 10) ? ("¡Nivel Maximo!\n") : (Session.GetRoleplay().FuerzaExperiencia + " de " + NivelesRol.NivelesEntrenamiento[Session.GetRoleplay().FuerzaNivel + 1] + "\n")));
            // The defence bonus is level times 10, so level 4 shows "+40".
            Comandos.Append("Nivel de Defensa: " + Session.GetRoleplay().DefensaNivel + " (bonus +" + (Session.GetRoleplay().DefensaNivel * 10) + " vida maxima)\n");
            // Defence uses the same cutoff of 10 and the same table as strength, so a defence
            // level from 10 up to the VIP cap of 15 in the running command shows the maximum text.
            Comandos.Append("Experiencia Defensa: " + ((Session.GetRoleplay().DefensaNivel >= 10) ? ("¡Nivel Maximo!\n") : (Session.GetRoleplay().DefensaExperiencia + " de " + NivelesRol.NivelesEntrenamiento[Session.GetRoleplay().DefensaNivel + 1] + "\n")));
            Comandos.Append("Ultimo Libro Leido: " + ((Session.GetRoleplay().Libro != "") ? ("" + Session.GetRoleplay().Libro + "\n") : "No haz leido ningun libro aun\n"));
            Comandos.Append("Mochila:\n\n");
            Comandos.Append("Botiquines: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Botiquines) + "\n");
            Comandos.Append("Energizantes: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Energizantes) + "\n");
            Comandos.Append("Protecciones: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Protecciones) + "\n");
            Comandos.Append("Marihuana: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Marihuana) + "\n");
            Comandos.Append("Heroina: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Heroina) + "\n");
            Comandos.Append("Extasis: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Extasis) + "\n");
            Comandos.Append("Lsd: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Lsd) + "\n");
            Comandos.Append("Cocaina: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Cocaina) + "\n");
            Comandos.Append("Hongos: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Hongos) + "\n");
            Comandos.Append("Sardinas: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Sardina) + "\n");
            Comandos.Append("Tiburones: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Tiburon) + "\n");
            // Gold is the only backpack entry printed with a unit, kilograms; the others are plain
            // counts.
            Comandos.Append("Oro: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Oro) + "kg\n");
            Comandos.Append("Rubis: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Rubi) + "\n");
            Comandos.Append("Diamantes: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Diamante) + "\n");
            Comandos.Append("Esmeraldas: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Esmeralda) + "\n\n");
            Comandos.Append("Armas:\n\n");
            // An empty weapon collection prints a single line; otherwise each weapon gets its own
            // line.
            if (Session.GetRoleplay().MisArmas.Count >= 1)
            {
                // ToList copies the values first, so the loop runs over a snapshot rather than the
                // live collection.
                foreach (RolArmas Arma in Session.GetRoleplay().MisArmas.Values.ToList())
                {
                    // A bullet count is printed only when InventarioBalas is above 1. Ranged
                    // weapons also show magazine plus inventory bullets, so 6 and 24 give "con 30
                    // balas totales".
                    Comandos.Append("- " + Arma.Arma + " " + ((Arma.InventarioBalas > 1) ? (Arma.InventarioBalas + " balas") : "") + " " + ((Arma.Rango) ? ("con " + (Arma.BalasCartucho + Arma.BalasInv) + " balas totales") : "") + "\n");
                }
            }
            else
                Comandos.Append("No tienes armas\n\n");
            Comandos.Append("Autos:\n\n");
            // Cars and planes follow the same pattern as weapons: one line per entry with its
            // fuel, or a single line when there are none.
            if (Session.GetRoleplay().MisAutos.Count >= 1)
            {
                foreach (RolAutos Auto in Session.GetRoleplay().MisAutos.Values.ToList())
                {
                    Comandos.Append("- " + Auto.Garage + " con " + Auto.Combustible + " combustible\n");
                }
            }
            else
                Comandos.Append("No tienes autos\n\n");
            Comandos.Append("Aviones:\n\n");
            if (Session.GetRoleplay().MisAviones.Count >= 1)
            {
                foreach (RolAviones Avion in Session.GetRoleplay().MisAviones.Values.ToList())
                {
                    Comandos.Append("- " + Avion.Avion + " con " + Avion.Combustible + " combustible\n");
                }
            }
            else
                Comandos.Append("No tienes aviones\n\n");
            // This chain repeats the timers command: only the first true flag is reported, in the
            // same priority order.
            Comandos.Append("Tiempos:\n\n");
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

            // The whole report goes out in one notification, so every section above is built
            // before anything is sent.
            Session.SendPacket(new MOTDNotificationComposer(Comandos.ToString()));
            // Arming the shared "yo" counter also blocks the timers command until it reaches zero.
            Session.GetRoleplay().MultiplesColisiones["yo"] = 5;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
