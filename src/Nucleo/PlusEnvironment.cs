namespace Plus
{
    public static partial class PlusEnvironment
    {
        /// <summary>
        /// El pozo de las máquinas traga monedas, compartido por todas; empieza vacío al arrancar.
        /// </summary>
        public static int TragaMonedas;
    }
}
