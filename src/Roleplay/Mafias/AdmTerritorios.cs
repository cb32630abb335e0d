/*
 * Holds a process-wide map from room id to the mafia that controls it, filled from
 * rol_territorios. Init clears the static dictionary and then refills it, and GetTurf reads from
 * the same dictionary. A lookup made during a reload can therefore miss entries that have not been
 * re-added yet.
 */
using System;
using System.Collections.Concurrent;

namespace Plus.HabboHotel.Roleplay.Mafias
{
    class AdmTerritorios
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("Plus.HabboHotel.Roleplay.Mafias");

        public static ConcurrentDictionary<int, Territorio> TurfList = new ConcurrentDictionary<int, Territorio>();

        public static void Init()
        {
            TurfList.Clear();
            using (var dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM `rol_territorios`");
                System.Data.DataTable Tabla = dbClient.GetTable();

                if (Tabla != null)
                {
                    foreach (System.Data.DataRow Fila in Tabla.Rows)
                    {
                        int Sala = Convert.ToInt32(Fila["sala_id"]);
                        int Mafia = Convert.ToInt32(Fila["mafia_id"]);

                        Territorio Turfs = new Territorio(Sala, Mafia);

                        // TryAdd keys on the room id, so if two rows name the same room the first
                        // is kept and later ones are dropped without notice.
                        TurfList.TryAdd(Sala, Turfs);
                    }
                }
            }

            log.Info("Cargando " + TurfList.Count + " territorios.");
        }

        /// <summary>
        /// Walks every value comparing SalaId instead of looking up the dictionary key, and returns
        /// the first match or null. Any exception also yields null.
        /// </summary>
        public static Territorio GetTurf(int roomid)
        {
            try
            {
                Territorio turfExists = null;

                foreach (Territorio turf in TurfList.Values)
                {
                    if (turf.SalaId == roomid)
                    {
                        return turf;
                    }
                }

                return turfExists;
            }
            catch { return null; }
        }
    }
}
