using Plus.HabboHotel.Users;

namespace Plus.HabboHotel.Items
{
    public static partial class ItemFactory
    {
        /// <summary>
        /// Crea en el inventario del jugador un objeto de la base BaseId; null si esa base no
        /// existe.
        /// </summary>
        public static Item CreateFuckItem(ItemData Data, Habbo Habbo, string ExtraData, string DisplayFlags, int BaseId, int LimitedNumber, int LimitedStack)
        {
            ItemData Base;
            if (!PlusEnvironment.GetGame().GetItemManager().GetItem(BaseId, out Base))
            {
                return null;
            }
            return ItemFactory.CreateSingleItem(Base, Habbo, ExtraData, DisplayFlags, 0, LimitedNumber, LimitedStack);
        }
    }
}
