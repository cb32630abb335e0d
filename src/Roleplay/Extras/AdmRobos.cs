/*
 * Keeps an in-memory dictionary of EstructuraRobo records read from the database table rol_robos,
 * keyed by each row's id. The constructor only creates an empty dictionary, so Init has to run
 * before any lookup finds anything. ObtenerRobo finds a record by id. RoboPorFurniOriginal and
 * RoboPorFurni scan every value for a matching furni field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Plus.Database.Interfaces;
using log4net;
using Plus.HabboHotel.Users;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Roleplay.Extras
{
    public class AdmRobos
    {
        public Dictionary<int, EstructuraRobo> Robos;
        
        public AdmRobos()
        {
            Robos = new Dictionary<int, EstructuraRobo>();
        }

        private static readonly ILog log = LogManager.GetLogger("Plus.HabboHotel.Roleplay.Extras");

        public void Init()
        {
            // Clearing first lets Init be called again to reload. If a later row then fails, the
            // exception escapes and the dictionary keeps only the rows added before it.
            Robos.Clear();

            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM rol_robos");

                DataTable Data = dbClient.GetTable();

                if (Data != null)
                {
                    foreach (DataRow Row in Data.Rows)
                    {                        
                        // Add throws ArgumentException on a repeated id, and Convert.ToInt32
                        // throws on a database NULL in any numeric column; neither is caught here.
                        // The arguments follow the EstructuraRobo constructor's order, with
                        // furni_robo before furni_original.
                        Robos.Add(Convert.ToInt32(Row["id"]), new EstructuraRobo(Convert.ToInt32(Row["id"]),
                            Row["nombre"].ToString(),
                            Convert.ToInt32(Row["furni_robo"]),
                            Convert.ToInt32(Row["furni_original"]),
                            Row["tipo"].ToString(),
                            Row["venta_tipo"].ToString(),
                            Convert.ToInt32(Row["venta_min"]),
                            Convert.ToInt32(Row["venta_max"]),
                            Convert.ToInt32(Row["nivel"]),
                            Row["extra"].ToString()
                        ));
                    }
                }
            }

            log.Info("Cargando " + Robos.Count + " robos.");
        }

        public EstructuraRobo ObtenerRobo(int RoboId)
        {
            EstructuraRobo Robo;
            return Robos.TryGetValue(RoboId, out Robo) ? Robo : null;
        }

        public EstructuraRobo RoboPorFurniOriginal(int FurniId)
        {
            EstructuraRobo Temp = null;

            // When nothing matches, FirstOrDefault yields a default KeyValuePair whose Value is
            // null, so an unknown id returns null. If several records share the id, whichever the
            // dictionary enumerates first is returned.
            Temp = Robos.FirstOrDefault(x => x.Value.FurniOriginal == FurniId).Value;

            return Temp;
        }

        public EstructuraRobo RoboPorFurni(int FurniId)
        {
            EstructuraRobo Temp = null;

            // Same lookup as RoboPorFurniOriginal, but it compares against FurniRobo.
            Temp = Robos.FirstOrDefault(x => x.Value.FurniRobo == FurniId).Value;

            return Temp;
        }
    }
}
