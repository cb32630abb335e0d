/*
 * Plain record for one rol_robos row as AdmRobos.Init builds it, including the FurniRobo and
 * FurniOriginal ids that AdmRobos searches by.
 */
using System.Data.SqlClient;
using Plus.Database.Interfaces;
using log4net;
using Plus.HabboHotel.Users;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Roleplay.Extras
{
    public class EstructuraRobo
    {
        public int Id;
        public string Nombre;
        public int FurniRobo;
        public int FurniOriginal;
        public string Tipo;
        public string VentaTipo;
        public int VentaMin;
        public int VentaMax;
        public int Nivel;
        public string Extra;

        /// <summary>
        /// Values are stored exactly as passed, with no check that VentaMin does not exceed
        /// VentaMax.
        /// </summary>
        public EstructuraRobo(int rolId, string rolNombre, int rolFurniRobo, int rolFurniOriginal, string rolTipo, string rolVentaTipo, int rolVentaMin, int rolVentaMax, int rolNivel, string rolExtra)
        {
            Id = rolId;
            Nombre = rolNombre;
            FurniRobo = rolFurniRobo;
            FurniOriginal = rolFurniOriginal;
            Tipo = rolTipo;
            VentaTipo = rolVentaTipo;
            VentaMin = rolVentaMin;
            VentaMax = rolVentaMax;
            Nivel = rolNivel;
            Extra = rolExtra;
        }
    }
}
