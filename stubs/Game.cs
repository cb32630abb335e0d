// Stand-in for the hotel core's game: it creates the managers of the running server.
using Plus.HabboHotel.Achievements;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Groups;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Permissions;
using Plus.HabboHotel.Quests;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Rooms.Chat;

namespace Plus.HabboHotel
{
    public partial class Game
    {
        private readonly GameClientManager _clientManager = new GameClientManager();
        private readonly RoomManager _roomManager = new RoomManager();
        private readonly ItemDataManager _itemDataManager = new ItemDataManager();
        private readonly ChatManager _chatManager = new ChatManager();
        private readonly QuestManager _questManager = new QuestManager();
        private readonly AchievementManager _achievementManager = new AchievementManager();
        private readonly GroupManager _groupManager = new GroupManager();

        public Game()
        {
            // Only furniture definitions and permissions load here and no game loop starts, unlike
            // the core's Game, which loads many more managers and cycles rooms from its own loop.
            _itemDataManager.Init();
            PermissionManager.Init();
        }

        public GameClientManager GetClientManager()
        {
            return _clientManager;
        }

        public RoomManager GetRoomManager()
        {
            return _roomManager;
        }

        public ItemDataManager GetItemManager()
        {
            return _itemDataManager;
        }

        public ChatManager GetChatManager()
        {
            return _chatManager;
        }

        public QuestManager GetQuestManager()
        {
            return _questManager;
        }

        public AchievementManager GetAchievementManager()
        {
            return _achievementManager;
        }

        public GroupManager GetGroupManager()
        {
            return _groupManager;
        }
    }
}
