/*
 * Holds a permission's id, name and description; the constructor sets all three and public setters
 * allow later changes.
 */
namespace Plus.HabboHotel.Permissions
{
    class Permission
    {
        public int Id { get; set; }
        public string PermissionName { get; set; }
        public string Description { get; set; }

        public Permission(int Id, string Name, string Description)
        {
            this.Id = Id;
            this.PermissionName = Name;
            this.Description = Description;
        }
    }
}
