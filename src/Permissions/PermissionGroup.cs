/*
 * Holds a permission group's name, description and badge string, each set by the constructor and
 * writable afterwards through public setters.
 */
namespace Plus.HabboHotel.Permissions
{
    public class PermissionGroup
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Badge { get; set; }

        public PermissionGroup(string Name, string Description, string Badge)
        {
            this.Name = Name;
            this.Description = Description;
            this.Badge = Badge;
        }
    }
}
