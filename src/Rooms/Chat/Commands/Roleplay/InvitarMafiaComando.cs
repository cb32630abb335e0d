/*
 * Sends a mafia invitation by recording the inviting mafia's id on the target as a pending offer
 * and telling them to answer with :aceptar. Membership itself is not changed here. The invite uses
 * its own "invitar_mafia" cooldown of 10.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms.Chat.Commands;
using Plus.HabboHotel.Rooms;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class InvitarMafiaComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_mafia_invitar"; }
        }

        public string Parameters
        {
            get { return "%usuario%"; }
        }

        public string Description
        {
            get { return "Invitar usuario a una mafia."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :invitarmafia %usuario%", 1);
                return;
            }

            if (Session.GetRoleplay().MiMafia == null)
            {
                Session.SendWhisper("No perteneces a ninguna mafia.", 1);
                return;
            }
            // Members with MafiaPuesto 1 may not invite; any other value passes.
            if (Session.GetRoleplay().MafiaPuesto == 1)
            {
                Session.SendWhisper("No puedes invitar a nuevos usuarios a la mafia.", 1);
                return;
            }

            string Nombre = Params.Length >= 1 ? Params[1] : "";
            if (string.IsNullOrEmpty(Nombre))
            {
                Session.SendWhisper("No se encontro el usuario.", 1);
                return;
            }

            // The cooldown is checked after the argument and membership checks, and it is only set
            // at the end, so earlier failures do not start it.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("invitar_mafia"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("invitar_mafia", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["invitar_mafia"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["invitar_mafia"] + "/10]", 1);
                return;
            }

            GameClient Target = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Nombre);
            // The caller cannot invite themselves, because the next check rejects anyone already
            // in a mafia. The target's room is not checked.
            if (Target == null)
            {
                Session.SendWhisper("No se encontro el usuario.", 1);
                return;
            }
            if (Target.GetRoleplay().MiMafia != null)
            {
                Session.SendWhisper("Ya pertenece a una mafia.", 1);
                return;
            }

            // Any pending drug offer is dropped, and UltimaOferta marks this mafia offer as the
            // latest. If the target already had a pending mafia invitation, OfertaMafia is
            // overwritten with this one.
            if (Target.GetRoleplay().OfertaDroga) Target.GetRoleplay().OfertaDroga = false;
            Target.GetRoleplay().OfertaMafia = Session.GetRoleplay().MiMafia.Id;
            Target.GetRoleplay().UltimaOferta = HabboHotel.Roleplay.Rol.TipoOferta.Mafia;

            HabboHotel.Roleplay.Juego.Chat(Session, "*invito a " + Target.GetHabbo().Username + " a la mafia " + Session.GetRoleplay().MiMafia.Nombre + "*", 6);
            Target.SendWhisper(Session.GetHabbo().Username + " te invito a unirte a la mafia " + Session.GetRoleplay().MiMafia.Nombre + ", usa :aceptar para unirte o ignora este mensaje.", 1);

            Session.GetRoleplay().MultiplesColisiones["invitar_mafia"] = 10;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
