// Stand-in for the hotel core's quests: the stand-in runs no quests, so progress is dropped.
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Quests
{
    public enum QuestType
    {
        FURNI_SWITCH
    }

    public class QuestManager
    {
        public void ProgressUserQuest(GameClient session, QuestType type, int data)
        {
        }
    }
}
