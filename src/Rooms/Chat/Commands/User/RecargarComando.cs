/*
 * Chat command that checks whether a reload is allowed and hands the work to the "recargar"
 * handler from AdmCombate.TipoCombate, passing null as the second argument and the current room.
 * Unlike the other combat commands, it keeps no MultiplesColisiones counter of its own. Instead, a
 * player whose Recargando is already true is turned away.
 */
using Plus.Communication.Packets.Outgoing;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Combate;
using Plus.HabboHotel.Rooms;

namespace Plus.HabboHotel.Rooms.Chat.Commands.User
{
    class RecargarComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_combate_recargar"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Recargar balas en el cartucho de un arma."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // This check must come first, because the name check below reads ArmaEquipada.Arma and
            // would fail on null.
            if (Session.GetRoleplay().ArmaEquipada == null)
            {
                Session.SendWhisper("No tienes una arma equipada.");
                return;
            }

            // These are exact string matches: "cana" and "supercana" are refused, and every other
            // weapon name goes on to the handler.
            if (Session.GetRoleplay().ArmaEquipada.Arma == "cana" || Session.GetRoleplay().ArmaEquipada.Arma == "supercana")
            {
                Session.SendWhisper("Imposible hacer esto.");
                return;
            }

            // Motin lets an arrested player through; only arrested players without it are stopped.
            if (Session.GetRoleplay().Arrestado && !Session.GetRoleplay().Motin)
            {
                Session.SendWhisper("Estas arrestado.");
                return;
            }

            if (Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Esposado || Session.GetRoleplay().Muerto)
            {
                Session.SendWhisper("No puedes hacer esto ahora.");
                return;
            }

            // Nothing here sets Recargando; it is only read, and a true value ends the command
            // before the handler is called.
            if (Session.GetRoleplay().Recargando == true)
            {
                Session.SendWhisper("Ya estas recargando tu arma", 0);
                return;
            }

            AdmCombate.TipoCombate("recargar").Execute(Session, null, Room);
            return;
        }
    }
}
