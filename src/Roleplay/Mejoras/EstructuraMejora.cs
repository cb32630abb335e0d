/*
 * Plain mutable record. The constructor copies its fourteen arguments into the public fields in
 * order, with no checks or defaults, so the caller decides every value.
 */
namespace Plus.HabboHotel.Roleplay.Mejoras
{
    public class EstructuraMejora
    {
        #region Propiedades

        public int Id;
        public string NombreMejora;
        public string CodigoMejora;
        /// <summary>
        /// Id and IdMejora are two separate int fields filled from separate constructor arguments.
        /// </summary>
        public int IdMejora;
        public string BaseMejora;
        public string Categoria;
        public int CostoCreditos;
        public int CostoRoles;
        public int Efecto;
        public int Furni;
        public string Sonido;
        public string Imagen;
        public string Descripcion;
        /// <summary>
        /// Extra holds the array passed in, not a copy, so changing that array's elements elsewhere
        /// changes what this object sees.
        /// </summary>
        public string[] Extra;
    
        #endregion

        #region Constructor

        public EstructuraMejora(int rolId, string rolNombreMejora, string rolCodigoMejora, int rolIdMejora, string rolBaseMejora, string rolCategoria, int rolCostoCreditos, int rolCostoRoles, int rolEfecto, int rolFurni, string rolSonido, string rolImagen, string rolDescripcion, string[] rolExtra)
        {
            Id = rolId;
            NombreMejora = rolNombreMejora;
            CodigoMejora = rolCodigoMejora;
            IdMejora = rolIdMejora;
            BaseMejora = rolBaseMejora;
            Categoria = rolCategoria;
            CostoCreditos = rolCostoCreditos;
            CostoRoles = rolCostoRoles;
            Efecto = rolEfecto;
            Furni = rolFurni;
            Sonido = rolSonido;
            Imagen = rolImagen;
            Descripcion = rolDescripcion;
            Extra = rolExtra;
        }
        
        #endregion
    }
}
