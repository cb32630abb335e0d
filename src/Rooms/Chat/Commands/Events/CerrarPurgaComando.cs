/*
 * Closes the purge event, refusing if EstadoPurga is already false. Otherwise it announces the end
 * to every connected client with a user. Each client with roleplay data and 50 or more purge
 * points gets one random reward: a daily box furni added to the inventory, 1 to 49 GOTW points, or
 * 1 to 49 diamonds. Their points are then reset to zero. The flag is cleared only after the whole
 * loop, so any exception leaves the purge open for a retry.
 */
using System;
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Rooms.Chat;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Events
{
    class CerrarPurgaComando : IChatCommand
    {
        public string PermissionRequired => "comando_evento_cerrar_purga";

        public string Parameters => "";

        public string Description => "Cerrar evento purga.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Juego.EstadoPurga == false)
            {
                Session.SendWhisper("La purga esta cerrada.");
                return;
            }

            try
            {
                foreach (GameClient Client in PlusEnvironment.GetGame().GetClientManager().GetClients)
                {
                    if (Client == null) { continue; }
                    if (Client.GetHabbo() == null) { continue; }

                    Client.SendWhisper("Un administrador termino el evento de purga!", 34);

                    if (Client.GetRoleplay() == null) { continue; }

                    // The threshold is inclusive, so a client with exactly 50 points is rewarded;
                    // clients below 50 keep their points.
                    if (Client.GetRoleplay().PuntosPurga >= 50)
                    {
                        // Random.Next excludes its upper bound, so Premio is 1, 2 or 3 and
                        // Cantidad is 1 to 49.
                        Random RandomPremio = new Random();
                        int Premio = RandomPremio.Next(1, 4);
                        int Cantidad = RandomPremio.Next(1, 50);

                        if (Premio == 1)
                        {
                            ItemData ItemCaja;
                            Item Caja;
                            // The whisper below is sent whether or not the box definition was
                            // found and the item created.
                            if (PlusEnvironment.GetGame().GetItemManager().GetItem(Juego.FurniCajaDiaria, out ItemCaja))
                            {
                                Caja = ItemFactory.CreateFuckItem(ItemCaja, Client.GetHabbo(), "", "", Juego.FurniCajaDiaria, 0, 0);
                                if (Caja != null)
                                {
                                    Client.GetHabbo().GetInventoryComponent().TryAddItem(Caja);
                                    // These three packets tell the client's inventory view about
                                    // the new box after TryAddItem.
                                    Client.SendPacket(new FurniListNotificationComposer(Caja.Id, 1));
                                    Client.SendPacket(new FurniListAddComposer(Caja));
                                    Client.SendPacket(new FurniListUpdateComposer());
                                }
                            }
                            Client.SendWhisper("Recibiste una caja por conseguir " + Client.GetRoleplay().PuntosPurga + " puntos en la purga.");
                        }
                        else if (Premio == 2)
                        {
                            Client.GetHabbo().GOTWPoints += Cantidad;
                            // The composer receives the new total, the amount just added and a
                            // type code; the diamond branch passes a different code.
                            Client.SendPacket(new HabboActivityPointNotificationComposer(Client.GetHabbo().GOTWPoints, Cantidad, 103));
                            Juego.Chat(Client, "*recibio " + Cantidad + " roles por conseguir " + Client.GetRoleplay().PuntosPurga + " puntos en la purga*", 7);
                        }
                        else
                        {
                            Client.GetHabbo().Diamonds += Cantidad;
                            Client.SendPacket(new HabboActivityPointNotificationComposer(Client.GetHabbo().Diamonds, Cantidad, 5));
                            Juego.Chat(Client, "*recibio " + Cantidad + " diamantes por conseguir " + Client.GetRoleplay().PuntosPurga + " puntos en la purga*", 7);
                        }
                        // The reset comes after the messages above, which quote the score being
                        // rewarded.
                        Client.GetRoleplay().PuntosPurga = 0;
                    }
                    
                }

                // This is reached only if every client was processed. Any exception is reported to
                // the caller and leaves EstadoPurga true, so the command can be retried.
                Juego.EstadoPurga = false;
            }
            catch (Exception)
            {
                // Clients handled before the exception already have zero points, so a retry will
                // not reward them twice.
                Session.SendWhisper("Error al cerrar la purga. La purga sigue abierta, intenta de nuevo.");
            }
        }
    }
}
