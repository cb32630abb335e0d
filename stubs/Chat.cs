// Stand-in for the hotel core's chat: a line that starts with ':' is looked up as a command word
// and run when the player holds the right the command names.
using System;
using System.Collections.Generic;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms.Chat.Commands;

namespace Plus.HabboHotel.Rooms.Chat
{
    public class ChatManager
    {
        private readonly CommandManager _commands = new CommandManager();

        public CommandManager GetCommands()
        {
            return _commands;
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
