/*
 * Builds the seven role-play managers, AdmArmas through AdmRobos, and exposes them through the
 * Ob...Administrador getters. CargarCatalogos constructs each manager and calls its Init straight
 * away, in the order shown. The getters return the stored instance, which stays null until
 * CargarCatalogos has run.
 */
using Plus.HabboHotel.Roleplay.Armas;
using Plus.HabboHotel.Roleplay.Autos;
using Plus.HabboHotel.Roleplay.Aviones;
using Plus.HabboHotel.Roleplay.Extras;
using Plus.HabboHotel.Roleplay.Mejoras;

namespace Plus.HabboHotel
{
    /// <summary>
    /// Los catálogos del rol, cargados una vez al arrancar, antes de que entre ningún jugador.
    /// </summary>
    public partial class Game
    {
        private AdmArmas Armas;
        private AdmAutos Autos;
        private AdmAviones Aviones;
        private AdmMejoras Mejoras;
        private AdmCajas Cajas;
        private AdmCargas Cargas;
        private AdmRobos Robos;

        /// <summary>
        /// Calling this again replaces every manager with a freshly initialised one, while callers
        /// holding an earlier reference keep the old instance.
        /// </summary>
        public void CargarCatalogos()
        {
            Armas = new AdmArmas();
            Armas.Init();
            Autos = new AdmAutos();
            Autos.Init();
            Aviones = new AdmAviones();
            Aviones.Init();
            Mejoras = new AdmMejoras();
            Mejoras.Init();
            Cajas = new AdmCajas();
            Cajas.Init();
            Cargas = new AdmCargas();
            Cargas.Init();
            Robos = new AdmRobos();
            Robos.Init();
        }

        public AdmArmas ObArmasAdministrador()
        {
            return Armas;
        }

        public AdmAutos ObAutosAdministrador()
        {
            return Autos;
        }

        public AdmAviones ObAvionesAdministrador()
        {
            return Aviones;
        }

        public AdmMejoras ObMejorasAdministrador()
        {
            return Mejoras;
        }

        public AdmCajas ObCajasAdministrador()
        {
            return Cajas;
        }

        public AdmCargas ObCargasAdministrador()
        {
            return Cargas;
        }

        public AdmRobos ObRobosAdministrador()
        {
            return Robos;
        }
    }
}
