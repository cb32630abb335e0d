/*
 * Police command that reports which room an online user is in, and may fail at random. It uses the
 * company and on-duty checks and per-user cooldown seen in the backup command, under the
 * "policia_localizar" key. It announces the search in chat and on the police radio. The result is
 * decided on a background thread after a one-second sleep.
 */
using Plus.HabboHotel.GameClients;
using System.Threading;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class LocalizarComando : IChatCommand
    {
        public string PermissionRequired => "comando_policia_localizar";
        public string Parameters => "%usuario%";
        public string Description => "Localizar usuario.";
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null) { return; }
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && (!HabboHotel.Roleplay.Juego.EmpleoPermiso(Session, "policia") || !Session.GetRoleplay().Trabajando)) { return; }

            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :localizar %usuario%");
                return;
            }

            // The key is created at 0 on first use, so reading it below never throws.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("policia_localizar"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("policia_localizar", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["policia_localizar"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["policia_localizar"] + "/10]");
                return;
            }
            string Apodo = Params.Length >= 1 ? Params[1] : "";
            if (string.IsNullOrEmpty(Apodo))
            {
                Session.SendWhisper("No se encontro el usuario.");
                return;
            }


            GameClient Jugador = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Apodo);
            // Comparing the Habbo objects stops the caller from locating themselves.
            if (Jugador == null || Jugador.GetHabbo() == Session.GetHabbo())
            {
                Session.SendWhisper("No se encontro el usuario o eres tu mismo.");
                return;
            }
            HabboHotel.Roleplay.Juego.Chat(Session, "*realizo un comunicado para localizar a " + Jugador.GetHabbo().Username + "n*", 37);
            // These status whispers are only informational; the search goes on for targets out of
            // a room, arrested or dead.
            if (Jugador.GetHabbo().CurrentRoom == null)
                Session.SendWhisper("El usuario no se encuentran en ninguna sala.");
            if (Jugador.GetRoleplay().Arrestado)
                Session.SendWhisper("El usuario esta en prisión.");
            if (Jugador.GetRoleplay().Muerto)
                Session.SendWhisper("El usuario esta en muerto.");
            PlusEnvironment.GetGame().GetClientManager().RadioPolicia(Session, false, "Estoy localizando a " + Jugador.GetHabbo().Username);
            // The thread reads the target's room after the sleep, so a move made during that
            // second is reflected in the answer.
            new Thread(() =>
            {
                Thread.Sleep(1000);
                // Random.Next(0, 3) returns 0, 1 or 2, and only 2 succeeds. That is about a
                // one-in-three chance, and only if the target is in a room when the thread wakes.
                int Caso = new System.Random().Next(0, 3);
                if (Caso > 1 && Jugador.GetHabbo().CurrentRoom != null)
                {
                    HabboHotel.Roleplay.Juego.Chat(Session, "*localizo a " + Jugador.GetHabbo().Username + "*", 37);
                    Session.SendWhisper("El usuario se encuentra en: " + Jugador.GetHabbo().CurrentRoom.Name + "(" + Jugador.GetHabbo().CurrentRoomId + ")");
                }
                else
                {
                    HabboHotel.Roleplay.Juego.Chat(Session, "*no logro localizar a " + Jugador.GetHabbo().Username + "*", 37);
                    Session.SendWhisper("El usuario no se encontro.");
                }
            }).Start();
            // The cooldown starts right after the thread is launched, not when it finishes, so a
            // second request is blocked at once.
            Session.GetRoleplay().MultiplesColisiones["policia_localizar"] = 10;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
