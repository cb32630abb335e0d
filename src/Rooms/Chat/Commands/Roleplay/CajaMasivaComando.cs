/*
 * Staff command that gives one crate furni to every connected client who is currently in a room.
 * The furni base id for the "diaria" or "unica" crate comes from the shared game settings. For
 * each client it creates the item, adds it to the inventory, and sends the notification, add and
 * update packets so the client's inventory refreshes. After the loop it sends a staff alert and a
 * CNN broadcast naming the crate type.
 */
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class CajaMasivaComando : IChatCommand
    {
        public string PermissionRequired => "comando_staff_dar_caja";
        public string Parameters => "%caja%";
        public string Description => "Dar una caja a un usuario";
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            string Caja;
            // Exactly one argument, the crate type, is required.
            if (Params.Length != 2)
            {
                Session.SendWhisper("Error en la sintaxis del comando - :cajamasiva <caja>.", 0);
                return;
            }

            Caja = Params.Length >= 1 ? Params[1] : "";
            if (string.IsNullOrEmpty(Caja))
            {
                Session.SendWhisper("Ingresa el tipo de caja.", 0);
                return;
            }

            ItemData TmpDataTemp = null;
            Item TmpItemTemp = null;
            foreach (GameClient TmpClient in PlusEnvironment.GetGame().GetClientManager().GetClients)
            {
                if (TmpClient == null || TmpClient.GetHabbo() == null) continue;
                // Clients not in any room are skipped and receive nothing.
                if (TmpClient.GetHabbo().CurrentRoom == null) continue;

                // The type is lower-cased and matched again for each client, so "Diaria" also
                // works.
                switch (Caja.ToLower())
                {
                    case "diaria":
                        if (PlusEnvironment.GetGame().GetItemManager().GetItem(HabboHotel.Roleplay.Juego.FurniCajaDiaria, out TmpDataTemp))
                        {
                            TmpItemTemp = ItemFactory.CreateFuckItem(TmpDataTemp, TmpClient.GetHabbo(), "", "", HabboHotel.Roleplay.Juego.FurniCajaDiaria, 0, 0);
                            // A null item from the factory skips the inventory update and packets
                            // for that client only.
                            if (TmpItemTemp != null)
                            {
                                TmpClient.GetHabbo().GetInventoryComponent().TryAddItem(TmpItemTemp);
                                TmpClient.SendPacket(new FurniListNotificationComposer(TmpItemTemp.Id, 1));
                                TmpClient.SendPacket(new FurniListAddComposer(TmpItemTemp));
                                TmpClient.SendPacket(new FurniListUpdateComposer());
                            }
                        }
                        break;
                    case "unica":
                        // Without the "pruebas" right, the whole command returns here at the first
                        // eligible client, before any crate, alert or broadcast.
                        if (!Session.GetHabbo().GetPermissions().HasRight("pruebas")) return;
                        if (PlusEnvironment.GetGame().GetItemManager().GetItem(HabboHotel.Roleplay.Juego.FurniCajaUnica, out TmpDataTemp))
                        {
                            TmpItemTemp = ItemFactory.CreateFuckItem(TmpDataTemp, TmpClient.GetHabbo(), "", "", HabboHotel.Roleplay.Juego.FurniCajaUnica, 0, 0);
                            if (TmpItemTemp != null)
                            {
                                TmpClient.GetHabbo().GetInventoryComponent().TryAddItem(TmpItemTemp);
                                TmpClient.SendPacket(new FurniListNotificationComposer(TmpItemTemp.Id, 1));
                                TmpClient.SendPacket(new FurniListAddComposer(TmpItemTemp));
                                TmpClient.SendPacket(new FurniListUpdateComposer());
                            }
                        }
                        break;
                    // An unknown type whispers once and returns at the first eligible client, so
                    // no alert follows. If no client is in a room, the loop body never runs and
                    // both alerts are still sent.
                    default:
                        Session.SendWhisper("No se encontro el tipo de caja.", 0);
                        return;
                }
            }

            PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " dio una caja (" + Caja + ") masiva a la ciudad.", 0, true);
            PlusEnvironment.GetGame().GetClientManager().CNN(Session, true, "La ciudad completa recibio una caja (" + Caja + ").");
        }
    }
}
