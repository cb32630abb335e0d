/*
 * Handles the chat command that loads the armoured truck. Players pass a company-right gate, or
 * hold the 'valores' job and be on shift, and then a chain of checks. The command then picks a
 * random load and writes its id, armour and timers onto the player's roleplay state.
 * DescargarComando reads that state back later, so a load must be stored here before it can be
 * unloaded. CamionValores must already be true before this command accepts the load. A per-player
 * 'cargar_valores' entry in MultiplesColisiones throttles repeat use with a 600 cooldown.
 */
using System;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Extras;
using Plus.HabboHotel.Users;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class CargarComando : IChatCommand
    {
        public string PermissionRequired { get { return "comando_empresas_cargar"; } }
        public string Parameters { get { return ""; } }

        public string Description { get { return "Cargar camion de valores."; } }

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            // Players with neither the company right nor any company are dropped silently, without
            // a whisper.
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null) return;

            // Past that gate, the right alone is enough. Otherwise the player needs the 'valores'
            // job permission and must be on shift, and anyone else gets no reply.
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || (Juego.EmpleoPermiso(Session, "valores") && Session.GetRoleplay().Trabajando))
            {
                // The cooldown entry is created at 0 on first use, so the indexer reads below
                // never meet a missing key.
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("cargar_valores"))
                {
                    Session.GetRoleplay().MultiplesColisiones.Add("cargar_valores", 0);
                }

                // The checks run in this order, and each one returns at its first failure:
                // cooldown, delivery room, truck taken, truck already loaded, then the hourly
                // wait.
                if (Session.GetRoleplay().MultiplesColisiones["cargar_valores"] > 0)
                {
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["cargar_valores"] + "/600]", 1);
                    return;
                }
                else if (Juego.SalaPaqueteria != Room.Id)
                {
                    Session.SendWhisper("Necesitas estar en la paqueteria para cargar el camion.");
                    return;
                }
                else if (!Session.GetRoleplay().CamionValores)
                {
                    Session.SendWhisper("Necesitas ir por el camion de carga primero.");
                    return;
                }
                else if (Session.GetRoleplay().CamionCarga)
                {
                    Session.SendWhisper("El camion ya esta cargado.");
                    return;
                }
                else if ((Session.GetRoleplay().EmpleoAccion + 3600) > PlusEnvironment.GetUnixTimestamp())
                {
                    Session.SendWhisper("Debes esperar para recibir otra carga.");
                    return;
                }
                else
                {
                    Random Random = new Random();
                    // Random.Next excludes its upper bound, so Count + 1 picks levels 1 to Count.
                    int Nivel = Random.Next(1, PlusEnvironment.GetGame().ObCargasAdministrador().Cargas.Count + 1);
                    // With no loads, Next(1, 1) returns 1, and a null lookup goes to the 'no
                    // loads' whisper instead of throwing.
                    EstructuraCarga Carga = PlusEnvironment.GetGame().ObCargasAdministrador().ObtenerCarga(Nivel);
                    if (Carga != null)
                    {
                        Juego.Chat(Session, "*carga su camion con " + Carga.CargaNombre + " (carga nivel " + Carga.Nivel + ")*", ChatColor.Red);
                        Session.SendWhisper("Debes llevar esta carga a la sala " + Carga.SalaEntrega + ". Tienes 3 minutos para llegar a tu destino, no lo olvides.");

                        PlusEnvironment.GetGame().GetClientManager().CNN(Session, true, ("La camioneta de valores acaba de ser cargada y esta saliendo a su destino."));
                        // DescargarComando requires CamionCarga and a ValoresCarga of at least 1,
                        // and it looks the load up again through this stored Id.
                        Session.GetRoleplay().CamionCarga = true;
                        Session.GetRoleplay().ValoresCarga = Carga.Id;
                        // The value 3 matches the three minutes promised in the whisper, and
                        // DescargarComando sets it back to 0.
                        Session.GetRoleplay().ValoresTiempo = 3;
                        Session.GetRoleplay().ProteccionAuto = Carga.Blindaje;
                        // Stamping the current time restarts the hourly wait checked above.
                        Session.GetRoleplay().EmpleoAccion = PlusEnvironment.GetUnixTimestamp();
                        Session.GetRoleplay().AdmTiempos.CrearTiempo("valores", 1000);
                    }
                    else Session.SendWhisper("No hay cargas disponibles.");

                    // The 600 cooldown is armed even when no load was found, so a failed attempt
                    // still blocks retries.
                    Session.GetRoleplay().MultiplesColisiones["cargar_valores"] = 600;
                    Session.GetRoleplay().CheckingMultiCooldown = true;
                }
            }
        }
    }
}
