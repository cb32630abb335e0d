/*
 * Shows the land contract for a sign item a player selected. It loads the rol_casas rows whose
 * item_id matches, checks that the plot is enabled and lies in the player's current room, then
 * sends one "contratoPropiedad:" message with plot id, room name, room id, size, price, owner name
 * and sale flag. The owner name comes from a second query by user id in SacarPropietarioTerreno.
 * Each failed check whispers a message to the player and stops processing.
 */
using System;

using System.Data;

using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;

namespace Plus.Sockets.Eventos
{
    class ContratoDePropiedad
    {
        public static void MostrarContrato(GameClient Usuario, int furniID)
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM rol_casas WHERE item_id = @furniID");
                dbClient.AddParameter("usuarioId", Usuario.GetHabbo().Id);
                dbClient.AddParameter("furniID", furniID);
                dbClient.RunQuery();

                DataTable Filas = dbClient.GetTable();

                // Rows are handled in turn, and any failed check returns from the method, so later
                // rows are skipped; with no matching rows nothing is sent or whispered.
                foreach (DataRow Datos in Filas.Rows)
                {
                    if (Datos["id"] != DBNull.Value)
                    {
                        var estaActivo = Convert.ToInt32(Datos["enable"]);
                        if (estaActivo == 0)
                        {
                            Usuario.SendWhisper("Lo sientimos, este terreno NO está activo actualmente.", 1);
                            return;
                        }
                        // The player must be in a room, because CurrentRoom is dereferenced here
                        // and again when the message is built.
                        if (Convert.ToInt32(Datos["roomId"]) != Usuario.GetHabbo().CurrentRoom.Id)
                        {
                            Usuario.SendWhisper("Lo sientimos, el terreno seleccionado NO ha sido encontrado en la sala en que estas.", 1);
                            return;
                        }
                        // Bounds are inclusive, hence the +1: StartX 2 and EndX 5 give a width of
                        // 4 tiles.
                        int ancho = (Convert.ToInt32(Datos["EndX"]) - Convert.ToInt32(Datos["StartX"])) + 1;
                        int alto = (Convert.ToInt32(Datos["EndY"]) - Convert.ToInt32(Datos["StartY"])) + 1;

                        // Width 4 and height 3 are sent as "4x3".
                        string dimensiones = ancho + "x" + alto;

                        string nombrePropietario = SacarPropietarioTerreno(Convert.ToInt32(Datos["owner_id"]));

                        // Seven comma-separated fields follow the prefix in this fixed order, with
                        // no escaping of values.
                        WebSockets.EnviarEventoID("contratoPropiedad:" + Datos["id"] + "," + Usuario.GetHabbo().CurrentRoom.Name + "," + Usuario.GetHabbo().CurrentRoom.Id + "," +
                                                                        dimensiones + "," + Datos["price"] + "," + nombrePropietario             + "," + Datos["forsale"],Usuario.GetHabbo().Id);
                    }
                    else
                    {
                        Usuario.SendWhisper("El letrero seleccionado NO contiene ningún terreno.", 1);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Looks up a username by id: it returns the first row's username, a fixed fallback name if
        /// that row's id is null, and an empty string when no user matches.
        /// </summary>
        public static string SacarPropietarioTerreno(int UsuarioID)
        {
            string nombreUsuario = "";
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM users WHERE id = @usuarioID");
                dbClient.AddParameter("usuarioID", UsuarioID);
                dbClient.RunQuery();

                DataTable Filas = dbClient.GetTable();

                foreach (DataRow Datos in Filas.Rows)
                {
                    if (Datos["id"] != DBNull.Value)
                    {
                        return nombreUsuario = Convert.ToString(Datos["username"]);
                    }
                    else
                    {
                        return nombreUsuario = "MelnoTix";
                    }
                }
            }
            return nombreUsuario;
        }
    }
}
