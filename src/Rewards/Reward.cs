/*
 * Describes a timed reward with a start and end compared against UnixTimestamp.GetNow(), a kind
 * parsed from text, a payload string and a message. The constructor turns the kind name into a
 * RewardType through RewardTypeUtility, and isActive checks whether the current time lies in the
 * window.
 */
using Plus.Utilities;
using System;

namespace Plus.HabboHotel.Rewards
{
    public class Reward
    {
        public double RewardStart { get; set; }

        public double RewardEnd { get; set; }

        public RewardType Type { get; set; }

        public string RewardData { get; set; }

        public string Message { get; set; }

        public Reward(double Start, double End, string Type, string RewardData, string Message)
        {
            this.RewardStart = Start;
            this.RewardEnd = End;
            this.Type = RewardTypeUtility.GetType(Type);
            this.RewardData = RewardData;
            this.Message = Message;
        }

        /// <summary>
        /// Both bounds are inclusive: with start 100 and end 200, a Now of exactly 200 still counts
        /// as active.
        /// </summary>
        public bool isActive()
        {
            double Now = UnixTimestamp.GetNow();

            if (Now >= RewardStart && Now <= RewardEnd)
                return true;

            return false;
        }
    }

    public class RewardTypeUtility
    {
        public static RewardType GetType(string Type)
        {
            // Matching ignores case, so "Badge" gives BADGE; any unrecognised name falls to NONE,
            // and a null name throws at ToLower.
            switch (Type.ToLower())
            {
                case "badge":
                    return RewardType.BADGE;
                case "credits":
                    return RewardType.CREDITS;
                case "duckets":
                    return RewardType.DUCKETS;
                case "diamonds":
                    return RewardType.DIAMONDS;
                case "none":
                default:
                    return RewardType.NONE;
            }
        }
    }
}
