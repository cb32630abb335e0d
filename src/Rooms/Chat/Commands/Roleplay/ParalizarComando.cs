/*
 * A police chat command that stuns a player or a bot with the "paralizadora" weapon. It uses the
 * same gate as the other company commands: staff with comandos_empresas, or an on-duty police
 * employee. The caller must have that weapon equipped and must not be reloading. The target is
 * first looked up as a connected player and, failing that, as a bot in the room with that name.
 * The actual combat is delegated to AdmCombate.TipoCombate("paralizar"), through ExecuteBot for
 * bots or Execute for players. Before most exits after these checks, the attempted command text is
 * stored in the caller's Combate field.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Combate;
using static Plus.HabboHotel.Roleplay.Rol;
using Plus.HabboHotel.Rooms.Chat.Commands;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class ParalizarComando : IChatCommand
    {
        public string PermissionRequired
        { get { return "comando_policia_paralizar"; } }

        public string Parameters
        { get { return "%usuario%"; } }

        public string Description
        { get { return "Paralizar usuario."; } }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null)
                return;

            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || Juego.EmpleoPermiso(Session, "policia") && Session.GetRoleplay().Trabajando)
            {
                if (Params.Length != 2)
                {
                    Session.SendWhisper("Uso del comando - :paralizar %usuario%", 1);
                    return;
                }

                // The client is looked up before the weapon checks, but it is used only after they
                // pass.
                GameClient TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Params[1]);
                if (Session.GetRoleplay().ArmaEquipada == null)
                {
                    Session.SendWhisper("Debes equipar el arma paralizadora.", 1);
                    return;
                }

                // Any other equipped weapon is rejected with the same message as having no weapon.
                if (Session.GetRoleplay().ArmaEquipada.Arma != "paralizadora")
                {
                    Session.SendWhisper("Debes equipar el arma paralizadora.", 1);
                    return;
                }

                // While Recargando is set, the command does nothing and gives no message.
                if (Session.GetRoleplay().Recargando)
                    return;

                if (Room == null)
                    return;

                // A name with no connected client is tried as a bot name in this room.
                if (TargetClient == null)
                {
                    RoomUser TargetBot = Room.GetRoomUserManager().GetBotByName(Params[1]);
                    if (TargetBot != null)
                    {
                        // The bot must belong to this room, checked by RoomId against Room.Id.
                        if (TargetBot.RoomId != Room.Id)
                        {
                            Session.SendWhisper("No se encontro el usuario.", 1);
                            return;
                        }

                        // Combate is set before the bot attack and also on every not-found path
                        // that follows, so it records each attempt, whether or not a target was
                        // found.
                        Session.GetRoleplay().Combate = ":paralizar " + Params[1];
                        AdmCombate.TipoCombate("paralizar").ExecuteBot(Session, Room, TargetBot);
                    }
                    else
                    {
                        Session.GetRoleplay().Combate = ":paralizar " + Params[1];
                        Session.SendWhisper("No se encontro el usuario.", 1);
                    }
                    return;
                }

                if (TargetClient.GetHabbo() == null || TargetClient.GetRoleplay() == null)
                {
                    Session.GetRoleplay().Combate = ":paralizar " + Params[1];
                    Session.SendWhisper("No se encontro el usuario.", 1);
                    return;
                }

                // The player must be in this room; being online somewhere else counts as not
                // found.
                RoomUser TargetUser = Room.GetRoomUserManager().GetRoomUserByHabbo(TargetClient.GetHabbo().Username);
                if (TargetUser == null)
                {
                    Session.GetRoleplay().Combate = ":paralizar " + Params[1];
                    Session.SendWhisper("No se encontro el usuario.", 1);
                    return;
                }

                // On-duty police, SWAT and paramedics cannot be stunned; this returns silently
                // and, unlike the other exits, leaves Combate unchanged.
                if ((Juego.EmpleoPermiso(TargetClient, "policia") || Juego.EmpleoPermiso(TargetClient, "swat") || 
                    Juego.EmpleoPermiso(TargetClient, "paramedico")) && TargetClient.GetRoleplay().Trabajando)
                    return;

                Session.GetRoleplay().Combate = ":paralizar " + Params[1];
                AdmCombate.TipoCombate("paralizar").Execute(Session, TargetClient, Room);
            }
        }
    }
}
