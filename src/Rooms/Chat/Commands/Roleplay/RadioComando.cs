/*
 * A chat command that broadcasts a message on an emergency-service radio channel. Callers who pass
 * the company gate must be staff, or be on duty with police, hospital, paramedic, SWAT or
 * firefighter permission. The message goes to one channel, chosen from the caller's job permission
 * or, failing that, from RadioStaff. A per-caller "radio" cooldown of 5 in MultiplesColisiones
 * limits how often it can be used.
 */
using Plus.HabboHotel.GameClients;
using Plus.Utilities;
using static Plus.HabboHotel.Roleplay.Rol;
using Plus.Database.Interfaces;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class RadioComando : IChatCommand
    {
        public string PermissionRequired
        { get { return "comando_empleos_radio"; } }

        public string Parameters
        { get { return "%mensaje%"; } }

        public string Description
        { get { return "Mandar mensaje a los miembros de la empresa."; } }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null)
                return;

            // By De Morgan this reads: staff, or on duty as police, hospital, paramedic, SWAT or
            // firefighter.
            if (!((!Juego.EmpleoPermiso(Session, "policia") || !Session.GetRoleplay().Trabajando) && 
                (!Juego.EmpleoPermiso(Session, "hospital") || !Session.GetRoleplay().Trabajando) && 
                (!Juego.EmpleoPermiso(Session, "paramedico") || !Session.GetRoleplay().Trabajando) &&
                (!Juego.EmpleoPermiso(Session, "swat") || !Session.GetRoleplay().Trabajando) &&
                (!Juego.EmpleoPermiso(Session, "bomberos") || !Session.GetRoleplay().Trabajando)) || Session.GetHabbo().GetPermissions().HasRight("comandos_empresas"))
            {
                // A single entry means only the command word was typed, with no message text.
                if (Params.Length == 1)
                {
                    Session.SendWhisper("No haz enviado ningun mensaje.", 1);
                    return;
                }

                // The key is created at 0 so the indexer read below cannot throw.
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("radio"))
                {
                    Session.GetRoleplay().MultiplesColisiones.Add("radio", 0);
                }

                if (Session.GetRoleplay().MultiplesColisiones["radio"] > 0)
                {
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["radio"] + "/5]", 1);
                    return;
                }

                // MergeParams joins every word from index 1 on, so the whole sentence is sent, not
                // just the first word.
                string Message = CommandManager.MergeParams(Params, 1);

                // Channels are tried in order: police or SWAT first, then paramedic or hospital,
                // then firefighters. A caller who matches more than one is routed to the first.
                // RadioStaff lets staff without a job choose a channel.
                if (Juego.EmpleoPermiso(Session, "policia") || Juego.EmpleoPermiso(Session, "swat") || Session.GetRoleplay().RadioStaff == "policia")
                    PlusEnvironment.GetGame().GetClientManager().RadioPolicia(Session, false, Message);
                else if (Juego.EmpleoPermiso(Session, "paramedico") || Juego.EmpleoPermiso(Session, "hospital") || Session.GetRoleplay().RadioStaff == "hospital")
                    PlusEnvironment.GetGame().GetClientManager().RadioHospital(Session, false, Message);
                else if (Juego.EmpleoPermiso(Session, "bomberos") || Session.GetRoleplay().RadioStaff == "bomberos")
                    PlusEnvironment.GetGame().GetClientManager().RadioBomberos(Session, false, Message);

                // The cooldown is set after the routing, including when no channel matched and
                // nothing was sent.
                Session.GetRoleplay().MultiplesColisiones["radio"] = 5;
                Session.GetRoleplay().CheckingMultiCooldown = true;
            }
        }
    }
}
