/*
 * Handles a police handcuff chat command, which a later arrest requires. After the rights and
 * argument checks, the named online target must be someone other than the caller, already Frozen
 * and within range 1. The command ends any room robbery in progress and cancels a shared escape if
 * the target is its helper or escapee. It then sets Esposado, stops the target's walking and sends
 * two emotes 250 ms apart. No cooldown is used.
 */
using Plus.Database.Interfaces;
using Plus.HabboHotel.Roleplay;
using System.Threading;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class EsposarComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_policia_esposar"; }
        }

        public string Parameters
        {
            get { return "%usuario%"; }
        }

        public string Description
        {
            get { return "Esposar usuario."; }
        }

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null) { return; }

            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || Juego.EmpleoPermiso(Session, "policia") && Session.GetRoleplay().Trabajando)
            {
                if (Params.Length != 2)
                {
                    Session.SendWhisper("Uso del comando - :esposar %usuario%");
                    return;
                }

                var Username = Params.Length >= 1 ? Params[1] : "";

                if (string.IsNullOrEmpty(Username)) { Session.SendWhisper("No se encontro el usuario."); return; }
                else
                {
                    GameClients.GameClient TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Username);
                    // The Habbo objects are compared so the caller cannot handcuff themself.
                    if (TargetClient == null || TargetClient.GetHabbo() == Session.GetHabbo()) { Session.SendWhisper("No se encontro el usuario o eres tu mismo."); return; }
                    // Only a frozen target, such as one hit by the gas bomb, can be handcuffed.
                    if (!TargetClient.GetHabbo().GetRoomUser().Frozen) { Session.SendWhisper("El usuario no esta paralizado."); return; }

                    // Out of range, the command ends silently.
                    if (Session.GetRoleplay().DistanciaUsuario(Session.GetRoleplay().GetRoomUser, TargetClient.GetRoleplay().GetRoomUser, 1))
                    {

                        Juego.Chat(Session, "*toma las esposas de su cinturon de seguridad y pone de espaldas a " + TargetClient.GetHabbo().Username + "*", 37);

                        if (TargetClient.GetRoleplay().RobandoSala)
                        {
                            TargetClient.GetRoleplay().RobandoSala = false;
                            TargetClient.GetRoleplay().RoboSalaTiempo = 0;
                        }

                        // Unlike the arrest command, this cancels the escape whether the target is
                        // the helper or the escaping user.
                        if (Juego.FugaAyudante == TargetClient || Juego.FugaUsuario == TargetClient)
                        {
                            Juego.FugaAyudante = null;
                            Juego.FugaUsuario = null;
                            Juego.Fuga = false;
                        }

                        // Esposado is the flag the arrest command checks. Walking is turned off,
                        // and any step in progress is dropped.
                        TargetClient.GetRoleplay().Esposado = true;
                        TargetClient.GetRoleplay().GetRoomUser.CanWalk = false;
                        TargetClient.GetRoleplay().GetRoomUser.IsWalking = false;
                        TargetClient.GetRoleplay().GetRoomUser.SetStep = false;
                        // Sleep blocks the thread running this command for 250 ms before the
                        // second emote.
                        Thread.Sleep(250);
                        Juego.Chat(Session, "*termina de ponerle las esposas a " + TargetClient.GetHabbo().Username + "*", 37);
                    }
                }
            }
        }
    }
}
