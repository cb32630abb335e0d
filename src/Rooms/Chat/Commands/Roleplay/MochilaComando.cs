/*
 * Implements the :mochila chat command, which shows the caller their money, bank balance, carried
 * drugs, products, weapons and explosives. Execute is throttled by a cooldown of 5 under the
 * "mochila" key. When the cooldown is free, it builds the text with a StringBuilder, sends it as a
 * MOTD notification, posts an action line and restarts the cooldown. Apart from that cooldown, it
 * only reads the caller's state.
 */
using System.Text;
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    /// <summary>
    /// Class MochilaComando.
    /// </summary>
    class MochilaComando : IChatCommand
    {
        /// <summary>
        /// Gets the permission required.
        /// </summary>
        /// <value>The permission required.</value>
        public string PermissionRequired
        {
            get { return "comando_general_mochila"; }
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public string Parameters
        {
            get { return ""; }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return "Ver mi mochila."; }
        }

        /// <summary>
        /// Executes the specified session.
        /// </summary>
        /// <param name="Session">The session.</param>
        /// <param name="Room">The room.</param>
        /// <param name="Params">The parameters.</param>
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // A missing entry is seeded with 0 so the read below cannot fail on first use. Any
            // positive value blocks the command and is shown against 5.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("mochila"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("mochila", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["mochila"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["mochila"] + "/5]");
                return;
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Mochila:\n\n");
                sb.Append("Dinero: $" + Session.GetHabbo().Credits + "\n");
                sb.Append("Cuenta Bancaria: $" + Session.GetRoleplay().CuentaBancaria + "\n\n");
                sb.Append("Drogas:\n");
                // Each MisObjetos call supplies the caller's value for one Rol.ObjetoMochila kind,
                // which is written on its own line.
                sb.Append("Marihuana: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Marihuana) + "\n");
                sb.Append("Heroina: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Heroina) + "\n");
                sb.Append("Extasis: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Extasis) + "\n");
                sb.Append("Lsd: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Lsd) + "\n");
                sb.Append("Cocaina: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Cocaina) + "\n");
                sb.Append("Hongos: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Hongos) + "\n");
                sb.Append("Productos:\n\n");
                sb.Append("Energizantes: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Energizantes) + "\n");
                sb.Append("Botiquines: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Botiquines) + "\n");
                sb.Append("Protecciones: " + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Protecciones) + "\n");
                sb.Append("Armas:\n");
                // Weapons come from MisArmas. An empty collection prints a single placeholder line
                // instead.
                if (Session.GetRoleplay().MisArmas.Count >= 1)
                {
                    foreach (var Arma in Session.GetRoleplay().MisArmas.Values)
                    {
                        // A weapon name gets an "s" when InventarioBalas is above 1. Ranged
                        // weapons (Rango) also show BalasCartucho plus BalasInv; for example,
                        // pistola with InventarioBalas 2, BalasCartucho 6 and BalasInv 12 gives "-
                        // pistolas con 18 balas totales".
                        sb.Append("- " + Arma.Arma + ((Arma.InventarioBalas > 1) ? "s" : "") + " " + ((Arma.Rango) ? "con " + (Arma.BalasCartucho + Arma.BalasInv) + " balas totales" : "") + "\n");
                    }
                }
                else
                {
                    sb.Append("No tienes armas.\n");
                }
                sb.Append("Explosivos:" + Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Explosivos) + "\n");

                // The whole text goes out in one MOTD packet, so the newlines added by the builder
                // provide all of the layout.
                Session.SendPacket(new MOTDNotificationComposer(sb.ToString()));
                Juego.Chat(Session, "*abre su mochila y comienza a ver sus objetos*", 6);

                // The cooldown restarts at 5, and CheckingMultiCooldown is raised with it.
                Session.GetRoleplay().MultiplesColisiones["mochila"] = 5;
                Session.GetRoleplay().CheckingMultiCooldown = true;
            }
        }
    }
}
