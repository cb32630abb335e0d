/*
 * Plain record holding an id, a name and seven integer fields, all set only through the
 * constructor.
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
    public class EstructuraCarga
    {
        public int Id;
        public string CargaNombre;
        public int SalaEntrega;
        public int Nivel;
        public int Furni;
        public int Blindaje;
        public int Creditos;
        public int Diamantes;
        public int Duckets;

        /// <summary>
        /// rolBlindaje comes before rolFurni here, the reverse of the field order above. Both are
        /// int, so passing them in field order compiles but stores each value in the other field.
        /// </summary>
        public EstructuraCarga(int rolId, string rolCargaNombre,int rolSalaEntrega, int rolNivel, int rolBlindaje, int rolFurni, int rolCreditos, int rolDiamantes, int rolDuckets)
        {
            Id = rolId;
            CargaNombre = rolCargaNombre;
            SalaEntrega = rolSalaEntrega;
            Nivel = rolNivel;
            Blindaje = rolBlindaje;
            Furni = rolFurni;
            Creditos = rolCreditos;
            Diamantes = rolDiamantes;
            Duckets = rolDuckets;
        }
    }
}
