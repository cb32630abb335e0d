// Stand-in for the hotel core's achievements and groups: progress is added up per player and
// achievement in `user_achievements`; groups are the rows of `groups`.
using System.Data;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Achievements
{
    public class AchievementManager
    {
        public void ProgressAchievement(GameClient session, string group, int progress = 1, bool fromZero = false)
        {
            // Only the running total is written: no level, badge, reward or packet follows, and
            // the group is not checked, unlike the core's manager, which does all of these.
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery(fromZero
                    ? "REPLACE INTO user_achievements (user_id, `group`, progress) VALUES (@id, @group, @progress)"
                    : "INSERT INTO user_achievements (user_id, `group`, progress) VALUES (@id, @group, @progress) ON DUPLICATE KEY UPDATE progress = progress + @progress");
                dbClient.AddParameter("id", session.GetHabbo().Id);
                dbClient.AddParameter("group", group);
                dbClient.AddParameter("progress", progress);
                dbClient.RunQuery();
            }
        }
    }
}

namespace Plus.HabboHotel.Groups
{
    public class Group
    {
        public string Name;
        public string Badge;
    }

    public class GroupManager
    {
        public bool TryGetGroup(int id, out Group group)
        {
            group = null;
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT name, badge FROM `groups` WHERE id = @id");
                dbClient.AddParameter("id", id);
                DataRow row = dbClient.GetRow();
                if (row != null)
                {
                    group = new Group { Name = row["name"].ToString(), Badge = row["badge"].ToString() };
                }
            }
            return group != null;
        }
    }
}
