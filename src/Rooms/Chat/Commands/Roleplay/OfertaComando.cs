/*
 * Whispers the type of the player's pending offer, taken from UltimaOferta, or says there is none,
 * behind its own "mis_ofertas" cooldown in MultiplesColisiones.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Users;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay {
    internal class OfertaComando : IChatCommand {
        public string PermissionRequired => "comando_ventas_oferta";

        public string Parameters => "";

        public string Description => "Ver oferta activa.";

        public void Execute(GameClient Session, Room Room, string[] Params) {
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("mis_ofertas")) {
                Session.GetRoleplay().MultiplesColisiones.Add("mis_ofertas", 0);
            }

            if (Session.GetRoleplay().MultiplesColisiones["mis_ofertas"] > 0) {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["mis_ofertas"] + "/10]", 1);
                return;
            }

            // The enum value is joined into the text, so the whisper shows its name, for example
            // Armas or Novios.
            if (Session.GetRoleplay().UltimaOferta != Rol.TipoOferta.Ninguna)
                Session.SendWhisper("Tienes una oferta de " + Session.GetRoleplay().UltimaOferta, 1);
            else
                Session.SendWhisper("No tienes ofertas actualmente.", 1);

            // Each allowed call adds 5 achievement points and sets the cooldown to 10; a call
            // refused by the cooldown returns before this.
            Session.GetHabbo().GetStats().AchievementPoints += 5;
            Session.GetRoleplay().MultiplesColisiones["mis_ofertas"] = 10;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
