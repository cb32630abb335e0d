using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.ColisionTiempo;
using Plus.HabboHotel.Roleplay.Tiempos;
using Plus.HabboHotel.Rooms;
using Plus.Sockets.Eventos;

namespace Plus.HabboHotel.GameClients
{
    /// <summary>
    /// La parte de rol de la sesión: el jugador de rol, sus tiempos y sus esperas viven lo que
    /// dura la sesión.
    /// </summary>
    public partial class GameClient
    {
        private Rol Roleplay;
        private Colision Colisiones;
        public bool Desconectado;

        public Rol GetRoleplay()
        {
            return Roleplay;
        }

        public RoomUser GetRoomUser()
        {
            return GetHabbo().GetRoomUser();
        }

        partial void OnLogin()
        {
            Roleplay = new Rol(this);
            Roleplay.AdmTiempos = new AdmTiempos(this);
            Colisiones = new Colision(this);
        }

        partial void OnDisconnect()
        {
            Desconectado = true;
            // Su sala lo ve desconectarse, salvo si lo sacaron a propósito (Rol.Desconexion).
            if (!Roleplay.Desconexion)
            {
                Desconexion.Desconectado(this);
            }
            Colisiones.stopTimer();
            // Quien sale con un turno sin cerrar (trabajando, o recién parado con :parartrabajo)
            // lo termina: el tiempo "trabajo" lo saca de las listas de empleados y le devuelve su
            // ropa antes de guardarla.
            TiempoRol Trabajo;
            if (Roleplay.AdmTiempos.TiemposActivos.TryGetValue("trabajo", out Trabajo))
            {
                Roleplay.Trabajando = false;
                Trabajo.Execute();
            }
            Roleplay.AdmTiempos.FinalizarTiempos();
            Roleplay.Guardar();
        }
    }
}
