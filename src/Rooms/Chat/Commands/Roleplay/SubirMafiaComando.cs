/*
 * Promotes a member of the caller's mafia to rank 2, which the messages call the highest,
 * following the same steps as BajarMafiaComando under its own "ascender_mafia" key. The caller
 * must be the founder. The target must be online in any room, belong to the same mafia by Id and
 * not already hold rank 2. Each check returns early in order, and only a successful promotion
 * saves state, notifies both players and sets the 15-unit cooldown.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class SubirMafiaComando : IChatCommand
    {
        public string PermissionRequired => "comando_mafia_ascender";

        public string Parameters => "%usuario%";

        public string Description => "Ascender usuario de una mafia.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("ascender_mafia"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("ascender_mafia", 0);
            }
            // The cooldown check comes first, so a blocked caller sees the counter before any
            // membership or syntax error.
            if (Session.GetRoleplay().MultiplesColisiones["ascender_mafia"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["ascender_mafia"] + "/15]", 1);
                return;
            }
            if (Session.GetRoleplay().MiMafia == null)
            {
                Session.SendWhisper("No perteneces a ninguna mafia.", 1);
                return;
            }
            if (Session.GetRoleplay().MiMafia.Fundador != Session.GetHabbo().Id)
            {
                Session.SendWhisper("No puedes ascender a usuarios de la mafia.", 1);
                return;
            }
            // With only Params[0] present there is no name to read, so the syntax hint is sent;
            // Params[1] is read only after this guard.
            if (Params.Length == 1)
            {
                Session.SendWhisper("Error en la sintaxis del comando - :ascendermafia %usuario%.", 1);
                return;
            }
            string Usuario = Params.Length >= 1 ? Params[1] : "";
            if (string.IsNullOrEmpty(Usuario))
            {
                Session.SendWhisper("No pse encontro el usuario.", 1);
                return;
            }
            GameClient Target = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Usuario);
            if (Target == null)
            {
                Session.SendWhisper("No se encontro el usuario.", 1);
                return;
            }
            if (Target.GetRoleplay().MiMafia == null || Target.GetRoleplay().MiMafia.Id != Session.GetRoleplay().MiMafia.Id)
            {
                Session.SendWhisper("No puedes ascender a este usuario.", 1);
                return;
            }
            // These commands assign only ranks 1 and 2, so a target at 1 is moved straight to 2.
            if (Target.GetRoleplay().MafiaPuesto == 2)
            {
                Session.SendWhisper("Este usuario ya tiene el puesto mas alto.", 1);
                return;

            }
            Target.GetRoleplay().MafiaPuesto = 2;
            // Puesto is written on the mafia object as well as the player's MafiaPuesto, and then
            // GuardarEstadoMafia persists the change.
            Target.GetRoleplay().MiMafia.Puesto = 2;
            Target.GetRoleplay().GuardarEstadoMafia();
            Session.SendWhisper("Ascendiste a " + Target.GetHabbo().Username + " en la mafia.", 1);
            Target.SendWhisper("Fuiste ascendido en la mafia.", 0);
            Session.GetRoleplay().MultiplesColisiones["ascender_mafia"] = 15;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
