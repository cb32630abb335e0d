using System;
using System.Linq;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.GameClients
{
    /// <summary>
    /// Las noticias y radios del rol. Con blnActive el aviso es automático y va sin firma; si no,
    /// lleva el nombre de quien lo manda.
    /// </summary>
    public partial class GameClientManager
    {
        public void CNN(GameClient Usuario, bool blnActive, string Mensaje)
        {
            Avisar(Jugador => true, "[CNN] " + Firma(Usuario, blnActive) + Mensaje);
        }

        public void RadioPolicia(GameClient Usuario, bool blnActive, string Mensaje)
        {
            Avisar(Jugador => EnServicio(Jugador, "policia", "swat"), "[Radio Policia] " + Firma(Usuario, blnActive) + Mensaje);
        }

        public void RadioHospital(GameClient Usuario, bool blnActive, string Mensaje)
        {
            Avisar(Jugador => EnServicio(Jugador, "paramedico", "hospital"), "[Radio Hospital] " + Firma(Usuario, blnActive) + Mensaje);
        }

        public void RadioBomberos(GameClient Usuario, bool blnActive, string Mensaje)
        {
            Avisar(Jugador => EnServicio(Jugador, "bomberos"), "[Radio Bomberos] " + Firma(Usuario, blnActive) + Mensaje);
        }

        public void RadioMafia(GameClient Usuario, string Mensaje, int MafiaId)
        {
            Avisar(Jugador => Jugador.GetRoleplay().MiMafia != null && Jugador.GetRoleplay().MiMafia.Id == MafiaId, "[Radio Mafia] " + Mensaje);
        }

        private static string Firma(GameClient Usuario, bool blnActive)
        {
            return blnActive || Usuario == null ? "" : Usuario.GetHabbo().Username + ": ";
        }

        private static bool EnServicio(GameClient Jugador, params string[] Empleos)
        {
            return Jugador.GetRoleplay().Trabajando && Empleos.Any(Empleo => Juego.EmpleoPermiso(Jugador, Empleo));
        }

        private void Avisar(Func<GameClient, bool> Destino, string Mensaje)
        {
            foreach (GameClient Jugador in GetClients.ToList())
            {
                if (Jugador.GetRoleplay() != null && Destino(Jugador))
                {
                    Jugador.SendWhisper(Mensaje, 1);
                }
            }
        }
    }
}
