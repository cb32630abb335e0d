/*
 * Loads the weapon catalogue from the rol_armas table into a dictionary keyed by weapon id, and
 * answers lookups by id or by name from that dictionary. Init must run before either GenObArmas
 * overload, because both read only the dictionary. Calling Init again clears the dictionary and
 * rebuilds it from the table. Each row becomes one EstructuraArma whose fields are copied straight
 * from its columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using log4net;

namespace Plus.HabboHotel.Roleplay.Armas
{
    public class AdmArmas
    {
        private static readonly ILog log = LogManager.GetLogger("Plus.HabboHotel.Roleplay.AdminArmas");
        /// <summary>
        /// Filled only by Init and keyed by the id column, so each key equals the Id of the weapon
        /// stored under it.
        /// </summary>
        public Dictionary<int, EstructuraArma> Armas;

        public AdmArmas()
        {
            this.Armas = new Dictionary<int, EstructuraArma>();
        }

        public void Init()
        {
            // Clearing first lets a repeated Init reload the table without Add running into keys
            // left from the previous load.
            this.Armas.Clear();
            using (var dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM rol_armas");
                DataTable table = dbClient.GetTable();
                if (table != null)
                {
                    foreach (DataRow dataRow in table.Rows)
                    {
                        // Dictionary.Add throws ArgumentException on a repeated id, which stops
                        // the rest of the load. The disparo_rango column goes to RangoGolpe and
                        // radio goes to RadioGolpe, while rango, explosivo and venta pass through
                        // PlusEnvironment.EnumToBool.
                        this.Armas.Add(Convert.ToInt32(dataRow["id"]), new EstructuraArma(Convert.ToInt32(dataRow["id"]), dataRow["arma"].ToString(), Convert.ToInt32(dataRow["energia"]), Convert.ToInt32(dataRow["dan_minimo"]), Convert.ToInt32(dataRow["dan_maximo"]), Convert.ToInt32(dataRow["cartucho"]), Convert.ToInt32(dataRow["tiempo_carga"]), PlusEnvironment.EnumToBool(dataRow["rango"].ToString()), Convert.ToInt32(dataRow["disparo_rango"]), PlusEnvironment.EnumToBool(dataRow["explosivo"].ToString()), Convert.ToInt32(dataRow["radio"]), Convert.ToInt32(dataRow["costo_creditos"]), Convert.ToInt32(dataRow["costo_roles"]), Convert.ToInt32(dataRow["balas_costo"]), Convert.ToInt32(dataRow["efecto"]), dataRow["sonido"].ToString(), dataRow["imagen"].ToString(), dataRow["descripcion"].ToString(), PlusEnvironment.EnumToBool(dataRow["venta"].ToString()), Convert.ToInt32(dataRow["sala_venta"])));
                    }
                }
            }
            log.Info("Cargando " + this.Armas.Count + " armas.");
        }

        /// <summary>
        /// Returns null instead of throwing when the id was not loaded, for example id 99 when only
        /// ids 1 to 5 exist.
        /// </summary>
        public EstructuraArma GenObArmas(int ArmaID)
        {
            EstructuraArma arma;
            return this.Armas.TryGetValue(ArmaID, out arma) ? arma : null;
        }

        public EstructuraArma GenObArmas(string ArmaNombre)
        {
            EstructuraArma result = null;

            // The name match is exact and case-sensitive. With no match, FirstOrDefault yields a
            // default pair whose Value is null, so null is returned. If several weapons share a
            // name, the first in dictionary enumeration order wins.
            result = this.Armas.FirstOrDefault(x => x.Value.Arma == ArmaNombre).Value;
            return result;
        }
    }

    public class EstructuraArma
    {
        public int Id;
        public string Arma;
        public int Energia;
        public int DanMinimo;
        public int DanMaximo;
        public int Cartucho;
        public int TiempoCarga;
        public bool Rango;
        public int RangoGolpe;
        public bool Explosivo;
        public int RadioGolpe;
        public int CostoCreditos;
        public int CostoRoles;
        public int BalasCosto;
        public int Efecto;
        public string Sonido;
        public string Imagen;
        public string Descripcion;
        public bool Venta;
        public int SalaVenta;

        /// <summary>
        /// The values are positional and follow the order in which Init reads the columns, so a
        /// swapped argument lands in the wrong field without any error.
        /// </summary>
        public EstructuraArma(int rolId, string rolArma, int rolEnergia, int rolDanMinimo, int rolDanMaximo, int rolCartucho, int rolTiempoCarga, bool rolRango, int rolGolpeRango, bool rolExplosivo, int rolGolpeRadio, int rolCostoCreditos, int rolCostoRoles, int rolBalasCosto, int rolEfecto, string rolSonido, string rolImagen, string rolDescripcion, bool rolVenta, int rolSalaVenta)
        {
            this.Id = rolId;
            this.Arma = rolArma;
            this.Energia = rolEnergia;
            this.DanMinimo = rolDanMinimo;
            this.DanMaximo = rolDanMaximo;
            this.Cartucho = rolCartucho;
            this.TiempoCarga = rolTiempoCarga;
            this.Rango = rolRango;
            this.RangoGolpe = rolGolpeRango;
            this.Explosivo = rolExplosivo;
            this.RadioGolpe = rolGolpeRadio;
            this.CostoCreditos = rolCostoCreditos;
            this.CostoRoles = rolCostoRoles;
            this.BalasCosto = rolBalasCosto;
            this.Efecto = rolEfecto;
            this.Sonido = rolSonido;
            this.Imagen = rolImagen;
            this.Descripcion = rolDescripcion;
            this.Venta = rolVenta;
            this.SalaVenta = rolSalaVenta;
        }
    }
}
