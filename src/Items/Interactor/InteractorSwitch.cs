/*
 * Moves a furniture item to its next mode when a player standing on a touching tile clicks it;
 * otherwise the player is walked to the square in front. Each successful switch also progresses
 * the FURNI_SWITCH quest.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Quests;
using Plus.HabboHotel.Rooms;

namespace Plus.HabboHotel.Items.Interactor
{
    class InteractorSwitch : IFurniInteractor
    {
        public void OnPlace(GameClient Session, Item Item)
        {
        }

        public void OnRemove(GameClient Session, Item Item)
        {
        }

        public void OnTrigger(GameClient Session, Item Item, int Request, bool HasRights)
        {
            if (Session == null)
                return;
var Room = Item.GetRoom().GetRoomUserManager().GetRoomUserByHabbo(Session.GetHabbo().Id);
            if (Room == null)
                return;
            if (Gamemap.TilesTouching(Item.GetX, Item.GetY, Room.X, Room.Y))
            {
                // States run from 0 to Modes and wrap around. With 3 base modes, Modes is 2 and
                // the item goes 0, 1, 2, 0. An item with one mode returns before the quest is
                // progressed.
                int Modes = checked(Item.GetBaseItem().Modes - 1);

                if (Modes <= 0)
                    return;
                PlusEnvironment.GetGame().GetQuestManager().ProgressUserQuest(Session, QuestType.FURNI_SWITCH, 0);

                int num = 0;
                int num4 = 0;
                // A non-numeric ExtraData leaves num at 0, so the item moves to state 1.
                if (!int.TryParse(Item.ExtraData, out num))
                {
                }
                if (num <= 0)
                    num4 = 1;
                else if (num >= Modes)
                    num4 = 0;
                else
                    num4 = checked(num + 1);
                Item.ExtraData = num4.ToString();
                Item.UpdateState();
            }
            else
                Room.MoveTo(Item.SquareInFront);
        }

        public void OnWiredTrigger(Item Item)
        {
        }
    }
}
