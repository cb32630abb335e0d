/*
 * Opens the ATM screen for a player who clicks this cash machine furniture, after checking a game
 * setting and the player's distance to it. Placing or removing the item resets its ExtraData to
 * "0".
 */
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Quests;

using Plus.Database.Interfaces;
using Plus.Communication.Packets.Outgoing;
using Fleck;
using Plus.Sockets.Eventos;

namespace Plus.HabboHotel.Items.Interactor
{
    class InteractorCajero : IFurniInteractor
    {
        public void OnPlace(GameClient Session, Item Item)
        {
            Item.ExtraData = "0";
            Item.UpdateNeeded = true;
        }

        public void OnRemove(GameClient Session, Item Item)
        {
            Item.ExtraData = "0";
        }

        public void OnTrigger(GameClient Session, Item Item, int Request, bool HasRights)
        {
            if (!Session.GetRoleplay().SocketsCuadros) // Si es false significa que el cuadro de las acciones no esta completo
            {
                Session.SendWhisper("No puedes hacer esto debido a la configuración de tu juego, dirigete al banco.");
                return;
            }
            var Room = Item.GetRoom().GetRoomUserManager().GetRoomUserByHabbo(Session.GetHabbo().Id);

            var room = Session.GetHabbo().CurrentRoom;

            // Distance is measured to the fixed base item id 1000001 within 1 tile, not to
            // Item.BaseItem. When the player is too far away, nothing is sent at all.
            if (Session.GetRoleplay().DistanciaItem(room, 1000001, 1))
            {
                Roleplay.Juego.Chat(Session, "*ingresa su tarjeta de debito en el cajero e ingresa su PIN*", 26);
                AbrirCajero.MostrarATM(Session);
            }
        }

        public void OnWiredTrigger(Item Item)
        {
        }
    }
}
