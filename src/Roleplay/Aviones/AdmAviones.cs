/*
 * Holds the planes read from rol_aviones in a dictionary keyed by id, which Init rebuilds. Lookups
 * work by id or by exact name. EstructuraAvion simply carries one row's values. Robbery code picks
 * random ids and relies on the id lookup returning null for ids that are not present.
 */
using log4net;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay.Autos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Plus.HabboHotel.Roleplay.Aviones
{
    public class AdmAviones
    {
        public Dictionary<int, EstructuraAvion> Aviones;
        private static readonly ILog log = LogManager.GetLogger("Plus.HabboHotel.Roleplay.AdminAviones");

        public AdmAviones()
        {
            Aviones = new Dictionary<int, EstructuraAvion>();
        }
        public void Init()
        {
            // Clearing first makes Init a full reload. A duplicate id within one load makes Add
            // throw, which leaves the dictionary partly filled.
            Aviones.Clear();
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM rol_aviones");
                DataTable table = dbClient.GetTable();
                if (table != null)
                {
                    foreach (DataRow row in table.Rows)
                    {
                        // Yes/no columns are converted with PlusEnvironment.EnumToBool. Numeric
                        // columns use Convert.ToInt32, which throws on non-numeric values and
                        // aborts the load.
                        Aviones.Add(Convert.ToInt32(row["id"]), new EstructuraAvion(Convert.ToInt32(row["id"]), row["avion"].ToString(), Convert.ToInt32(row["costo"]), PlusEnvironment.EnumToBool(row["metralletas"].ToString()), PlusEnvironment.EnumToBool(row["lanzacohetes"].ToString()), PlusEnvironment.EnumToBool(row["bombas"].ToString()), Convert.ToInt32(row["efecto"]), Convert.ToInt32(row["furni"]), row["imagen"].ToString()));
                    }
                }
            }
            log.Info("Cargando " + Aviones.Count + " aviones.");
        }

        public EstructuraAvion GenObAviones(int AvionID)
        {
            EstructuraAvion avi;
            // Returns null both for an unknown id and for a stored null entry.
            if (Aviones.TryGetValue(AvionID, out avi) && avi != null)
                return avi;
            return null;
        }
        public EstructuraAvion GenObAviones(string AvionNombre)
        {
            EstructuraAvion avi = null;
            // When no name matches, FirstOrDefault yields a default pair whose Value is null, so
            // the method returns null. The comparison is exact and case-sensitive, and if names
            // repeat, the first entry in enumeration order wins.
            avi = Aviones.FirstOrDefault(x => x.Value.Avion == AvionNombre).Value;
            return avi;
        }

    }

    public class EstructuraAvion
    {
        public int Id;
        public string Avion;
        public int Costo;
        public bool Metralletas;
        public bool Lanzacohetes;
        public bool Bombas;
        public int Efecto;
        public int Furni;
        public string Imagen;
        public EstructuraAvion(int rolId, string rolAvion, int rolCosto, bool rolMetralletas, bool rolLanzacohetes, bool rolBombas, int rolEfecto, int rolFurni, string rolImagen)
        {
            Id = rolId;
            Avion = rolAvion;
            Costo = rolCosto;
            Metralletas = rolMetralletas;
            Lanzacohetes = rolLanzacohetes;
            Bombas = rolBombas;
            Efecto = rolEfecto;
            Furni = rolFurni;
            Imagen = rolImagen;
        }
    }
}
