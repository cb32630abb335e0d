/*
 * Runs direct database lookups for house-terrain rooms and furniture rows. CheckRoomTerrain tells
 * whether the caller's current room is an enabled entry in rol_casas. ReturnCoordTerrain reads one
 * named column of that entry when the caller is its owner or architect, and ReturnTerrainInfoItem
 * reads one named column of a furniture row. Each call opens and disposes its own query adapter
 * and shares no state.
 */
using System;

using Plus.Database.Interfaces;
using Plus.HabboHotel.Rooms;

namespace Plus.HabboHotel.Roleplay.Terrenos
{
    class Terreno
    {
        public static bool CheckRoomTerrain(GameClients.GameClient Session, Room Room)
        {
            // The room id is taken from the session's CurrentRoomId, not from the Room argument.
            int RoomId = Session.GetHabbo().CurrentRoomId;

            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                bool TerraseHabitaciones = false;
                dbClient.SetQuery("SELECT * FROM `rol_casas` WHERE `roomId` = @id AND enable = '1' LIMIT 1");
                dbClient.AddParameter("id", RoomId);

                System.Data.DataTable Comprobando = dbClient.GetTable();

                // Only the first row is examined, through LIMIT 1 and the return inside the loop.
                // With no rows the loop is skipped and the method returns false.
                foreach (System.Data.DataRow Comprando in Comprobando.Rows)
                {
                    if (Comprando["roomId"] == DBNull.Value)
                    {
                        return TerraseHabitaciones = false;
                    }
                    else
                    {
                        return TerraseHabitaciones = true;
                    }
                }

                if (TerraseHabitaciones == true)
                    return true;

                return false;
            }
        }

        public static int ReturnCoordTerrain(GameClients.GameClient Session, Room Room, string TypeCoord)
        {
            int CoordInt = 0;
            int UserOwner = Session.GetHabbo().Id;
            int RoomId = Session.GetHabbo().CurrentRoomId;

            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                // The caller matches as either owner_id or architect_id, because the same
                // parameter feeds both placeholders.
                dbClient.SetQuery("SELECT * FROM `rol_casas` WHERE `roomId` = @id AND (owner_id = @ownerOrAchitectId OR architect_id = @ownerOrAchitectId) LIMIT 1");
                dbClient.AddParameter("id", RoomId);
                dbClient.AddParameter("ownerOrAchitectId", UserOwner);

                System.Data.DataTable Comprobando = dbClient.GetTable();

                // With no matching row the loop body never runs and CoordInt stays 0. A null
                // roomId gives -1000. Otherwise the column named by TypeCoord is converted to int,
                // so TypeCoord must name a column of rol_casas or the DataRow indexer throws.
                foreach (System.Data.DataRow Comprando in Comprobando.Rows)
                {
                    if (Comprando["roomId"] == DBNull.Value)
                    {
                        return CoordInt = -1000;
                    }
                    else
                    {
                        int Resultado = Convert.ToInt32(Comprando[TypeCoord]);
                        return CoordInt = Resultado;
                    }
                }

                if (CoordInt == -1000)
                    return -1000;

                return CoordInt;
            }
        }

        /// <summary>
        /// BaseItem is looked up as a furniture id, and DataColumn must name a column of the
        /// furniture table.
        /// </summary>
        public static string ReturnTerrainInfoItem(int BaseItem, string DataColumn)
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM `furniture` WHERE `id` = @id LIMIT 1");
                dbClient.AddParameter("id", BaseItem);
                System.Data.DataRow Comprobacion = dbClient.GetRow();

                // A DBNull id yields an empty string. Any other row has the requested column
                // turned into text with Convert.ToString, which also returns an empty string for a
                // DBNull in that column.
                if (Comprobacion["id"] == DBNull.Value)
                {
                    return "";
                }
                else
                {
                    string Resultado = Convert.ToString(Comprobacion[DataColumn]);
                    return Resultado;
                }
            }
        }
    }
}
