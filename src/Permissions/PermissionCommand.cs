/*
 * Links a command string to a group id and a subscription id, set together by the constructor and
 * changeable through public setters.
 */
namespace Plus.HabboHotel.Permissions
{
    class PermissionCommand
    {
        public string Command { get; set; }
        public int GroupId { get; set; }
        public int SubscriptionId { get; set; }

        public PermissionCommand(string Command, int GroupId, int SubscriptionId)
        {
            this.Command = Command;
            this.GroupId = GroupId;
            this.SubscriptionId = SubscriptionId;
        }
    }
}
