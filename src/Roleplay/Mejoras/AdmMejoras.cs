/*
 * Keeps an in-memory catalogue of upgrade records read from the rol_mejoras table, keyed by each
 * row's id. Init must run before any lookup, because the constructor only creates an empty
 * dictionary. Callers then fetch a record by id or by case-insensitive name, and both lookups
 * return null when nothing matches.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections.Generic;

using log4net;
using Plus.Database.Interfaces;

namespace Plus.HabboHotel.Roleplay.Mejoras
{
    public class AdmMejoras
    {
        /// <summary>
        /// Public and mutable. Init clears and refills this same instance, so any reference already
        /// held to it sees the reload.
        /// </summary>
        public Dictionary<int, EstructuraMejora> Mejoras;

        public AdmMejoras()
        {
            this.Mejoras = new Dictionary<int, EstructuraMejora>();
        }

        /// <summary>
        /// Carga todas las mejoras y las almacena en un diccionario.
        /// </summary>
        public void Init()
        {
            // Clearing first lets Init be called again to reload. A repeated id inside the table
            // still makes Dictionary.Add throw, which stops the load part way.
            Mejoras.Clear();

            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM rol_mejoras");
                DataTable Tabla = dbClient.GetTable();

                if (Tabla != null)
                {
                    foreach (DataRow Row in Tabla.Rows)
                    {
                        // The extra column is split on commas into a string array, so a value with
                        // no comma gives a single-element array.
                        Mejoras.Add(Convert.ToInt32(Row["id"]), new EstructuraMejora(Convert.ToInt32(Row["id"]), Row["nombre_mejora"].ToString(), Row["codigo_mejora"].ToString(), Convert.ToInt32(Row["id_mejora"]), Row["base_mejora"].ToString(), Row["categoria"].ToString(), Convert.ToInt32(Row["costo_creditos"]), Convert.ToInt32(Row["costo_roles"]), Convert.ToInt32(Row["efecto"]), Convert.ToInt32(Row["furni"]), Row["sonido"].ToString(), Row["imagen"].ToString(), Row["descripcion"].ToString(), Row["extra"].ToString().Split(',')));
                    }
                }
            }
            log.Info("Cargando " + Mejoras.Count + " mejoras.");
        }

        /// <summary>
        /// Método que devuelve los datos de la mejora seleccionada por su "IDMejora".
        /// </summary>
        public EstructuraMejora GenObMejoras(int MejoraID)
        {
            EstructuraMejora Mejora;
            if (Mejoras.TryGetValue(MejoraID, out Mejora) && Mejora != null)
                return Mejora;

            return null;
        }

        /// <summary>
        /// Método que devuelve los datos de la mejora seleccionada por su "Nombre".
        /// </summary>
        public EstructuraMejora GenObMejoras(string MejoraNombre)
        {
            // When no name matches, FirstOrDefault on the dictionary yields a default pair whose
            // Value is null. Names are compared after ToLower on both sides, so a null
            // MejoraNombre throws as soon as the lambda runs.
            var Personajes = Mejoras.FirstOrDefault(x => x.Value.NombreMejora.ToLower() == MejoraNombre.ToLower()).Value;

            if (Personajes != null)
                return Personajes;

            return null;
        }

        private static readonly ILog log = LogManager.GetLogger("Plus.HabboHotel.Roleplay.AdmMejoras");
    }
}
