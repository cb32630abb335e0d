/*
 * Toggles per-session roleplay settings chosen by one keyword. Each accepted keyword and its
 * aliases flips one boolean on the caller's roleplay object and whispers the new state. No
 * cooldown is used, and every branch returns right after its own change. The staff radio keyword
 * instead cycles a string between two channels and requires the comandos_empresas right.
 */
using System;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;

using Plus.Database.Interfaces;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class ModoComando : IChatCommand
    {
        public string PermissionRequired => "comando_general_modo";

        public string Parameters => "%modo%";

        public string Description => "Cambiar configuracion.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Exactly one keyword is accepted, read from Params[1].
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :cambiarmodo %tipo%", 1);
                return;
            }
            string Tipo  = (Params.Length >= 1) ? Params[1] : "";

                    // Matching is case-insensitive because the keyword is lowercased; unmatched
                    // words fall to the default usage whisper.
                    switch (Tipo.ToLower())
                    {
                    // SocketsSonido is inverted: true becomes false and false becomes true, with a
                    // whisper naming the result.
                    case "sonidos":
                    case "sonido":
                        if (Session.GetRoleplay().SocketsSonido)
                        {
                            Session.GetRoleplay().SocketsSonido = false;
                            Session.SendWhisper("Se desactivaron los sonidos.", 1);
                        }
                        else
                        {
                            Session.GetRoleplay().SocketsSonido = true;
                            Session.SendWhisper("Se activaron los sonidos.", 1);
                        }
                        return;

                    // Four aliases share the SocketsBarras toggle.
                    case "barra":
                    case "barras":
                    case "usuario":
                    case "usuarios":
                        if (Session.GetRoleplay().SocketsBarras)
                        {
                            Session.GetRoleplay().SocketsBarras = false;
                            Session.SendWhisper("Se desactivaron las barras de usuario.", 1);
                        }
                        else
                        {
                            Session.GetRoleplay().SocketsBarras = true;
                            Session.SendWhisper("Se activaron las barras de usuario.", 1);
                        }
                        return;

                    // The screen aliases invert SocketsPantallas.
                    case "pantallas":
                    case "televisor":
                    case "pantalla":
                        if (Session.GetRoleplay().SocketsPantallas)
                        {
                            Session.GetRoleplay().SocketsPantallas = false;
                            Session.SendWhisper("Se desactivaron las barras de usuario.", 1);
                        }
                        else
                        {
                            Session.GetRoleplay().SocketsPantallas = true;
                            Session.SendWhisper("Se activaron las barras de usuario.", 1);
                        }
                        return;

                    // Five aliases, including mapa, armas and autos, all flip the single
                    // SocketsCuadros flag rather than separate ones.
                    case "mapa":
                    case "armas":
                    case "autos":
                    case "extra":
                    case "cuadros":
                        if (Session.GetRoleplay().SocketsCuadros)
                        {
                            Session.GetRoleplay().SocketsCuadros = false;
                            Session.SendWhisper("Se desactivaron los cuadros extra.", 1);
                        }
                        else
                        {
                            Session.GetRoleplay().SocketsCuadros = true;
                            Session.SendWhisper("Se activaron los cuadros extra.", 1);
                        }
                        return;

                    // Radio and Movil are independent flags, each inverted only by its own
                    // aliases.
                    case "radio":
                    case "modoradio":
                        if (Session.GetRoleplay().Radio)
                        {
                            Session.GetRoleplay().Radio = false;
                            Session.SendWhisper("Se desactivo la radio.", 1);
                        }
                        else
                        {
                            Session.GetRoleplay().Radio = true;
                            Session.SendWhisper("Se activo la radio.", 1);
                        }
                        return;

                    case "movil":
                    case "telefono":
                    case "llamadas":
                    case "modomovil":
                        if (Session.GetRoleplay().Movil)
                        {
                            Session.GetRoleplay().Movil = false;
                            Session.SendWhisper("Se desactivo el movil.", 1);
                        }
                        else
                        {
                            Session.GetRoleplay().Movil = true;
                            Session.SendWhisper("Se activo el movil.", 1);
                        }
                        return;

                    // Reload keywords change no state and only whisper that the mode is switched
                    // off.
                    case "recarga":
                    case "recargar":
                    case "cartucho":
                        Session.SendWhisper("Este modo fue desactivado, si deseas recibir mas información contacta con los administradores.", 1);
                        return;

                    // Without the comandos_empresas right the caller gets an ordinary usage
                    // whisper, so the keyword behaves like an unknown one.
                    case "radiostaff":
                        if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas"))
                        {
                            Session.SendWhisper("Uso del comando - :cambiarmodo %sonidos/barras/pantallas/mapa/movil/radio/recargar%", 1);
                            return;
                        }
                        // RadioStaff cycles between two values: empty or "hospital" becomes
                        // "policia", and any other value becomes "hospital". Starting empty, three
                        // uses give policia, hospital, policia.
                        if (Session.GetRoleplay().RadioStaff == "" || Session.GetRoleplay().RadioStaff == "hospital")
                        {
                            Session.GetRoleplay().RadioStaff = "policia";
                            Session.SendWhisper("Ahora puedes usar la radio de la policia.", 1);
                        }
                        else
                        {
                            Session.GetRoleplay().RadioStaff = "hospital";
                            Session.SendWhisper("Ahora puedes usar la radio del hospital.", 1);
                        }
                        return;

                    // The default usage text leaves out radiostaff, which only callers with the
                    // right can use.
                    default:
                        Session.SendWhisper("Uso del comando - :cambiarmodo %sonidos/barras/pantallas/mapa/movil/radio%", 1);
                        return;
                    }
        }
    }
}
