/*
 * Reads cinema data from the database on every call, with no caching. One method returns a column
 * of the newest film row for the caller's current room; the other returns the file name for a
 * video id. Both return the literal "none" when the fetched row's id is DBNull.
 */
using System;
using System.Data;
using Plus.Database.Interfaces;
using log4net;

namespace Plus.HabboHotel.Roleplay.Cine
{
    class Cine
    {
        /// <summary>
        /// columna must name a column of rol_cine_peliculas, because an unknown name makes the
        /// DataRow indexer throw ArgumentException.
        /// </summary>
        public static string CinePeliculaDatos(GameClients.GameClient Usuario, string columna)
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                // ORDER BY id DESC puts the newest entry for the room first, so the row that is
                // read is the latest one.
                dbClient.SetQuery("SELECT * FROM rol_cine_peliculas WHERE salaid = @SalaID ORDER BY id DESC");
                dbClient.AddParameter("SalaID", Usuario.GetHabbo().CurrentRoomId);
                dbClient.RunQuery();
                DataRow row = dbClient.GetRow();
                if (row["id"] == DBNull.Value)
                    return "none";
                else
                    return Convert.ToString(row[columna]);
            }
        }
        /// <summary>
        /// Returns the nombrearchivo column of the newest rol_cine_videos row with this videoId, or
        /// "none".
        /// </summary>
        public static string CinePeliculaLink(int videoId)
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM rol_cine_videos WHERE videoId = @videoID ORDER BY id DESC");
                dbClient.AddParameter("videoID", videoId);
                dbClient.RunQuery();
                DataRow row = dbClient.GetRow();
                if (row["id"] == DBNull.Value)
                    return "none";
                else
                    return Convert.ToString(row["nombrearchivo"]);
            }
        }
    }
}
