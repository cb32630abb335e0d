/*
 * Loads every row of rol_cajas into the Cajas dictionary, keyed by row id, and answers lookups
 * from that in-memory copy. Init must run before ObtenerPremio can return anything. Calling Init
 * again clears the dictionary and reloads it, so table edits show only after a reload.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Plus.HabboHotel.Roleplay.Extras
{
    public class AdmCajas
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger("Plus.HabboHotel.Roleplay.Extras");
                
        public Dictionary<int, EstructuraCaja> Cajas;

        public AdmCajas()
        {
            this.Cajas = new Dictionary<int, EstructuraCaja>();
        }

        public void Init()
        {
            Cajas.Clear();
            using (var dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM rol_cajas");
                System.Data.DataTable Tabla = dbClient.GetTable();

                if (Tabla != null)
                {
                    foreach (System.Data.DataRow Fila in Tabla.Rows)
                    {
                        // The caja column is split on commas into a string array, so "1,2" becomes
                        // ["1","2"]. A repeated id makes Add throw, which ends the load partway
                        // through.
                        Cajas.Add(Convert.ToInt32(Fila["id"]), new EstructuraCaja(Convert.ToInt32(Fila["id"]), Fila["premio"].ToString(), Fila["tipo"].ToString(), Fila["valor"].ToString(), Fila["caja"].ToString().Split(',')));
                    }
                }
            }

            log.Info("Cargando " + Cajas.Count + " premios de cajas.");
        }

        public EstructuraCaja ObtenerPremio(int PremioId)
        {
            EstructuraCaja Premio;
            if (Cajas.TryGetValue(PremioId, out Premio) && Premio != null)
                return Premio;
            return null;
        }
    }
}
