/*
 * Chat command that builds a help text of the job commands the player may use and shows it in a
 * notification window. Each permission is tested on its own through Juego.EmpleoPermiso, so a
 * player with several gets every matching block, in the fixed order "policia", "swat", "taller",
 * "aeropuerto", "valores", "servir", "banco", "herreria", "hospital", "paramedico". A player with
 * none still gets a window holding only the heading. Reuse is throttled by the "mis_comandos"
 * counter in MultiplesColisiones, which is set to 10 after each successful run.
 */
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Rooms;
using System.Linq;
using System.Text;

namespace Plus.HabboHotel.Rooms.Chat.Commands.User
{
    class MisComandosComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_empleos_mis_comandos"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Ver comandos."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // The key is created at 0 on first use so the indexer read below cannot miss.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("mis_comandos"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("mis_comandos", 0);
            }

            // Any positive counter blocks the command and reports the remaining value out of 10;
            // nothing is sent and the counter is left as it is.
            if (Session.GetRoleplay().MultiplesColisiones["mis_comandos"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["mis_comandos"] + "/10]");
                return;
            }

            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("- Tus Comandos de Trabajo -\n\n");

            // Tokens such as %usuario% and %tiempo% are printed literally as argument
            // placeholders; this text is only displayed, never parsed.
            if (Juego.EmpleoPermiso(Session, "policia"))
            {
                stringBuilder.Append(":paralizar %usuario%\n");
                stringBuilder.Append(":desparalizar %usuario%\n");
                stringBuilder.Append(":apoyo\n");
                stringBuilder.Append(":arrestar %usuario% %tiempo%\n");
                stringBuilder.Append(":buscar %usuario%\n");
                stringBuilder.Append(":eliminarbuscado %usuario%\n");
                stringBuilder.Append(":esposar %usuario%\n");
                stringBuilder.Append(":liberar %usuario%\n");
                stringBuilder.Append(":localizar %usuario%\n");
            }

            // This check is separate from "policia", so a player with both permissions gets this
            // line after the police block.
            if (Juego.EmpleoPermiso(Session, "swat"))
                stringBuilder.Append(":gasbomba\n");

            if (Juego.EmpleoPermiso(Session, "taller"))
            {
                stringBuilder.Append(":repararauto %usuario% %auto%\n");
                stringBuilder.Append(":mejorarauto %usuario% %auto% %mejora%\n");
            }

            if (Juego.EmpleoPermiso(Session, "aeropuerto"))
            {
                stringBuilder.Append(":repararavion %usuario% %avion%\n");
                stringBuilder.Append(":mejoraravion %usuario% %avion% %mejora%\n");
            }

            if (Juego.EmpleoPermiso(Session, "valores"))
            {
                stringBuilder.Append(":cargar\n");
                stringBuilder.Append(":descargar\n");
            }

            if (Juego.EmpleoPermiso(Session, "servir"))
                stringBuilder.Append(":servir %comida%\n");

            if (Juego.EmpleoPermiso(Session, "banco"))
            {
                stringBuilder.Append(":depositar %usuario% %cantidad%\n");
                stringBuilder.Append(":retirar %usuario% %cantidad%\n");
                stringBuilder.Append(":cambiarmoneda %usuario% %moneda% %moneda%\n");
            }

            if (Juego.EmpleoPermiso(Session, "herreria"))
                stringBuilder.Append(":mejorararma %usuario% %arma% %mejora%\n");

            if (Juego.EmpleoPermiso(Session, "hospital"))
            {
                stringBuilder.Append(":revivir %usuario%\n");
                stringBuilder.Append(":curar %usuario%\n");
            }

            if (Juego.EmpleoPermiso(Session, "paramedico"))
                stringBuilder.Append(":ambulancia %usuario%\n");

            // The window is sent first, then the action line goes out through Juego.Chat, and only
            // after both is the cooldown set.
            Session.SendPacket(new MOTDNotificationComposer(stringBuilder.ToString()));
            Juego.Chat(Session, "*comenzo a ver la lista de comandos de su empleo*", 6);

            // Ten matches the "/10" in the whisper above, so the two should be changed together.
            Session.GetRoleplay().MultiplesColisiones["mis_comandos"] = 10;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
