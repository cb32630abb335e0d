/*
 * Handles a police chat command that unfreezes a nearby user. After the rights check, the argument
 * count and the "policia_desparalizar" cooldown, the named online target must be someone other
 * than the caller and within range 4. Only then is Frozen cleared and a 5 cooldown started.
 */
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class DesparalizarComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_policia_desparalizar"; }
        }

        public string Parameters
        {
            get { return "%usuario%"; }
        }

        public string Description
        {
            get { return "Desaralizar usuario."; }
        }

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null) { return; }

            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || Juego.EmpleoPermiso(Session, "policia") && Session.GetRoleplay().Trabajando)
            {
                // Exactly two tokens are accepted: the command word and the username.
                if (Params.Length != 2)
                {
                    Session.SendWhisper("Uso del comando - :desparalizar %usuario%");
                    return;
                }

                #region Multi check

                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("policia_desparalizar"))
                {
                    Session.GetRoleplay().MultiplesColisiones.Add("policia_desparalizar", 0);
                }

                if (Session.GetRoleplay().MultiplesColisiones["policia_desparalizar"] > 0)
                {
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["policia_desparalizar"] + "/" + 5 + "]");
                    return;
                }

                #endregion Multi check

                var Username = Params.Length >= 1 ? Params[1] : "";

                if (string.IsNullOrEmpty(Username)) { Session.SendWhisper("No se encontro el usuario."); return; }

                GameClients.GameClient TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Username);
                if (TargetClient == null) { Session.SendWhisper("No se encontro el usuario."); return; }
                else if (TargetClient.GetHabbo().Username == Session.GetHabbo().Username) { Session.SendWhisper("No puedes desparalizarte a ti mismo."); return; }

                // A target out of range gets the "closer" whisper, and the cooldown is not
                // started.
                if (Session.GetRoleplay().DistanciaUsuario(Session.GetRoleplay().GetRoomUser, TargetClient.GetRoleplay().GetRoomUser, 4))
                {
                    Juego.Chat(Session, "*le retira el objeto paralizante a " + TargetClient.GetHabbo().Username + " permitiendole moverse nuevamente*", 37);
                    // Only Frozen is set back. Other movement flags on the room user are left
                    // unchanged.
                    TargetClient.GetHabbo().GetRoomUser().Frozen = false;
                    Session.GetRoleplay().MultiplesColisiones["policia_desparalizar"] = 5;
                    Session.GetRoleplay().CheckingMultiCooldown = true;
                }
                else Session.SendWhisper("Debes estar mas cerca del usuario para dezparalizarlo.");
            }
        }
    }
}
