/*
 * Holds a fixed registry of four combat handlers keyed by lowercase name. Init builds the registry
 * and must run before TipoCombate. Calling Init again replaces it with new instances.
 */
using System.Collections.Generic;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.Utilities;
using System;
using log4net;

namespace Plus.HabboHotel.Roleplay.Combate
{
    public static class AdmCombate
    {
        private static readonly ILog log = LogManager.GetLogger("Plus.HabboHotel.Roleplay.Combate");
        static Dictionary<string, ICombate> TiposCombate;

        public static void Init()
        {
            TiposCombate = new Dictionary<string, ICombate>();

            TiposCombate.Add("golpe", new Tipos.Golpe());
            TiposCombate.Add("arma", new Tipos.Arma());
            TiposCombate.Add("recargar", new Tipos.Recargar());
            TiposCombate.Add("paralizar", new Tipos.Paralizar());
            log.Info("Cargando " + TiposCombate.Count + " modos de combate y juego.");
        }

        public static ICombate TipoCombate(string Tipo)
        {
            // Lowercasing makes the lookup case-insensitive, so "Golpe" finds the "golpe" handler.
            // A null Tipo throws, and an unknown name returns null.
            Tipo = Tipo.ToLower();
            return TiposCombate.ContainsKey(Tipo) ? TiposCombate[Tipo] : null;
        }
    }
}
