/*
 * Staff chat command that revives every dead user in the current room except the caller. Each
 * revived user gets full life, cleared death and paramedic flags, a motto restored from
 * MisionEstatica and a restarted "hambre" timer, and the avatar is unfrozen. Users without a
 * client are skipped.
 */
using Plus.HabboHotel.Roleplay;
using Plus.Sockets;
using Plus.Sockets.Eventos;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class RevivirSalaComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_staff_revivir_sala"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get
            {
                return "Dar vida a la sala.";
            }
        }

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            foreach (RoomUser User in Room.GetRoomUserManager().GetRoomUsers())
            {
                if (User != null && User.GetClient() != null)
                {
                    if (Session.GetHabbo().Id == User.UserId)
                    {
                        continue;
                    }

                    // A user is treated as dead when Muerto is true or Vida is 0 or less. Example:
                    // Vida 0 with Muerto false is still revived.
                    if (!User.GetClient().GetRoleplay().Muerto && User.GetClient().GetRoleplay().Vida > 0)
                    {
                        continue;
                    }

                    User.GetClient().GetRoleplay().Vida = User.GetClient().GetRoleplay().VidaMaxima;
                    User.GetClient().GetRoleplay().Muerto = false;
                    User.GetClient().GetRoleplay().Paramedico = false;
                    User.GetClient().GetHabbo().Motto = User.GetClient().GetRoleplay().MisionEstatica;

                    Juego.Poof(User.GetClient(), "poof");
                    // Recreates the "hambre" timer at 1000 with its flag set to true, as for any
                    // other revive.
                    User.GetClient().GetRoleplay().AdmTiempos.CrearTiempo("hambre", 1000, true);

                    // Lifts the freeze and walking lock that keep a dead avatar in place.
                    User.Frozen = false;
                    User.UnlockWalking();


                    // Only users with SocketsBarras set receive refreshed statistics over
                    // WebSockets, addressed by their Habbo id.
                    if (User.GetClient().GetRoleplay().SocketsBarras)
                        WebSockets.EnviarEventoID("estadisticas:" + EstadisticasUsuario.DevolverEstadisticasUsuario(User.GetClient()), User.GetClient().GetHabbo().Id);

                    User.GetClient().SendWhisper("Fuiste revivido por un staff.", 0);
                }
            }

            // Announced once after the loop, even when nobody was revived.
            Juego.Chat(Session, "*le dio vida a la sala*", 11);
        }
    }
}
