/*
 * Ends a duty shift according to rank: rank 2 clears the bot flag, rank 3 the ambassador flag and
 * rank 4 or above the staff flag. Execute first requires a room and at least one of the three duty
 * flags set.
 */
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class PararTrabajarStaffComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_staff_parar_trabajo"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Dejar de trabajar como STAFF."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Room == null)
                return;

            if (!Session.GetRoleplay().StaffLaborando && !Session.GetRoleplay().EmbajadorLaborando && !Session.GetRoleplay().BotLaborando)
            {
                Session.SendWhisper("No estas laborando.");
                return;
            }

            // Only the flag for the current rank is cleared; a player of rank below 2 with a flag
            // set clears none, yet still reaches the effect call below.
            if (Session.GetHabbo().Rank == 2)
            {
                HabboHotel.Roleplay.Juego.Chat(Session, $"*dejo de laborar como bot*", 6);
                Session.GetRoleplay().BotLaborando = false;
            }

            else if (Session.GetHabbo().Rank == 3)
            {
                HabboHotel.Roleplay.Juego.Chat(Session, $"*dejo de laborar como embajador*", 6);
                Session.GetRoleplay().EmbajadorLaborando = false;
            }

            else if (Session.GetHabbo().Rank >= 4)
            {
                HabboHotel.Roleplay.Juego.Chat(Session, $"*dejo de laborar como staff*", 23);
                Session.GetRoleplay().StaffLaborando = false;
            }
            // Effect 0 is applied to every player who passed the checks above, whichever branch
            // ran.
            Session.GetHabbo().GetRoomUser().ApplyEffect(0);
        }
    }
}
