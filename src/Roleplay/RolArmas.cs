/*
 * Holds one weapon owned by a player, combining the shared weapon definition looked up by id with
 * per-player values passed to the constructor.
 */
using Plus.HabboHotel.Roleplay.Armas;
using log4net;

namespace Plus.HabboHotel.Roleplay
{
    /// <summary>
    /// Clase de RolArmas.
    /// </summary>
    public class RolArmas
    {
        private static readonly ILog log = LogManager.GetLogger("Plus.HabboHotel.Roleplay");

        public int ArmaId;
        public string Arma;
        public int Energia;
        public int DanMinimo;
        public int DanMaximo;
        public bool Rango;
        public bool Explosivo;
        public int RangoGolpe;
        public int Radio;
        public int InventarioBalas;
        public int Cartucho;
        public int TiempoCarga;
        public int BalasCartucho;
        public int BalasInv;
        public int Efecto;
        public string Sonido;
        public string Mejora;
        public string Imagen;
        public int TipoCartucho;
        public int Recarga;

        /// <summary>
        /// Empieza una nueva instancia de la clase RolArmas.
        /// </summary>
        public RolArmas(int rolArmaId, int rolBalasCartucho, int rolBalasInv, int rolInventarioBalas, int rolEfecto, string rolMejora, string rolImagen, int rolTipoCartucho, int rolRecarga)
        {
            EstructuraArma armas = PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas(rolArmaId);

            // When the lookup returns null, the error is logged and the constructor returns before
            // setting anything, so every field stays at its default of 0, null or false.
            if (armas == null)
            {
                log.Error($"Error al cargar la arma id {rolArmaId}.");
                return;
            }

            // ArmaId is taken from the definition's Id rather than from the argument, and Radio is
            // taken from the definition's RadioGolpe.
            ArmaId = armas.Id;
            Arma = armas.Arma;
            Energia = armas.Energia;
            DanMinimo = armas.DanMinimo;
            DanMaximo = armas.DanMaximo;
            Cartucho = armas.Cartucho;
            TiempoCarga = armas.TiempoCarga;
            Rango = armas.Rango;
            RangoGolpe = armas.RangoGolpe;
            Explosivo = armas.Explosivo;
            Radio = armas.RadioGolpe;
            // BalasCartucho, BalasInv, InventarioBalas, Efecto, Mejora, Imagen, TipoCartucho and
            // Recarga come from the caller, so they can differ between players holding the same
            // weapon.
            BalasCartucho = rolBalasCartucho;
            BalasInv = rolBalasInv;
            InventarioBalas = rolInventarioBalas;
            Efecto = rolEfecto;
            Sonido = armas.Sonido;
            Mejora = rolMejora;
            Imagen = rolImagen;
            TipoCartucho = rolTipoCartucho;
            Recarga = rolRecarga;
        }
    }
}
