/*
 * Clears every pending offer of the player at once, behind its own "ofertas_rechazar" cooldown,
 * and touches no other player, no currency and no inventory.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay {
    internal class RechazarComando : IChatCommand {
        public string PermissionRequired => "comando_ventas_rechazar";

        public string Parameters => "";

        public string Description => "Rechazar todas las ofertas.";

        public void Execute(GameClient Session, Room Room, string[] Params) {
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("ofertas_rechazar")) {
                Session.GetRoleplay().MultiplesColisiones.Add("ofertas_rechazar", 0);
            }

            if (Session.GetRoleplay().MultiplesColisiones["ofertas_rechazar"] > 0) {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["ofertas_rechazar"] + "/10]", 1);
                return;
            }

            // Resetting UltimaOferta alone already keeps the accept command from choosing any
            // branch. The per-type flags and values are cleared as well, including OfertaMejora,
            // which the accept command does not read.
            Session.GetRoleplay().UltimaOferta = Rol.TipoOferta.Ninguna;
            Session.GetRoleplay().OfertaMafia = 0;
            Session.GetRoleplay().OfertaRelacion = 0;
            Session.GetRoleplay().OfertaArma = null;
            Session.GetRoleplay().OfertaAuto = null;
            Session.GetRoleplay().OfertaAvion = null;
            Session.GetRoleplay().OfertaMejora = null;
            Session.GetRoleplay().OfertaDroga = false;
            Session.GetRoleplay().OfertaMedicina = false;
            Session.GetRoleplay().OfertaProteccion = false;
            // The offered item types go back to Ninguna, so no drug or medicine choice remains.
            Session.GetRoleplay().DrogaOferta = Rol.ObjetoMochila.Ninguna;
            Session.GetRoleplay().MedicinaOferta = Rol.ObjetoMochila.Ninguna;
            Session.SendWhisper("Todas las ofertas fueron eliminadas.", 1);
            // Unlike the other two commands, no achievement points are given here; only the
            // 10-unit cooldown is set.
            Session.GetRoleplay().MultiplesColisiones["ofertas_rechazar"] = 10;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
