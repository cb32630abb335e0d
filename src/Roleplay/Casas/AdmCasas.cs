/*
 * Loads house records from rol_casas into a dictionary keyed by id and answers lookups by house id
 * or by furniture item id. Init clears and refills the dictionary, so calling it again reloads
 * from the database. EstructuraCasa carries one row's values: room, start and end coordinates,
 * owner, sale flag, price, enable flag, inside room, architect and type.
 */
using log4net;
using Plus.Database.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Plus.HabboHotel.Roleplay.Casas
{
    public class AdmCasas
    {
        public Dictionary<int, EstructuraCasa> Casas;
        private static readonly ILog log = LogManager.GetLogger("Plus.HabboHotel.Roleplay.Casas");

        public AdmCasas()
        {
            Casas = new Dictionary<int, EstructuraCasa>();
        }
        public void Init()
        {
            // Clearing first makes a repeated Init a full reload. A duplicate id within one load
            // makes Add throw.
            Casas.Clear();
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM rol_casas");
                DataTable table = dbClient.GetTable();
                if (table != null)
                {
                    foreach (DataRow row in table.Rows)
                    {
                        // The constructor arguments are positional, so this column order must
                        // match the constructor's parameter order. Swapping two int columns would
                        // still compile but would silently swap the fields.
                        Casas.Add(Convert.ToInt32(row["id"]), new EstructuraCasa(
                            Convert.ToInt32(row["id"]),
                            Convert.ToInt32(row["item_id"]),
                            Convert.ToInt32(row["roomId"]),
                            Convert.ToInt32(row["StarX"]),
                            Convert.ToInt32(row["StarY"]),
                            Convert.ToInt32(row["EndX"]),
                            Convert.ToInt32(row["EndY"]),
                            Convert.ToInt32(row["owner_id"]),
                            PlusEnvironment.EnumToBool(row["forsale"].ToString()),
                            Convert.ToInt32(row["price"]),
                            PlusEnvironment.EnumToBool(row["enable"].ToString()),
                            Convert.ToInt32(row["insideRoom"]),
                            Convert.ToInt32(row["architect_id"]),
                            Convert.ToInt32(row["type"])));
                    }
                }
            }
            log.Info("Cargando " + Casas.Count + " casas.");
        }
        public EstructuraCasa CasaPorId(int CasaId)
        {
            EstructuraCasa casa;
            // Returns null for an unknown id or for a stored null entry.
            if (Casas.TryGetValue(CasaId, out casa) && casa != null)
                return casa;
            return null;
        }
        public EstructuraCasa CasaPorFurni(int FurniId)
        {
            EstructuraCasa casa = null;
            // Scans every house. It returns null when no house has this ItemId, and returns the
            // first match in enumeration order if several share it.
            casa = Casas.FirstOrDefault(x => x.Value.ItemId == FurniId).Value;
            return casa;
        }
    }
    /// <summary>
    /// Fields are public and can be changed. The constructor copies its arguments without checking
    /// coordinates, price or ids.
    /// </summary>
    public class EstructuraCasa
    {
        public int Id;
        public int ItemId;
        public int RoomId;
        public int StarX;
        public int StarY;
        public int EndX;
        public int EndY;
        public int OwnerId;
        public bool ForSale;
        public int Price;
        public bool Enable;
        public int InsideRoom;
        public int ArchitectId;
        public int Type;
        public EstructuraCasa(int rolId, int rolItemId, int rolRoomId, int rolStarX, int rolStarY, int rolEndX, int rolEndY, int rolOwnerId, bool rolForSale, int rolPrice, bool rolEnable, int rolInsideRoom, int rolArchitectId, int rolType)
        {
            Id = rolId;
            ItemId = rolItemId;
            RoomId = rolRoomId;
            StarX = rolStarX;
            StarY = rolStarY;
            EndX = rolEndX;
            EndY = rolEndY;
            OwnerId = rolOwnerId;
            ForSale = rolForSale;
            Price = rolPrice;
            Enable = rolEnable;
            InsideRoom = rolInsideRoom;
            ArchitectId = rolArchitectId;
            Type = rolType;
        }
    }
}
