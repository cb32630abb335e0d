/*
 * Keeps a static registry that maps lowercase robbery-type keys to the IAsaltos object that
 * carries out that robbery. Init fills the registry and logs how many entries it holds, and
 * TipoAsalto resolves a key case-insensitively. Init must run before any lookup, because the
 * dictionary stays null until then.
 */
using log4net;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Asaltos;
using Plus.HabboHotel.Roleplay.Asaltos.Tipos;
using System;
using System.Collections.Generic;

namespace Plus.HabboHotel.Roleplay.Asaltos
{
    public static class AdmAsaltos
    {
        static Dictionary<string, IAsaltos> TiposAsaltos;
        private static readonly ILog log = LogManager.GetLogger("Plus.HabboHotel.Roleplay.Asalatos");

        public static void Init()
        {
            // A new dictionary is built instead of clearing the old one, so a second Init call
            // replaces the registry rather than failing on Add with duplicate keys.
            TiposAsaltos = new Dictionary<string, IAsaltos>();
            TiposAsaltos.Add("aeropuerto", new SalaAeropuerto());
            TiposAsaltos.Add("armeria", new SalaArmeria());
            TiposAsaltos.Add("automotriz", new SalaAutomotriz());
            TiposAsaltos.Add("banco", new SalaBanco());
            TiposAsaltos.Add("biblioteca", new SalaBiblioteca());
            TiposAsaltos.Add("farmacia", new SalaFarmacia());
            TiposAsaltos.Add("general", new SalaGeneral());
            TiposAsaltos.Add("museo", new SalaMuseo());
            TiposAsaltos.Add("paqueteria", new SalaPaqueteria());
            TiposAsaltos.Add("ropa", new SalaRopa());
            log.Info("Cargando " + TiposAsaltos.Count + " asaltos.");

        }

        public static IAsaltos TipoAsalto(string Tipo)
        {
            // Keys are stored in lowercase, so "Banco" and "BANCO" both find SalaBanco. A null
            // Tipo throws here, and an unknown key returns null, which callers must check before
            // calling Execute.
            Tipo = Tipo.ToLower();
            if (TiposAsaltos.ContainsKey(Tipo))
                return TiposAsaltos[Tipo];
            return null;
        }
    }
}
