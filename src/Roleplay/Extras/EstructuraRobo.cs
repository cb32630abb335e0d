using System.Data.SqlClient;
using Plus.Database.Interfaces;
using Plus.HabboHotel.Misiones;
using log4net;
using Plus.HabboHotel.Users;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.HabboRoleplay;
using Plus.HabboHotel.Roleplay.Misiones;
using Plus.Utilities;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Rooms;
using Plus.HabboRoleplay.Games.Casino.Mines;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Groups;
using Plus.HabboHotel.Roleplay.Trade;
using Plus.HabboHotel.Roleplay.Botex;
using Plus.HabboRoleplay.Trade;

namespace Plus.HabboHotel.Roleplay.Extras
{
    /// <summary>
    /// One row of rol_robos as built by AdmRobos.Init. FurniRobo and FurniOriginal are the two ids
    /// AdmRobos can find it by.
    /// </summary>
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
        /// Values are stored as passed. Nothing here relates VentaMin to VentaMax or checks Nivel.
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
