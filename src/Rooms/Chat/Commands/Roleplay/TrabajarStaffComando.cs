/*
 * Starts a duty shift matching the caller's rank: rank 2 as bot, rank 3 as ambassador and rank 4
 * or above as staff. Each sets its own flag and applies its own avatar effect. Players already on
 * any shift are refused, and ranks below 2 are told they cannot work. The matching stop command
 * clears the flag for the current rank.
 */
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class TrabajarStaffComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_staff_trabajar"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Comenzar a trabajar como STAFF."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Room == null)
                return;

            // Any of the three flags blocks a new shift, so a player cannot start a second one
            // through this command.
            if (Session.GetRoleplay().StaffLaborando || Session.GetRoleplay().EmbajadorLaborando || Session.GetRoleplay().BotLaborando)
            {
                Session.SendWhisper("Ya estas laborando.");
                return;
            }

            // Rank alone picks the branch; each branch announces the shift, sets one flag and
            // applies one effect number.
            if (Session.GetHabbo().Rank == 2)
            {
                HabboHotel.Roleplay.Juego.Chat(Session, $"*comenzo a laborar como bot*", 6);
                Session.GetRoleplay().BotLaborando = true;
                Session.GetHabbo().GetRoomUser().ApplyEffect(187);
            }

            else if (Session.GetHabbo().Rank == 3)
            {
                HabboHotel.Roleplay.Juego.Chat(Session, $"*comenzo a laborar como embajador*", 6);
                Session.GetRoleplay().EmbajadorLaborando = true;
                Session.GetHabbo().GetRoomUser().ApplyEffect(178);
            }

            else if (Session.GetHabbo().Rank >= 4)
            {
                HabboHotel.Roleplay.Juego.Chat(Session, $"*comenzo a laborar como staff*", 23);
                Session.GetRoleplay().StaffLaborando = true;
                Session.GetHabbo().GetRoomUser().ApplyEffect(102);
            }

            else
            {
                Session.SendWhisper("No puedes laborar.");
            }
        }
    }
}
