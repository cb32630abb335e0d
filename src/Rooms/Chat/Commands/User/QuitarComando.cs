/*
 * Chat command that unequips the current weapon: it stores it back in MisArmas and clears
 * ArmaEquipada. It refuses when nothing is equipped, then checks the "quitar" counter in
 * MultiplesColisiones and sets it to 15. It applies effect 0 when the player is neither
 * Conduciendo nor Volando, and it pushes updated stats over the web socket when SocketsBarras is
 * set.
 */
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Rooms;
using Plus.Sockets;
using Plus.Sockets.Eventos;

namespace Plus.HabboHotel.Rooms.Chat.Commands.User
{
    using Roleplay = Plus.HabboHotel.Roleplay;
    class QuitarComando : IChatCommand
    {        
        public string PermissionRequired
        {
            get { return "comando_combate_quitar"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Quitar arma o objeto en uso."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Checked before the cooldown, so running the command with no weapon equipped does not
            // start the counter.
            if (Session.GetRoleplay().ArmaEquipada == null)
            {
                Session.SendWhisper("No tienes ningun arma equipada.");
                return;
            }

            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("quitar"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("quitar", 0);
            }

            if (Session.GetRoleplay().MultiplesColisiones["quitar"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["quitar"] + "/15]");
                return;
            }

            // Writes the equipped object back under its ArmaId, replacing whatever that key held,
            // so MisArmas holds the object as it was while equipped.
            Session.GetRoleplay().MisArmas[Session.GetRoleplay().ArmaEquipada.ArmaId] = Session.GetRoleplay().ArmaEquipada;

            // The weapon name is read here, before ArmaEquipada is set to null on the next line;
            // swapping these two lines would dereference null.
            Roleplay.Juego.Chat(Session, "*retira su " + Session.GetRoleplay().ArmaEquipada.Arma + " y la guarda en su mochila*", 3);
            Session.GetRoleplay().ArmaEquipada = null;

            // Skipped while Conduciendo or Volando is true, so the effect already applied for the
            // vehicle is not overwritten.
            if (Session.GetRoleplay().Conduciendo == false && Session.GetRoleplay().Volando == false)
                Session.GetHabbo().Effects().ApplyEffect(0);

            if (Session.GetRoleplay().SocketsBarras == true) WebSockets.EnviarEventoID("estadisticas:" + EstadisticasUsuario.DevolverEstadisticasUsuario(Session), Session.GetHabbo().Id);

            Session.GetRoleplay().MultiplesColisiones["quitar"] = 15;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
