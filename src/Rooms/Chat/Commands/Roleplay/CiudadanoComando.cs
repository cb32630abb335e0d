/*
 * Builds a text report of another player's roleplay record and sends it to the caller as a MOTD
 * notification. Execute first checks the argument count. It then applies a cooldown kept in the
 * caller's MultiplesColisiones dictionary under "yo" and resolves the target by username through
 * the client manager. Sections are appended in a fixed order: money, level and vitals, weekly and
 * lifetime counters, status, job and mafia, training, backpack, weapons, cars and planes. Some
 * lines depend on the caller's Rank (above 5) or VIPRank (above 1). After sending, it emotes in
 * chat, whispers the target and arms the cooldown.
 */
using System.Text;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Groups;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Mafias;
using static Plus.HabboHotel.Roleplay.Rol;
using Plus.Communication.Packets.Outgoing.Notifications;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class CiudadanoComando : IChatCommand
    {
        public string PermissionRequired => "comando_general_ciudadano";

        public string Parameters => "%usuario%";

        public string Description => "Ver las estadisticas de un ciudadano.";

        public void Execute(GameClient Session, Room Room, string[] Params)
            {
            // Params[1] is read as the username, so exactly two entries are required.
            if (Params.Length != 2)
            {
                Session.SendWhisper("El uso de este comando es - :ciudadano %usuario%", 1);
                return;
            }
            // The counter is created at 0 on first use so the indexer reads below never throw
            // KeyNotFoundException.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("yo"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("yo", 0);
            }

            // Any positive value means the cooldown is still running; the whisper shows it against
            // the 5 assigned at the end of a successful report.
            if (checked(Session.GetRoleplay().MultiplesColisiones["yo"]) > 0)
            {
                Session.SendWhisper("Relajate! [" + checked(Session.GetRoleplay().MultiplesColisiones["yo"]) + "/5]");
                return;
            }

            // When the lookup returns null the caller is only whispered and no cooldown is set, so
            // a mistyped name can be retried at once.
            GameClient Usuario = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Params[1]);
            if (Usuario == null)
            {
                Session.SendWhisper("No se encontro el usuario.", 1);
            }
            else
            {
                // Filled by TryGetGroup for the target's company further down; it stays null when
                // the target has no Empresa.
                Group Group = null;
                StringBuilder Esta = new StringBuilder();

                Esta.Append("Estadisticas de " + Usuario.GetHabbo().Username + ":\n\n");

                // Staff callers (Rank above 5) see wallet Credits and CuentaBancaria directly;
                // other callers go through the VIPRank check below.
                if (Session.GetHabbo().Rank > 5)
                {
                    Esta.Append("Billetera: $" + Usuario.GetHabbo().Credits + "\n");
                    Esta.Append("Cuenta Bancaria: " + Usuario.GetRoleplay().CuentaBancaria + "\n\n");
                }
                else
                {
                    // For non-staff callers the wallet and bank lines are shown only when the
                    // caller's VIPRank is above 1.
                    Esta.Append("Billetera: " + (Session.GetHabbo().VIPRank > 1 ? ("$" + Usuario.GetHabbo().Credits) : "Informacion no disponible") + "\n\n");
                    Esta.Append("Cuenta Bancaria: " + (Session.GetHabbo().VIPRank > 1 ? ("$" + Usuario.GetRoleplay().CuentaBancaria) : "Informacion no disponible") + "\n\n");
                }

                Esta.Append("Nivel: " + Usuario.GetRoleplay().Nivel + "\n");
                // Below level 25, NivelesRol.niveles is indexed with the next level, so a level 3
                // target shows Experiencia against niveles[4]. At 25 or more the lookup is skipped
                // and the max-level text is written instead.
                Esta.Append("Experiencia: " + (Usuario.GetRoleplay().Nivel >= 25 ? "¡Nivel Maximo!\n\n" : ("" + Usuario.GetRoleplay().Experiencia + " de " + NivelesRol.niveles[checked(Usuario.GetRoleplay().Nivel + 1)] + "\n\n")));
                // Vida with VidaMaxima, Energia and Proteccion are shown only to staff callers,
                // while Hambre below is shown to everyone.
                if (Session.GetHabbo().Rank > 5)
                {
                    Esta.Append("Vida: " + Usuario.GetRoleplay().Vida + "/" + Usuario.GetRoleplay().VidaMaxima + "\n");
                    Esta.Append("Energia: " + Usuario.GetRoleplay().Energia + "\n");
                    Esta.Append("Proteccion: " + Usuario.GetRoleplay().Proteccion + "\n");
                }
                Esta.Append("Hambre: " + Usuario.GetRoleplay().Hambre + "\n");
                Esta.Append("Ebriedad: Proximamente\n");

              

                // Weekly figures come from CuentaSemanal with a TipoSemanales key. The lifetime
                // section uses CuentaEstadisticas with TipoEstadistica, plus Conocimiento and
                // Turnos read directly.
                Esta.Append("Numeros Semanales:\n\n");
                Esta.Append("Turnos: " + Usuario.GetRoleplay().CuentaSemanal(TipoSemanales.Turnos) + "\n");
                Esta.Append("Asesinatos: " + Usuario.GetRoleplay().CuentaSemanal(TipoSemanales.Asesinatos) + "\n");
                Esta.Append("Muertes: " + Usuario.GetRoleplay().CuentaSemanal(TipoSemanales.Muertes) + "\n");
                Esta.Append("Curados: " + Usuario.GetRoleplay().CuentaSemanal(TipoSemanales.Curados) + "\n");
                Esta.Append("Revividos: " + Usuario.GetRoleplay().CuentaSemanal(TipoSemanales.Revividos) + "\n");
                Esta.Append("Arrestados: " + Usuario.GetRoleplay().CuentaSemanal(TipoSemanales.Arrestado) + "\n");
                Esta.Append("Arrestos: " + Usuario.GetRoleplay().CuentaSemanal(TipoSemanales.Arrestos) + "\n\n");

                Esta.Append("Numeros Totales:\n\n");
                Esta.Append("Conocimiento: " + Usuario.GetRoleplay().Conocimiento + "\n");
                Esta.Append("Turnos: " + Usuario.GetRoleplay().Turnos + "\n");
                Esta.Append("Golpes Dados: " + Usuario.GetRoleplay().CuentaEstadisticas(TipoEstadistica.GolpesDados) + "\n");
                Esta.Append("Golpes Recibidos: " + Usuario.GetRoleplay().CuentaEstadisticas(TipoEstadistica.GolpesRecibidos) + "\n");
                Esta.Append("Asesinatos: " + Usuario.GetRoleplay().CuentaEstadisticas(TipoEstadistica.Asesinatos) + "\n");
                Esta.Append("Asesinatos con Arma: " + Usuario.GetRoleplay().CuentaEstadisticas(TipoEstadistica.AsesinatosArma) + "\n");
                Esta.Append("Asesinatos a Golpes: " + Usuario.GetRoleplay().CuentaEstadisticas(TipoEstadistica.AsesinatosGolpe) + "\n");
                Esta.Append("Muertes: " + Usuario.GetRoleplay().CuentaEstadisticas(TipoEstadistica.Muertes) + "\n");
                Esta.Append("Muertes con Arma: " + Usuario.GetRoleplay().CuentaEstadisticas(TipoEstadistica.MuertesArma) + "\n");
                Esta.Append("Muertes a Golpes: " + Usuario.GetRoleplay().CuentaEstadisticas(TipoEstadistica.MuertesGolpe) + "\n");
                Esta.Append("Arrestos: " + Usuario.GetRoleplay().CuentaEstadisticas(TipoEstadistica.Arrestos) + "\n");
                Esta.Append("Arrestado: " + Usuario.GetRoleplay().CuentaEstadisticas(TipoEstadistica.Arrestado) + "\n");
                Esta.Append("Revividos: " + Usuario.GetRoleplay().CuentaEstadisticas(TipoEstadistica.Revividos) + "\n");
                Esta.Append("Curados: " + Usuario.GetRoleplay().CuentaEstadisticas(TipoEstadistica.Curados) + "\n");
                Esta.Append("Explosivos Detonados: " + Usuario.GetRoleplay().CuentaEstadisticas(TipoEstadistica.ExplosivosDetonados) + "\n");
                Esta.Append("Puntos de Purga: " + Usuario.GetRoleplay().CuentaEstadisticas(TipoEstadistica.PuntosPurga) + "\n");
                Esta.Append("Suicidios: " + Usuario.GetRoleplay().CuentaEstadisticas(TipoEstadistica.Suicidios) + "\n");
                Esta.Append("Abrazos: " + Usuario.GetRoleplay().CuentaEstadisticas(TipoEstadistica.Abrazos) + "\n\n");

                Esta.Append("Estado Actual:\n\n");
                // The status lines are plain flag checks, and a RelacionId of 0 counts as having
                // no relationship.
                Esta.Append("Vivo: " + (Usuario.GetRoleplay().Muerto ? "¡Muert@!\n" : "¡Con vida!\n"));
                Esta.Append("Arrestado: " + (Usuario.GetRoleplay().Arrestado ? "¡Aprendiendo su leccion!\n" : "¡Un ciudadano ejemplar!\n"));
                Esta.Append("Relacion: " + (Usuario.GetRoleplay().RelacionId != 0 ? "¡Tienes una relacion!\n\n" : "¡Esta solter@!\n\n"));

                Esta.Append("Vida:\n\n");
                // With an Empresa set, the job lines appear only if the group manager finds the
                // group by its Id. If that lookup fails, neither the job lines nor "Desempleado"
                // are written.
                if (Usuario.GetRoleplay().Empresa != null)
                {
                    if (PlusEnvironment.GetGame().GetGroupManager().TryGetGroup(Usuario.GetRoleplay().Empresa.Id, out Group))
                    {
                        Esta.Append("Empleo: " + Group.Name + "\n");
                        Esta.Append("Puesto Empleo: " + Usuario.GetRoleplay().Empresa.PuestoNombre + "\n");
                    }
                }
                else
                {
                    Esta.Append("Desempleado\n");
                }
                // The mafia rank text comes from Mafias.ObtenerPuesto using the mafia Id and the
                // target's MafiaPuesto. Contributions are the AsesinatosMafia counter.
                if (Usuario.GetRoleplay().MiMafia != null)
                {
                    Esta.Append("Mafia: " + Usuario.GetRoleplay().MiMafia.Nombre + "\n");
                    Esta.Append("Mafia Puesto: " + Mafias.ObtenerPuesto(Usuario.GetRoleplay().MiMafia.Id, Usuario.GetRoleplay().MafiaPuesto) + "\n");
                    Esta.Append("Contribuciones: " + Usuario.GetRoleplay().CuentaEstadisticas(TipoEstadistica.AsesinatosMafia) + " asesinatos\n");
                }
                else
                {
                    Esta.Append("No perteneces a ninguna mafia\n");
                }
                // An empty Combate or Libro string means nothing recorded yet, and a placeholder
                // sentence is written instead.
                Esta.Append("Ultimo Comando de Combate: " + (Usuario.GetRoleplay().Combate != "" ? (Usuario.GetRoleplay().Combate + "\n") : "No a usado comando aun\n"));
                // Displayed bonuses are derived from the levels: FuerzaNivel 4 shows +12 per hit
                // (4 * 3), and DefensaNivel 4 shows +40 maximum health (4 * 10).
                Esta.Append("Nivel de Fuerza: " + Usuario.GetRoleplay().FuerzaNivel + " (bonus +" + checked(Usuario.GetRoleplay().FuerzaNivel * 3) + " por golpes)\n");
                Esta.Append("Nivel de Defensa: " + Usuario.GetRoleplay().DefensaNivel + " (bonus +" + checked(Usuario.GetRoleplay().DefensaNivel * 10) + " vida maxima)\n");
                Esta.Append("Ultimo Libro Leido: " + (Usuario.GetRoleplay().Libro != "" ? (Usuario.GetRoleplay().Libro + "\n") : "No a leido ningun libro aun\n\n"));
                if(Session.GetHabbo().Rank > 5) {
                    // Training progress is staff-only. Below level 10 the experience is compared
                    // with NivelesEntrenamiento at the next level, so FuerzaNivel 2 reads entry 3.
                    // Level 10 and above shows the max text.
                    Esta.Append("Experiencia Fuerza: " + (Usuario.GetRoleplay().FuerzaNivel >= 10 ? "¡Nivel Maximo!\n" : ("" + Usuario.GetRoleplay().FuerzaExperiencia + " de " + NivelesRol.NivelesEntrenamiento[checked(Usuario.GetRoleplay().FuerzaNivel + 1)] + "\n")));
                    Esta.Append("Experiencia Defensa: " + (Usuario.GetRoleplay().DefensaNivel >= 10 ? "¡Nivel Maximo!\n" : ("" + Usuario.GetRoleplay().DefensaExperiencia + " de " + NivelesRol.NivelesEntrenamiento[checked(Usuario.GetRoleplay().DefensaNivel + 1)] + "\n")));
                }    
                Esta.Append("Mochila:\n\n");
                // Backpack counts come from MisObjetos with an ObjetoMochila key, one line per
                // item type.
                Esta.Append("Botiquines: " + Usuario.GetRoleplay().MisObjetos(ObjetoMochila.Botiquines) + "\n");
                Esta.Append("Energizantes: " + Usuario.GetRoleplay().MisObjetos(ObjetoMochila.Energizantes) + "\n");
                Esta.Append("Protecciones: " + Usuario.GetRoleplay().MisObjetos(ObjetoMochila.Protecciones) + "\n");
                Esta.Append("Marihuana: " + Usuario.GetRoleplay().MisObjetos(ObjetoMochila.Marihuana) + "\n");
                Esta.Append("Heroina: " + Usuario.GetRoleplay().MisObjetos(ObjetoMochila.Heroina) + "\n");
                Esta.Append("Extasis: " + Usuario.GetRoleplay().MisObjetos(ObjetoMochila.Extasis) + "\n");
                Esta.Append("Lsd: " + Usuario.GetRoleplay().MisObjetos(ObjetoMochila.Lsd) + "\n");
                Esta.Append("Cocaina: " + Usuario.GetRoleplay().MisObjetos(ObjetoMochila.Cocaina) + "\n");
                Esta.Append("Hongos: " + Usuario.GetRoleplay().MisObjetos(ObjetoMochila.Hongos) + "\n");
                Esta.Append("Explosivos:" + Usuario.GetRoleplay().MisObjetos(ObjetoMochila.Explosivos) + "\n\n");
                Esta.Append("Armas:\n\n");
                // InventarioBalas appears only when above 1. Weapons with Rango set also show
                // BalasCartucho plus BalasInv, e.g. 6 loaded and 30 carried gives 36. An empty
                // dictionary prints one placeholder line.
                if (Usuario.GetRoleplay().MisArmas.Count >= 1)
                {
                    foreach (RolArmas Arma in Usuario.GetRoleplay().MisArmas.Values)
                    {
                        Esta.Append("- " + Arma.Arma + " " + (Arma.InventarioBalas > 1 ? (Arma.InventarioBalas + " balas") : "") + " " + (Arma.Rango ? ("con " + checked(Arma.BalasCartucho + Arma.BalasInv) + " balas totales") : "") + "\n");
                    }
                }
                else
                {
                    Esta.Append("No tienes armas\n\n");
                }

                // Cars and planes are listed from their dictionaries' values with Combustible; an
                // empty collection prints a placeholder.
                Esta.Append("Autos:\n\n");
                if (Usuario.GetRoleplay().MisAutos.Count >= 1)
                {
                    foreach (RolAutos Auto in Usuario.GetRoleplay().MisAutos.Values)
                    {
                        Esta.Append("- " + Auto.Garage + " con " + Auto.Combustible + " combustible\n");
                    }
                }
                else
                {
                    Esta.Append("No tienes autos\n\n");
                }

                Esta.Append("Aviones:\n\n");
                if (Usuario.GetRoleplay().MisAviones.Count >= 1)
                {
                    foreach (RolAviones Avion in Usuario.GetRoleplay().MisAviones.Values)
                    {
                        Esta.Append("- " + Avion.Avion + " con " + Avion.Combustible + " combustible\n");
                    }
                }
                else
                {
                    Esta.Append("No tienes aviones\n\n");
                }

                // The whole report goes to the caller as a single notification; the target only
                // receives the whisper below.
                Session.SendPacket(new MOTDNotificationComposer(Esta.ToString()));

                Juego.Chat(Session, ("*comenzo a ver las estadisticas de " + Usuario.GetHabbo().Username + "*"), 6);
                Usuario.SendWhisper(Session.GetHabbo().Username + " comenzo a ver tus estadisticas.", 0);
                // The cooldown is armed only on this successful path, so the next call is blocked
                // while the "yo" counter stays above 0.
                Session.GetRoleplay().MultiplesColisiones["yo"] = 5;
                Session.GetRoleplay().CheckingMultiCooldown = true;
            }
        }
    }
}
