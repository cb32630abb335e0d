// Stand-in for the hotel core's pets: a pet is its owner's, kept in the owner's inventory or
// standing in a room as a bot.
namespace Plus.HabboHotel.Rooms.AI
{
    public partial class Pet
    {
        public int PetId;
        public int OwnerId;
        public int RoomId;
        public string Name;
        public bool PlacedInRoom;
    }
}
