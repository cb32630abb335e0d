/*
 * Staff command that gives one crate furni, "diaria" or "unica", to a single online user. It
 * resolves the furni base id from the shared game settings, creates the item through the item
 * factory, adds it to the target's inventory, and pushes the notification, add and update packets
 * so the client shows it at once. A chat line on the target and a staff alert follow whenever the
 * type matched.
 */
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class DarCajaComando : IChatCommand
    {
        public string PermissionRequired => "comando_staff_dar_caja";
        public string Parameters => "%usuario% %caja%";
        public string Description => "Dar una caja a un usuario";
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Exactly two arguments are required: the user name and the crate type.
            if (Params.Length != 3)
            {
                Session.SendWhisper("Error en la sintaxis del comando - :darcaja <usuario> <caja>.", 0);
                return;
            }
            string Apodo = Params.Length >= 1 ? Params[1] : "";
            string Caja = Params.Length >= 2 ? Params[2] : "";
            if (string.IsNullOrEmpty(Apodo) || string.IsNullOrEmpty(Caja))
            {
                Session.SendWhisper("No se encontro el usuario o la caja.", 0);
                return;
            }
            // Only a null client is rejected; the Habbo is not checked separately here.
            GameClient Usuario = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Apodo);
            if (Usuario == null)
            {
                Session.SendWhisper("No se encontro el usuario.", 0);
                return;
            }
            ItemData TmpDataTemp = null;
            Item TmpItemTemp = null;
            // The type is lower-cased for matching, but the caller's original spelling appears in
            // the chat line and the alert.
            switch (Caja.ToLower())
            {
                case "diaria":
                    // If the base item is not found, the case still breaks normally. The chat line
                    // and alert are then sent even though no item was given.
                    if (PlusEnvironment.GetGame().GetItemManager().GetItem(HabboHotel.Roleplay.Juego.FurniCajaDiaria, out TmpDataTemp))
                    {
                        TmpItemTemp = ItemFactory.CreateFuckItem(TmpDataTemp, Usuario.GetHabbo(), "", "", HabboHotel.Roleplay.Juego.FurniCajaDiaria, 0, 0);
                        if (TmpItemTemp != null)
                        {
                            Usuario.GetHabbo().GetInventoryComponent().TryAddItem(TmpItemTemp);
                            Usuario.SendPacket(new FurniListNotificationComposer(TmpItemTemp.Id, 1));
                            Usuario.SendPacket(new FurniListAddComposer(TmpItemTemp));
                            Usuario.SendPacket(new FurniListUpdateComposer());
                        }
                    }
                    break;
                case "unica":
                    // Without the "pruebas" right the command stops silently: no item, chat line
                    // or alert.
                    if (!Session.GetHabbo().GetPermissions().HasRight("pruebas")) return;
                    if (PlusEnvironment.GetGame().GetItemManager().GetItem(HabboHotel.Roleplay.Juego.FurniCajaUnica, out TmpDataTemp))
                    {
                        TmpItemTemp = ItemFactory.CreateFuckItem(TmpDataTemp, Usuario.GetHabbo(), "", "", HabboHotel.Roleplay.Juego.FurniCajaUnica, 0, 0);
                        if (TmpItemTemp != null)
                        {
                            Usuario.GetHabbo().GetInventoryComponent().TryAddItem(TmpItemTemp);
                            Usuario.SendPacket(new FurniListNotificationComposer(TmpItemTemp.Id, 1));
                            Usuario.SendPacket(new FurniListAddComposer(TmpItemTemp));
                            Usuario.SendPacket(new FurniListUpdateComposer());
                        }
                    }
                    break;
                // Unknown types whisper the usage and return before the chat line and alert.
                default:
                    Session.SendWhisper("Error en la sintaxis del comando - :darcaja %usuario%> %diaria/unica%.", 0);
                    return;
            }
            HabboHotel.Roleplay.Juego.Chat(Usuario, "*recibio una caja " + Caja + " por parte de un staff*", 6);
            PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " le dio a " + Usuario.GetHabbo().Username + " una caja (" + Caja + ")", 0, true);
        }
    }
}
