/*
 * Staff command that changes one display attribute of an online user: the name colour, the prefix
 * colour or the prefix text. The value is first set on the in-memory Habbo object so the live
 * session sees it. It is then stored in the matching column of the users table through
 * parameterised queries. A staff alert records who changed whom.
 */
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class CambiarColorComando : IChatCommand
    {
        public string PermissionRequired => "comando_staff_cambiar_color";
        public string Parameters => "%usuario% %categoria% %color%";
        public string Description => "Actualizar datos de un usuario";
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Three arguments are required: user, category and value. Only Params[3] is read, so
            // the value is a single word.
            if (Params.Length != 4)
            {
                Session.SendWhisper("Uso del comando - :cambiarcolor %usuario% %colornombre/colorprefijo/prefijo%", 0);
                return;
            }

            string Usuario = Params.Length >= 1 ? Params[1] : "";
            string Categoria = Params.Length >= 2 ? Params[2] : "";
            string Valor = Params.Length >= 3 ? Params[3] : "";

            // The lookup goes through the client manager; a null client or Habbo ends with a
            // whisper and changes nothing.
            GameClient TmpClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Usuario);
            if (TmpClient == null || TmpClient.GetHabbo() == null)
            {
                Session.SendWhisper("No se encontro el usuario.", 0);
                return;
            }

            // Category aliases share a case. For example, "Color", "colornombre" and "NombreColor"
            // all update nombre_color after lower-casing.
            switch (Categoria.ToLower())
            {
                case "color":
                case "colornombre":
                case "nombrecolor":
                    TmpClient.GetHabbo().ColorNombre = Valor;
                    // The query adapter is disposed at the end of the using block, after its
                    // single UPDATE.
                    using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                    {
                        dbClient.SetQuery("UPDATE users SET nombre_color = @color WHERE id = @usuarioid");
                        dbClient.AddParameter("color", Valor);
                        dbClient.AddParameter("usuarioid", TmpClient.GetHabbo().Id);
                        dbClient.RunQuery();
                    }
                    PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " cambio el color del nombre de " + TmpClient.GetHabbo().Username, 0, true);
                    break;

                case "colorprefijo":
                case "prefijocolor":
                    TmpClient.GetHabbo().ColorPrefijo = Valor;
                    using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                    {
                        dbClient.SetQuery("UPDATE users SET prefijo_color = @color WHERE id = @usuarioid");
                        dbClient.AddParameter("color", Valor);
                        dbClient.AddParameter("usuarioid", TmpClient.GetHabbo().Id);
                        dbClient.RunQuery();
                    }
                    PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " cambio el color del prefijo de " + TmpClient.GetHabbo().Username, 0, true);
                    break;

                case "prefijo":
                    TmpClient.GetHabbo().Prefijo = Valor;
                    using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                    {
                        // The prefix text reuses the @color parameter name, but it writes the
                        // prefijo column.
                        dbClient.SetQuery("UPDATE users SET prefijo = @color WHERE id = @usuarioid");
                        dbClient.AddParameter("color", Valor);
                        dbClient.AddParameter("usuarioid", TmpClient.GetHabbo().Id);
                        dbClient.RunQuery();
                    }
                    PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " cambio el prefijo de " + TmpClient.GetHabbo().Username, 0, true);
                    break;

                // An unknown category updates nothing and only whispers the accepted names.
                default:
                    Session.SendWhisper("No se encontro la sección espesificada, solo colornombre, colorprefijo, prefijo.", 0);
                    break;
            }
        }
    }
}
