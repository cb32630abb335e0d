using System;
using System.Linq;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.GameClients
{
    /// <summary>
    /// Las noticias, radios y avisos del rol: al hotel, a la corte, a una mafia. Con blnActive el
    /// aviso es automático y va sin firma; si no, lleva el nombre de quien lo manda.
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
            Avisar(Jugador => Jugador.GetRoleplay().MiMafia != null && Jugador.GetRoleplay().MiMafia.Id == MafiaId, "[Radio Mafia] " + Firma(Usuario, false) + Mensaje);
        }

        /// <summary>
        /// Un aviso a todo el hotel, salvo al jugador de id Excluir; con ConNombre lleva el nombre
        /// de quien lo manda.
        /// </summary>
        public void HotelMensaje(GameClient Usuario, string Mensaje, int Excluir = 0, bool ConNombre = true)
        {
            foreach (GameClient Jugador in GetClients.ToList())
            {
                if (Jugador.GetHabbo().Id != Excluir)
                {
                    Jugador.SendNotification("[Hotel] " + Firma(Usuario, !ConNombre) + Mensaje);
                }
            }
        }

        /// <summary>
        /// Invita a ser jurado del juicio que empieza a quienes pueden serlo: ni arrestados, ni
        /// buscados, ni trabajando, ni muertos.
        /// </summary>
        public void JuradoInvitacion()
        {
            Avisar(Jugador => !Jugador.GetRoleplay().Arrestado && !Jugador.GetRoleplay().Buscado && !Jugador.GetRoleplay().Trabajando && !Jugador.GetRoleplay().Muerto,
                "[Corte] Empieza un juicio y se busca jurado: acepta la invitación para ser parte del jurado.");
        }

        /// <summary>
        /// Saca de la mafia eliminada a sus miembros conectados, tras avisarles por su radio; la
        /// base de datos la limpia quien la elimina.
        /// </summary>
        public void EliminarMafia(int MafiaId)
        {
            RadioMafia(null, "La mafia fue eliminada.", MafiaId);
            foreach (GameClient Jugador in GetClients.ToList())
            {
                Rol Datos = Jugador.GetRoleplay();
                if (Datos != null && Datos.MiMafia != null && Datos.MiMafia.Id == MafiaId)
                {
                    Datos.MiMafia = null;
                    Datos.MafiaPuesto = 0;
                    Datos.PonerEstadistica(Rol.TipoEstadistica.AsesinatosMafia, 0);
                }
            }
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
