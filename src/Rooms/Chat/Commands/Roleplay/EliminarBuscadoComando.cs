/*
 * Handles a police chat command that takes a user off the wanted list. After the rights check, the
 * argument count and a 10 "eliminar_buscado" cooldown, the online target must have Buscado set.
 * Then the target's wanted flag, level and reason are reset, and the target is removed from the
 * shared Juego.ListaBuscados.
 */
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class EliminarBuscadoComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_policia_eliminar_buscado"; }
        }

        public string Parameters
        {
            get { return "%usuario%"; }
        }

        public string Description
        {
            get { return "Eliminar usuario de la lista de busados."; }
        }

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null) { return; }

            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || Juego.EmpleoPermiso(Session, "policia") && Session.GetRoleplay().Trabajando)
            {
                if (Params.Length != 2)
                {
                    Session.SendWhisper("Uso del comando - :eliminarbuscado %usuario%");
                    return;
                }

                #region Multi check

                // The cooldown key is created with 0 on first use so the read below has an entry.
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("eliminar_buscado"))
                {
                    Session.GetRoleplay().MultiplesColisiones.Add("eliminar_buscado", 0);
                }

                if (Session.GetRoleplay().MultiplesColisiones["eliminar_buscado"] > 0)
                {
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["eliminar_buscado"] + "/" + 10 + "]");
                    return;
                }

                #endregion Multi check

                var Username = Params.Length >= 1 ? Params[1] : "";

                GameClients.GameClient TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Username);
                if (TargetClient == null) { Session.SendWhisper("No se encontro el usuario."); return; }
                else if (!TargetClient.GetRoleplay().Buscado) { Session.SendWhisper("El usuario no esta siendo buscado."); return; }

                // The flag, level and reason are reset together, the reverse of what the wanted
                // command sets.
                TargetClient.GetRoleplay().Buscado = false;
                TargetClient.GetRoleplay().NivelBuscado = 0;
                TargetClient.GetRoleplay().MotivoBuscado = string.Empty;
                Juego.ListaBuscados.Remove(TargetClient);
                Juego.Chat(Session, "*elimino a " + TargetClient.GetHabbo().Username + " de la lista de buscados*", 37);

                // The cooldown starts only after a successful removal.
                Session.GetRoleplay().MultiplesColisiones["eliminar_buscado"] = 10;
                Session.GetRoleplay().CheckingMultiCooldown = true;
            }
        }
    }
}
