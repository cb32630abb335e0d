/*
 * Holds one player-owned vehicle. Auto and Garage come from the shared vehicle definition found by
 * id, while Estado, Combustible, position, Multa, Propietario and the other values come from the
 * constructor arguments.
 */
using Plus.HabboHotel.Roleplay.Autos;
using log4net;

namespace Plus.HabboHotel.Roleplay
{
    /// <summary>
    /// Clase de RolAutos.
    /// </summary>
    public class RolAutos
    {
        private static readonly ILog log = LogManager.GetLogger("Plus.HabboHotel.Roleplay");

        public int AutoId;
        public string Auto;
        public int Estado;
        public int Combustible;
        public int Velocidad;
        public int Blindaje;
        public int SalaId;
        public int PosX;
        public int PosY;
        public double PosZ;
        public int Efecto;
        public int FurniId;
        public string Mejora;
        public string Imagen;
        public string Garage;
        public int Multa;
        public bool Almacen;
        public int Propietario;
        public bool Ciudad;

        /// <summary>
        /// Empieza una nueva instancia de la clase RolAutos.
        /// </summary>
        public RolAutos(int rolAutoId, int rolEstado, int rolCombustible, int rolVelocidad,
            int rolEfecto, int rolSalaId, int rolPosX, int rolPosY, double rolPosZ,
            int rolFurniId, string rolMejora, string rolImagen, int rolMulta, bool rolAlmacen,
            int rolPropietario, int rolBlindaje, bool rolCiudad)
        {
            EstructuraAuto autos = PlusEnvironment.GetGame().ObAutosAdministrador().GenObAutos(rolAutoId);

            // When no definition is found, the error is logged and the constructor returns before
            // any field is set, so all fields keep their defaults of 0, null or false.
            if (autos == null)
            {
                log.Error($"Error al cargar el auto id {rolAutoId}.");
                return;
            }

            // AutoId is copied from the argument rather than from the definition, and the
            // definition supplies only Auto and Garage.
            AutoId = rolAutoId;
            Auto = autos.Auto;
            Estado = rolEstado;
            Combustible = rolCombustible;
            Velocidad = rolVelocidad;
            Efecto = rolEfecto;
            SalaId = rolSalaId;
            PosX = rolPosX;
            PosY = rolPosY;
            PosZ = rolPosZ;
            FurniId = rolFurniId;
            Mejora = rolMejora;
            Imagen = rolImagen;
            Garage = autos.Garage;
            Multa = rolMulta;
            Almacen = rolAlmacen;
            Propietario = rolPropietario;
            Blindaje = rolBlindaje;
            Ciudad = rolCiudad;
        }
    }
}
