/*
 * Loads the vehicle catalogue from rol_autos into a dictionary keyed by id, and answers lookups by
 * id, by name or by furniture id. Init clears and refills the dictionary and must run before any
 * lookup. The lookups only read the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using log4net;

namespace Plus.HabboHotel.Roleplay.Autos
{
    public class AdmAutos
    {
        private static readonly ILog log = LogManager.GetLogger("Plus.HabboHotel.Roleplay.Autos");
        public Dictionary<int, EstructuraAuto> Autos;

        public AdmAutos()
        {
            this.Autos = new Dictionary<int, EstructuraAuto>();
        }

        public void Init()
        {
            this.Autos.Clear();
            using (var dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM rol_autos");
                DataTable table = dbClient.GetTable();
                if (table != null)
                {
                    foreach (DataRow dataRow in table.Rows)
                    {
                        // Add throws ArgumentException on a repeated id, which stops the load. The
                        // combustible and venta columns go through PlusEnvironment.EnumToBool,
                        // while garage and imagen stay as strings.
                        this.Autos.Add(Convert.ToInt32(dataRow["id"]), new EstructuraAuto(Convert.ToInt32(dataRow["id"]), dataRow["auto"].ToString(), PlusEnvironment.EnumToBool(dataRow["combustible"].ToString()), Convert.ToInt32(dataRow["costo"]), Convert.ToInt32(dataRow["efecto"]), Convert.ToInt32(dataRow["furni"]), dataRow["descripcion"].ToString(), Convert.ToInt32(dataRow["velocidad"]), dataRow["imagen"].ToString(), dataRow["garage"].ToString(), Convert.ToInt32(dataRow["blindaje"]), PlusEnvironment.EnumToBool(dataRow["venta"].ToString())));
                    }
                }
            }
            log.Info("Cargando " + this.Autos.Count + " autos.");
        }

        public EstructuraAuto GenObAutos(int AutoID)
        {
            EstructuraAuto auto;
            // Returns null when the id was not loaded.
            return this.Autos.TryGetValue(AutoID, out auto) ? auto : null;
        }

        public EstructuraAuto GenObAutos(string AutoNombre)
        {
            EstructuraAuto result = null;

            // The name match is exact and case-sensitive. With no match, FirstOrDefault gives a
            // default pair whose Value is null.
            result = this.Autos.FirstOrDefault(x => x.Value.Auto == AutoNombre).Value;
            return result;
        }
        public EstructuraAuto ObtenerAutoFurni(int FurniId)
        {
            EstructuraAuto result = null;

            // Scans every vehicle for one whose Furni equals the given id. If two vehicles share a
            // furni id, the first in enumeration order is returned; if none matches, null is
            // returned.
            result = this.Autos.FirstOrDefault(x => x.Value.Furni == FurniId).Value;
            return result;
        }
    }

    public class EstructuraAuto
    {
        public int Id;
        public string Auto;
        public bool Combustible;
        public int Costo;
        public int Efecto;
        public int Furni;
        public string Descripcion;
        public int Velocidad;
        public string Imagen;
        public string Garage;
        public int Blindaje;
        public bool Venta;

        /// <summary>
        /// The arguments are positional and follow the order in which Init reads the columns.
        /// </summary>
        public EstructuraAuto(int rolId, string rolAuto, bool rolCombustible, int rolCosto, int rolEfecto, int rolFurni, string rolDescripcion, int rolVelocidad, string rolImagen, string rolGarage, int rolBlindaje, bool rolVenta)
        {
            this.Id = rolId;
            this.Auto = rolAuto;
            this.Combustible = rolCombustible;
            this.Costo = rolCosto;
            this.Efecto = rolEfecto;
            this.Furni = rolFurni;
            this.Descripcion = rolDescripcion;
            this.Velocidad = rolVelocidad;
            this.Imagen = rolImagen;
            this.Garage = rolGarage;
            this.Blindaje = rolBlindaje;
            this.Venta = rolVenta;
        }
    }
}
