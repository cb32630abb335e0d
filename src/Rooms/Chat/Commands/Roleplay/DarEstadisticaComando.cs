/*
 * Staff chat command that overwrites one roleplay statistic of an online player with a given
 * number. It finds the target and switches on the lower-cased stat name, where some names share a
 * case, such as proteccion and chaleco. The vida, energia, proteccion, banco and hambre stats take
 * any integer as typed. The defensa, fuerza and nivel stats are levels checked against a range and
 * paired with the matching experience value from the NivelesRol tables. Each success posts a chat
 * line, whispers the target and sends a staff alert; the vida, energia, proteccion, hambre and
 * nivel cases also push fresh stats over the web socket when the target has SocketsBarras on.
 */
using Plus.Communication.Packets.Outgoing.Inventory.Pets;
using System;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class DarEstadisticaComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_staff_dar_estadistica"; }
        }
        public string Parameters
        {
            get { return "%usuario% %estadistica% %cantidad%"; }
        }
        public string Description
        {
            get { return "Dar estadistica a un usuario"; }
        }
        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            // Four entries are required: command word, user, stat name and amount.
            if (Params.Length != 4)
            {
                Session.SendWhisper("Uso del comando - :darestadistica %usuario% %estadistica% %cantidad%");
                return;
            }
            string Username = Params.Length >= 1 ? Params[1] : "";
            string Tipo = Params.Length >= 2 ? Params[2] : "";
            int Cantidad;

            // An unknown user, or a client without a Habbo, ends the command silently with no
            // whisper to the caller.
            GameClients.GameClient client = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Username);
            global::Plus.HabboHotel.Rooms.RoomUser Roomuser = null;
            if (client != null)
            {
                if (client.GetHabbo() == null)
                    return;
                Roomuser = Room.GetRoomUserManager().GetRoomUserByHabbo(client.GetHabbo().Id);
            }
            else
            {
                return;
            }


            // ToLower makes the stat name case-insensitive, so "Vida" and "VIDA" reach the same
            // case.
            switch (Tipo.ToLower())
            {
                case "vida":
                    // A failed TryParse whispers "La cantidad es invalida"; a parsed value is
                    // stored with no bounds, so 0 or a negative number is written as typed.
                    if (int.TryParse(Params[3], out Cantidad))
                    {
                        client.GetRoleplay().Vida = Cantidad;
                        Juego.Chat(Session, "*actualizo las estadisticas de " + client.GetHabbo().Username + "*", 6);
                        client.SendWhisper("Un STAFF actualizo tu vida.", 1);
                        PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " le dio a " + client.GetHabbo().Username + " " + Cantidad + " de vida.", 0, true);
                        // With SocketsBarras on, the refreshed stats go out as one event string
                        // prefixed "estadisticas:" to the target's Habbo Id.
                        if (client.GetRoleplay().SocketsBarras)
                            Plus.Sockets.WebSockets.EnviarEventoID("estadisticas:" + Plus.Sockets.Eventos.EstadisticasUsuario.DevolverEstadisticasUsuario(client), client.GetHabbo().Id);
                    }else
                        Session.SendWhisper("La cantidad es invalida");
                    break;

                case "energia":
                    if (int.TryParse(Params[3], out Cantidad))
                    {
                        client.GetRoleplay().Energia = Cantidad;
                        Juego.Chat(Session, "*actualizo las estadisticas de " + client.GetHabbo().Username + "*", 6);
                        client.SendWhisper("Un STAFF actualizo tu energia.", 1);
                        PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " le dio a " + client.GetHabbo().Username + " " + Cantidad + " de energia.", 0, true);
                        if (client.GetRoleplay().SocketsBarras)
                            Plus.Sockets.WebSockets.EnviarEventoID("estadisticas:" + Plus.Sockets.Eventos.EstadisticasUsuario.DevolverEstadisticasUsuario(client), client.GetHabbo().Id);
                    }
                    else
                        Session.SendWhisper("La cantidad es invalida");
                    break;

                case "proteccion":
                case "chaleco":
                    if (int.TryParse(Params[3], out Cantidad))
                    {
                        client.GetRoleplay().Proteccion = Cantidad;
                        Juego.Chat(Session, "*actualizo las estadisticas de " + client.GetHabbo().Username + "*", 6);
                        client.SendWhisper("Un STAFF actualizo tu proteccion.", 1);
                        PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " le dio a " + client.GetHabbo().Username + " " + Cantidad + " de proteccion.", 0, true);
                        if (client.GetRoleplay().SocketsBarras)
                            Plus.Sockets.WebSockets.EnviarEventoID("estadisticas:" + Plus.Sockets.Eventos.EstadisticasUsuario.DevolverEstadisticasUsuario(client), client.GetHabbo().Id);
                    }
                    else
                        Session.SendWhisper("La cantidad es invalida");
                    break;

                // The bank case sends no socket event, and its staff alert reads "actualizo ...
                // (amount)" instead of "le dio".
                case "banco":
                case "cuentabancaria":
                    if (int.TryParse(Params[3], out Cantidad))
                    {
                        client.GetRoleplay().CuentaBancaria = Cantidad;
                        Juego.Chat(Session, "*actualizo las estadisticas de " + client.GetHabbo().Username + "*", 6);
                        client.SendWhisper("Un STAFF actualizo tu cuenta bancaria.", 1);
                        PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " actualizo la cuenta bancaria de " + client.GetHabbo().Username + " (" + Cantidad + ")", 0, true);
                    }
                    else
                        Session.SendWhisper("La cantidad es invalida");
                    break;

                case "hambre":
                case "comida":
                    if (int.TryParse(Params[3], out Cantidad))
                    {
                        client.GetRoleplay().Hambre = Cantidad;
                        Juego.Chat(Session, "*actualizo las estadisticas de " + client.GetHabbo().Username + "*", 6);
                        client.SendWhisper("Un STAFF actualizo tu hambre.", 1);
                        PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " le dio a " + client.GetHabbo().Username + " " + Cantidad + " de hambre.", 0, true);
                        if (client.GetRoleplay().SocketsBarras)
                            Plus.Sockets.WebSockets.EnviarEventoID("estadisticas:" + Plus.Sockets.Eventos.EstadisticasUsuario.DevolverEstadisticasUsuario(client), client.GetHabbo().Id);
                    }
                    else
                        Session.SendWhisper("La cantidad es invalida");
                    break;

                case "defensa":
                    if (int.TryParse(Params[3], out Cantidad))
                    {
                        // A level outside 1..10 returns at once, skipping the break and leaving
                        // every stat unchanged.
                        if (Cantidad < 1 || Cantidad > 10) { Session.SendWhisper("Minimo nivel 1 y maximo 10"); return; }

                        client.GetRoleplay().DefensaNivel = Cantidad;
                        // Experience is read from NivelesEntrenamiento at the level index, which
                        // the range check above limits to 1..10.
                        client.GetRoleplay().DefensaExperiencia = NivelesRol.NivelesEntrenamiento[Cantidad];
                        // Max health grows with defense level: level 1 gives 110 and level 10
                        // gives 200, while current Vida is left as it is.
                        client.GetRoleplay().VidaMaxima = 100 + (10 * Cantidad);

                        Juego.Chat(Session, "*actualizo las estadisticas de " + client.GetHabbo().Username + "*", 6);
                        client.SendWhisper("Un STAFF actualizo tu nivel de Defensa.", 1);
                        PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " le dio a " + client.GetHabbo().Username + " " + Cantidad + " de nivel de defensa.", 0, true);
                    }
                    else
                        Session.SendWhisper("La cantidad es invalida");
                    break;

                // Strength follows the defense case but does not touch VidaMaxima and sends no
                // socket event.
                case "fuerza":
                    if (int.TryParse(Params[3], out Cantidad))
                    {
                        if (Cantidad < 1 || Cantidad > 10) { Session.SendWhisper("Minimo nivel 1 y maximo 10"); return; }

                        client.GetRoleplay().FuerzaNivel = Cantidad;
                        client.GetRoleplay().FuerzaExperiencia = NivelesRol.NivelesEntrenamiento[Cantidad];

                        Juego.Chat(Session, "*actualizo las estadisticas de " + client.GetHabbo().Username + "*", 6);
                        client.SendWhisper("Un STAFF actualizo tu nivel de Fuerza.", 1);
                        PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " le dio a " + client.GetHabbo().Username + " " + Cantidad + " de nivel de fuerza.", 0, true);
                    }
                    else
                        Session.SendWhisper("La cantidad es invalida");
                    break;

                case "experiencia":
                case "nivel":
                    if (int.TryParse(Params[3], out Cantidad))
                    {
                        // The general level allows 1..25 and reads experience from
                        // NivelesRol.niveles; for example, nivel 5 sets Nivel to 5 and Experiencia
                        // to niveles[5].
                        if (Cantidad < 1 || Cantidad > 25) { Session.SendWhisper("Minimo nivel 1 y maximo 25"); return; }

                        client.GetRoleplay().Nivel = Cantidad;
                        client.GetRoleplay().Experiencia = NivelesRol.niveles[Cantidad];

                        Juego.Chat(Session, "*actualizo las estadisticas de " + client.GetHabbo().Username + "*", 6);
                        client.SendWhisper("Un STAFF actualizo tu nivel.", 1);
                        PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " le dio a " + client.GetHabbo().Username + " " + Cantidad + " de nivel.", 0, true);
                        if (client.GetRoleplay().SocketsBarras)
                            Plus.Sockets.WebSockets.EnviarEventoID("estadisticas:" + Plus.Sockets.Eventos.EstadisticasUsuario.DevolverEstadisticasUsuario(client), client.GetHabbo().Id);
                    }
                    else
                        Session.SendWhisper("La cantidad es invalida");
                    break;

                // An unrecognised stat name only whispers a usage hint and changes nothing.
                default:
                    Session.SendWhisper("Uso del comando - :darestadistica %usuario% %energia/vida/banco/comida% %cantidad%");
                    break;
            }
        }
    }
}
