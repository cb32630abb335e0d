// Stand-in for the hotel core's chat: a line that starts with ':' is looked up as a command word
// and run when the player holds the right the command names; the words of `wordfilter` are
// masked in what is said.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms.Chat.Commands;
using Plus.HabboHotel.Rooms.Chat.Filter;

namespace Plus.HabboHotel.Rooms.Chat
{
    public class ChatManager
    {
        private readonly CommandManager _commands = new CommandManager();
        private readonly WordFilterManager _filter = new WordFilterManager();

        public CommandManager GetCommands()
        {
            return _commands;
        }

        public WordFilterManager GetFilter()
        {
            return _filter;
        }
    }
}

namespace Plus.HabboHotel.Rooms.Chat.Filter
{
    public partial class WordFilterManager
    {
        private readonly List<string> _words = new List<string>();

        public WordFilterManager()
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT word FROM wordfilter");
                foreach (DataRow row in dbClient.GetTable().Rows)
                {
                    _words.Add(row["word"].ToString());
                }
            }
        }

        // The message with each filtered word, in any case, masked.
        public string CheckMessage(string message)
        {
            lock (_words)
            {
                foreach (string word in _words)
                {
                    message = Regex.Replace(message, Regex.Escape(word), "****", RegexOptions.IgnoreCase);
                }
            }
            return message;
        }
    }
}

namespace Plus.HabboHotel.Rooms.Chat.Commands
{
    public interface IChatCommand
    {
        string PermissionRequired { get; }
        string Parameters { get; }
        string Description { get; }
        void Execute(GameClient Session, Room Room, string[] Params);
    }

    public class CommandManager
    {
        private readonly Dictionary<string, IChatCommand> _commands = new Dictionary<string, IChatCommand>();

        // The words from the index on, joined with spaces.
        public static string MergeParams(string[] words, int start)
        {
            return string.Join(" ", words, start, words.Length - start);
        }

        public void Register(string word, IChatCommand command)
        {
            _commands.Add(word, command);
        }

        // True when the line ran as a command; an unknown word, or one the player holds no right
        // for, is left to be said.
        public bool Parse(GameClient session, string message)
        {
            if (!message.StartsWith(":"))
            {
                return false;
            }
            string[] split = message.Substring(1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            IChatCommand command;
            if (split.Length == 0 || !_commands.TryGetValue(split[0].ToLower(), out command))
            {
                return false;
            }
            if (!session.GetHabbo().GetPermissions().HasRight(command.PermissionRequired))
            {
                return false;
            }
            command.Execute(session, session.GetHabbo().CurrentRoom, split);
            return true;
        }
    }
}
