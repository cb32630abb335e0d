// Stand-in for the hotel core's users: a Habbo is the `users` row of a logged-in player, with
// its effects, inventory, rights and stats; it is written back when the player leaves.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Plus.Database.Interfaces;
using Plus.HabboHotel.Permissions;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Users.Permissions;

namespace Plus.HabboHotel.Users
{
    public partial class Habbo
    {
        public int Id;
        public string Username;
        public int Rank;
        public int VIPRank;
        public string Motto;
        public string Look;
        public string Gender;
        public int Credits;
        public int Duckets;
        public int Diamonds;
        public int GOTWPoints;
        public int HomeRoom;
        public double AccountCreated;

        public Room CurrentRoom;

        private PermissionComponent _permissions;

        public bool InRoom
        {
            get { return CurrentRoom != null; }
        }

        public int CurrentRoomId
        {
            get { return CurrentRoom == null ? 0 : CurrentRoom.Id; }
        }

        public static Habbo Load(string username)
        {
            DataRow row;
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT * FROM users WHERE username = @username LIMIT 1");
                dbClient.AddParameter("username", username);
                row = dbClient.GetRow();
            }
            if (row == null)
            {
                return null;
            }
            Habbo habbo = new Habbo();
            habbo.Id = Convert.ToInt32(row["id"]);
            habbo.Username = row["username"].ToString();
            habbo.Rank = Convert.ToInt32(row["rank"]);
            habbo.VIPRank = Convert.ToInt32(row["rank_vip"]);
            habbo.Motto = row["motto"].ToString();
            habbo.Look = row["look"].ToString();
            habbo.Gender = row["gender"].ToString();
            habbo.Credits = Convert.ToInt32(row["credits"]);
            habbo.Duckets = Convert.ToInt32(row["duckets"]);
            habbo.Diamonds = Convert.ToInt32(row["diamonds"]);
            habbo.GOTWPoints = Convert.ToInt32(row["gotw_points"]);
            habbo.HomeRoom = Convert.ToInt32(row["home_room"]);
            habbo.AccountCreated = Convert.ToDouble(row["account_created"]);
            habbo._permissions = new PermissionComponent(habbo);
            return habbo;
        }

        public PermissionComponent GetPermissions()
        {
            return _permissions;
        }

        // Writes the player's purse, look and motto back, with the online flag.
        public void Save(bool online)
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("UPDATE users SET online = @online, last_online = @now, credits = @credits, duckets = @duckets, diamonds = @diamonds, gotw_points = @gotw, look = @look, motto = @motto WHERE id = @id");
                dbClient.AddParameter("online", PlusEnvironment.BoolToEnum(online));
                dbClient.AddParameter("now", PlusEnvironment.GetUnixTimestamp());
                dbClient.AddParameter("credits", Credits);
                dbClient.AddParameter("duckets", Duckets);
                dbClient.AddParameter("diamonds", Diamonds);
                dbClient.AddParameter("gotw", GOTWPoints);
                dbClient.AddParameter("look", Look);
                dbClient.AddParameter("motto", Motto);
                dbClient.AddParameter("id", Id);
                dbClient.RunQuery();
            }
        }
    }
}

namespace Plus.HabboHotel.Users.Permissions
{
    // A player holds a right when a grant names it for the player's rank or one below, and for
    // the player's VIP level or one below.
    public class PermissionComponent
    {
        private readonly Habbo _habbo;

        public PermissionComponent(Habbo habbo)
        {
            _habbo = habbo;
        }

        public bool HasRight(string right)
        {
            return PermissionManager.Commands.Any(p => p.Command == right && p.GroupId <= _habbo.Rank && p.SubscriptionId <= _habbo.VIPRank);
        }
    }
}

namespace Plus.HabboHotel.Permissions
{
    // The grants of `permissions_commands`, read at start.
    static class PermissionManager
    {
        public static List<PermissionCommand> Commands = new List<PermissionCommand>();

        public static void Init()
        {
            Commands.Clear();
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT command, group_id, subscription_id FROM permissions_commands");
                foreach (DataRow row in dbClient.GetTable().Rows)
                {
                    Commands.Add(new PermissionCommand(row["command"].ToString(), Convert.ToInt32(row["group_id"]), Convert.ToInt32(row["subscription_id"])));
                }
            }
        }
    }
}
