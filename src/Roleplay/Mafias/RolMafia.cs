/*
 * Plain mutable record of one mafia's values. The constructor copies each argument into the
 * matching field and does no checks.
 */
namespace Plus.HabboHotel.Roleplay.Mafias
{
    public class RolMafia
    {
        #region Propiedades

        public int Id;
        public int Puesto;
        public string Nombre;
        public string Descripcion;
        public string Placa;
        public int Fundador;
        /// <summary>
        /// Fundacion is an int; CrearMafia fills that column with UNIX_TIMESTAMP(), a count of
        /// seconds.
        /// </summary>
        public int Fundacion;
        public string ColorUno;
        public string ColorDos;
        /// <summary>
        /// Asesinatos, Muertes, Puntos, Nivel and Experiencia are the values ActualizarEstadisticas
        /// writes back to rol_mafias. Changing them here alone does not persist them.
        /// </summary>
        public int Asesinatos;
        public int Muertes;
        public int Puntos;
        public int PuntosPurga;
        public int Nivel;
        public int Experiencia;
    
        #endregion

        #region Constructor

        public RolMafia(int rolMID, int rolMPuesto, string rolMNombre, string rolMDescripcion, string rolMPlaca, int rolMFundador, int rolMFundacion, string rolMColorUno, string rolMColorDos, int rolMAsesinatos, int rolMMuertes, int rolMPuntos, int rolMPuntosPurga, int rolMNivel, int rolMExperiencia)
        {
            Id = rolMID;
            Puesto = rolMPuesto;
            Nombre = rolMNombre;
            Descripcion = rolMDescripcion;
            Placa = rolMPlaca;
            Fundador = rolMFundador;
            Fundacion = rolMFundacion;
            ColorUno = rolMColorUno;
            ColorDos = rolMColorDos;
            Asesinatos = rolMAsesinatos;
            Muertes = rolMMuertes;
            Puntos = rolMPuntos;
            PuntosPurga = rolMPuntosPurga;
            Nivel = rolMNivel;
            Experiencia = rolMExperiencia;
        }
        
        #endregion
    }
}
