/*
 * Handles a police chat command that puts an online user on the wanted list with a reason. The
 * caller needs the company right, or the police job while working, and must be off the
 * "policia_buscar" cooldown. The target's Buscado, NivelBuscado, MotivoBuscado and UltimaSala are
 * set, and the target is added to the shared Juego.ListaBuscados. A 10 cooldown starts only after
 * success.
 */
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class BuscarComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_policia_buscar"; }
        }

        public string Parameters
        {
            get { return "%usuario% %motivo%"; }
        }

        public string Description
        {
            get { return "Agregar a la lista de buscados a un usuario."; }
        }

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null) { return; }

            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || Juego.EmpleoPermiso(Session, "policia") && Session.GetRoleplay().Trabajando)
            {
                // Exactly three tokens are accepted, so the reason is a single word. MergeParams
                // reads it from index 2.
                if (Params.Length != 3)
                {
                    Session.SendWhisper("Uso del comando - :buscar %usuario% %motivo%");
                    return;
                }

                #region Multi check

                // The cooldown key is created with 0 on first use so the read below has an entry.
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("policia_buscar"))
                {
                    Session.GetRoleplay().MultiplesColisiones.Add("policia_buscar", 0);
                }

                if (Session.GetRoleplay().MultiplesColisiones["policia_buscar"] > 0)
                {
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["policia_buscar"] + "/" + 10 + "]");
                    return;
                }

                #endregion Multi check

                var Username = Params.Length >= 1 ? Params[1] : "";
                var Motivo = CommandManager.MergeParams(Params, 2);

                if (string.IsNullOrEmpty(Username)) { Session.SendWhisper("No se encontro el usuario."); return; }
                else
                {
                    GameClients.GameClient TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Username);
                    if (TargetClient == null) { Session.SendWhisper("No se encontro el usuario."); return; }
                    else if (Juego.ListaBuscados.Contains(TargetClient) || TargetClient.GetRoleplay().Buscado) { Session.SendWhisper("El usuario ya esta siendo buscado."); return; }

                    // An empty reason is replaced by a fixed text, so MotivoBuscado always holds
                    // something.
                    if (string.IsNullOrEmpty(Motivo)) Motivo = "No se agrego ningun motivo";
                    TargetClient.GetRoleplay().Buscado = true;
                    // Every new entry starts at wanted level 1. UltimaSala takes the target's
                    // HomeRoom value.
                    TargetClient.GetRoleplay().NivelBuscado = 1;
                    TargetClient.GetRoleplay().MotivoBuscado = Motivo;
                    TargetClient.GetRoleplay().UltimaSala = TargetClient.GetHabbo().HomeRoom;
                    TargetClient.SendWhisper("Fuiste agregado a la lista de buscados por: " + Motivo);
                    Juego.ListaBuscados.Add(TargetClient);
                    Juego.Chat(Session, "agrego a " + TargetClient.GetHabbo().Username + " en la lista de buscados por " + Motivo + " minutos*", 37);

                    // A refused or failed attempt never reaches this line, so it does not start
                    // the 10 cooldown.
                    Session.GetRoleplay().MultiplesColisiones["policia_buscar"] = 10;
                    Session.GetRoleplay().CheckingMultiCooldown = true;
                }
            }
        }
    }
}
