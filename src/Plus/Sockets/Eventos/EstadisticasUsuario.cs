/*
 * Builds the comma-separated stats string for a player's web client. It holds thirteen fields in
 * this order: id, look, current and max health, current and max energy, hunger, experience,
 * experience for the next level, level, equipped weapon image, protection and ammo. It returns
 * null when the client, its Habbo or its roleplay data is missing.
 */
using Plus.Core;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;

using Plus.Database.Interfaces;

namespace Plus.Sockets.Eventos
{
    public class EstadisticasUsuario
    {
        public static string DevolverEstadisticasUsuario(GameClient Usuario)
        {
            #region Verificación de Usuario
            if (Usuario == null) return null;
            if (Usuario.GetHabbo() == null || Usuario.GetRoleplay() == null) return null;
            #endregion

            #region Variables a enviar
            int id = Usuario.GetHabbo().Id;
            string look = Usuario.GetHabbo().Look; //Figura
            int vidaActual = Usuario.GetRoleplay().Vida;
            int vidaMaxima = Usuario.GetRoleplay().VidaMaxima;
            int energiaActual = Usuario.GetRoleplay().Energia;
            int energiaMaxima = Usuario.GetRoleplay().EnergiaMaxima;

            int hambreActual = Usuario.GetRoleplay().Hambre;

            int experienciaActual = Usuario.GetRoleplay().Experiencia;
            int experienciaSiguienteNivel;

            int nivel = Usuario.GetRoleplay().Nivel;


            int proteccion = Usuario.GetRoleplay().Proteccion;

            string armaequipada;
            string autoGarage = "na";
            string autoequipado = "na";
            string autoMejora = "na";
            int autoVelocidad = 0;
            int autoCombustible = 0;
            string armaMunicion = "";
            #endregion

            #region Restricciones
            // Below level 25 the next threshold comes from the levels table at index level+1, so
            // level 3 reads niveles[4]; from level 25 up a fixed 100 is sent, so the table is read
            // up to index 25.
            if (nivel < 25)
            {
                experienciaSiguienteNivel = NivelesRol.niveles[Usuario.GetRoleplay().Nivel + 1];
            }
            else
            {
                experienciaSiguienteNivel = 100;
            }

            // Levels above 25 are reported as 25.
            if (nivel >= 25)
            {
                nivel = 25;
            }
            #endregion

            #region Agregación de informacion a Variables...

            // Without a weapon the image key is "puno" and the ammo field is empty.
            if (Usuario.GetRoleplay().ArmaEquipada != null)
            {
                armaequipada = Usuario.GetRoleplay().ArmaEquipada.Imagen;

                // Only weapons with Rango set report ammo, as loaded rounds over a capacity.
                if (Usuario.GetRoleplay().ArmaEquipada.Rango)
                {
                    int cartucho = 0;
                    // TipoCartucho is used when positive, otherwise Cartucho: BalasCartucho 6,
                    // TipoCartucho 0 and Cartucho 12 give "6/12".
                    if (Usuario.GetRoleplay().ArmaEquipada.TipoCartucho > 0)
                        cartucho = Usuario.GetRoleplay().ArmaEquipada.TipoCartucho;
                    else
                        cartucho = Usuario.GetRoleplay().ArmaEquipada.Cartucho;

                    armaMunicion = Usuario.GetRoleplay().ArmaEquipada.BalasCartucho + "/" + cartucho;
                }
                else
                {
                    armaMunicion = "";
                }
                
            }
            else
            {
                armaequipada = "puno";
                armaMunicion = "";
            }

            // Vehicle values keep "na" and 0 when nothing is equipped, and an empty Mejora leaves
            // "na".
            if (Usuario.GetRoleplay().AutoEquipado != null)
            {
                autoGarage = Usuario.GetRoleplay().AutoEquipado.Garage;
                autoequipado = Usuario.GetRoleplay().AutoEquipado.Imagen;

                if (!string.IsNullOrEmpty(Usuario.GetRoleplay().AutoEquipado.Mejora))
                    autoMejora = Usuario.GetRoleplay().AutoEquipado.Mejora;


                autoVelocidad = Usuario.GetRoleplay().AutoEquipado.Velocidad;
                autoCombustible = Usuario.GetRoleplay().AutoEquipado.Combustible;
            }
            #endregion

            // Values are joined with plain commas, so each one is identified by its position
            // alone.
            string final = id + "," + look + "," + vidaActual + "," + vidaMaxima + "," + energiaActual + "," + energiaMaxima + "," + hambreActual + "," +
                            experienciaActual + "," + experienciaSiguienteNivel + "," + nivel + "," +
                            armaequipada + "," + proteccion + "," + armaMunicion;
            return final;
        }
    }
}
