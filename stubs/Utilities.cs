// Stand-in for the hotel core's small utilities and enums.
using System;

namespace Plus.Utilities
{
    public class CryptoRandom
    {
        // From min up to, not including, max.
        public int Next(int min, int max)
        {
            return System.Security.Cryptography.RandomNumberGenerator.GetInt32(min, max);
        }
    }

    public static class TextHandling
    {
        public static string GetString(double value)
        {
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public static class UnixTimestamp
    {
        public static double GetNow()
        {
            return PlusEnvironment.GetUnixTimestamp();
        }
    }
}

namespace Plus.HabboHotel.Rooms.PathFinding
{
    public struct ThreeDCoord
    {
        public int X;
        public int Y;
        public int Z;

        public ThreeDCoord(int x, int y, int z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    public struct Vector2D
    {
        public int X;
        public int Y;

        public Vector2D(int x, int y)
        {
            X = x;
            Y = y;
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
