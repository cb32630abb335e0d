/*
 * Keeps an in-memory copy of rol_cargas, keyed by row id, and finds entries by id or by name. Init
 * clears the dictionary and refills it from the table, so both lookups see only what the last Init
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Plus.HabboHotel.Roleplay.Extras
{
    public class AdmCargas
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger("Plus.HabboHotel.Roleplay.Extras");
                
        public Dictionary<int, EstructuraCarga> Cargas;

        public AdmCargas()
        {
            this.Cargas = new Dictionary<int, EstructuraCarga>();
        }

        public void Init()
        {
            Cargas.Clear();
            using (var dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM rol_cargas");
                System.Data.DataTable Tabla = dbClient.GetTable();

                if (Tabla != null)
                {
                    foreach (System.Data.DataRow Fila in Tabla.Rows)
                    {
                        // Every numeric column goes through Convert.ToInt32, so a NULL value in
                        // any of them makes the conversion throw and stops the load at that row.
                        Cargas.Add(Convert.ToInt32(Fila["id"]), new EstructuraCarga(Convert.ToInt32(Fila["id"]), Fila["carga"].ToString(), Convert.ToInt32(Fila["sala_entrega"]), Convert.ToInt32(Fila["nivel"]), Convert.ToInt32(Fila["blindaje"]), Convert.ToInt32(Fila["furni"]), Convert.ToInt32(Fila["creditos"]), Convert.ToInt32(Fila["diamantes"]), Convert.ToInt32(Fila["duckets"])));
                    }
                }
            }

            log.Info("Cargando " + Cargas.Count + " cargas.");
        }

        public EstructuraCarga ObtenerCarga(int CargaId)
        {
            EstructuraCarga Carga;
            if (Cargas.TryGetValue(CargaId, out Carga) && Carga != null)
                return Carga;
            return null;
        }

        /// <summary>
        /// Scans all entries for an exact, case-sensitive match on CargaNombre. With no match,
        /// FirstOrDefault yields a default pair whose Value is null, so null is returned. If names
        /// repeat, whichever entry enumerates first wins.
        /// </summary>
        public EstructuraCarga ObtenerCarga(string CargaNombre)
        {
            EstructuraCarga Carga = null;
            Carga = Cargas.Where(x => x.Value.CargaNombre == CargaNombre).FirstOrDefault().Value;
            return Carga;
        }
    }
}
