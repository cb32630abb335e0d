// Stand-in for the hotel core's pets: a pet is its owner's, kept in the owner's inventory or
// standing in a room as a bot. Pets are the `bots` rows of ai_type 'pet': those of room 0 are
// loaded into the owner's inventory at login, the others into their room when it loads, where
// the pet AI is given its turn every room cycle. Rooms stay loaded, so a pet is let go, and its
// data saved, only with its owner's logout.
using System;
using System.Collections.Generic;
using System.Data;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Rooms.AI
{
    public partial class Pet
    {
        public int PetId;
        public int OwnerId;
        public int RoomId;
        public string Name;
        public bool PlacedInRoom;
        public int X;
        public int Y;

        // The pets whose `bots` column (user_id or room_id) holds the value, with their pet data.
        public static List<Pet> Load(string column, int value)
        {
            List<Pet> pets = new List<Pet>();
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT b.*, p.* FROM bots AS b LEFT JOIN bots_petdata AS p ON (p.id = b.id) WHERE b.ai_type = 'pet' AND b." + column + " = @value");
                dbClient.AddParameter("value", value);
                foreach (DataRow row in dbClient.GetTable().Rows)
                {
                    Pet pet = new Pet();
                    pet.PetId = Convert.ToInt32(row["id"]);
                    pet.OwnerId = Convert.ToInt32(row["user_id"]);
                    pet.RoomId = Convert.ToInt32(row["room_id"]);
                    pet.Name = row["name"].ToString();
                    pet.PlacedInRoom = pet.RoomId > 0;
                    pet.X = Convert.ToInt32(row["x"]);
                    pet.Y = Convert.ToInt32(row["y"]);
                    pet.OnLoad(row);
                    pets.Add(pet);
                }
            }
            return pets;
        }

        // Where the roleplay half of the class reads its columns.
        partial void OnLoad(DataRow row);

        // Writes the pet's data back when the hotel lets the pet go.
        public void Save()
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                OnSave(dbClient);
            }
        }

        // Where the roleplay half of the class writes its columns.
        partial void OnSave(IQueryAdapter dbClient);
    }

    // The pet's AI: the pet stands where it is put; its turn is handed to the roleplay half.
    public partial class PetBot : BotAI
    {
        public override void OnSelfEnterRoom()
        {
        }

        public override void OnSelfLeaveRoom(bool Kicked)
        {
        }

        public override void OnUserEnterRoom(RoomUser User)
        {
        }

        public override void OnUserLeaveRoom(GameClient Client)
        {
        }

        public override void OnUserSay(RoomUser User, string Message)
        {
        }

        public override void OnUserShout(RoomUser User, string Message)
        {
        }

        public override void OnTimerTick()
        {
            OnTurn();
        }

        partial void OnTurn();
    }
}
