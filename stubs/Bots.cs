// Stand-in for the hotel core's bots: a bot is a room user with its data (name, tile, speech,
// walking) and, when it has one, an AI that the room gives a turn every cycle and tells of the
// players who come, go and talk.
using System;
using System.Collections.Generic;
using System.Drawing;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms.AI.Speech;

namespace Plus.HabboHotel.Rooms.AI
{
    public class RoomBot
    {
        public int Id;
        public string Name;
        public int X;
        public int Y;
        public List<RandomSpeech> RandomSpeech = new List<RandomSpeech>();
        public bool AutomaticChat;
        // In room cycles.
        public int SpeakingInterval;
        public int ChatBubble;
        // "stand", "freeroam" or "specified_range".
        public string WalkingMode = "stand";
        public bool ForcedMovement;
        public Point TargetCoordinate;
        // The id of the player the bot follows; 0 for none.
        public int ForcedUserTargetMovement;
        public int TargetUser;

        public RandomSpeech GetRandomSpeech()
        {
            return RandomSpeech[Random.Shared.Next(RandomSpeech.Count)];
        }
    }

    public abstract class BotAI
    {
        private RoomUser _user;
        private Room _room;

        // Ties the AI to its bot in the room; from then on the room runs it.
        public void Init(RoomUser user, Room room)
        {
            _user = user;
            _room = room;
            user.BotAI = this;
            OnSelfEnterRoom();
        }

        public Room GetRoom()
        {
            return _room;
        }

        public RoomUser GetRoomUser()
        {
            return _user;
        }

        public RoomBot GetBotData()
        {
            return _user == null ? null : _user.BotData;
        }

        public abstract void OnSelfEnterRoom();
        public abstract void OnSelfLeaveRoom(bool Kicked);
        public abstract void OnUserEnterRoom(RoomUser User);
        public abstract void OnUserLeaveRoom(GameClient Client);
        public abstract void OnUserSay(RoomUser User, string Message);
        public abstract void OnUserShout(RoomUser User, string Message);
        public abstract void OnTimerTick();
    }
}

namespace Plus.HabboHotel.Rooms.AI.Speech
{
    public class RandomSpeech
    {
        public string Message;

        public RandomSpeech(string message)
        {
            Message = message;
        }
    }
}
