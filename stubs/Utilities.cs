// Stand-in for the hotel core's small utilities and enums.
using System;

namespace Plus.Utilities
{
    public static class UnixTimestamp
    {
        public static double GetNow()
        {
            return PlusEnvironment.GetUnixTimestamp();
        }
    }
}

namespace Plus.HabboHotel.Rewards
{
    public enum RewardType
    {
        BADGE,
        CREDITS,
        DUCKETS,
        DIAMONDS,
        NONE
    }
}
