/*
 * Handles the chat command that buys a car in the dealership room. It first runs guards for room,
 * argument count, work state and cooldown, and checks that no car is equipped. If dealership staff
 * are present, it only tells the player to ask them. With no staff, it sells directly. It refuses
 * a model the player already owns, finds catalog entries with exactly that name and checks each is
 * for sale and affordable. It then registers the car, charges credits and equips and drives it,
 * gives the matching furni item to the inventory and pushes statistics. Finishing adds 15
 * achievement points and a cooldown of 30.
 */
using System.Linq;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    using Roleplay = Plus.HabboHotel.Roleplay;

    class ComprarAutoComando : IChatCommand
    {
        public string PermissionRequired => "comando_ventas_comprar_auto";

        public string Parameters => "%auto%";

        public string Description => "Comprar un auto.";

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {

            if (Session.GetHabbo().CurrentRoomId != Roleplay.Juego.SalaAutomotriz)
            { Session.SendWhisper("Dirigete a la automotriz para la entrega de tu auto", 0); return; }

            // Params[0] is the command word, so exactly one car name is expected.
            if (Params.Length != 2)
            { Session.SendWhisper("Uso del comando - :comprarauto %auto%", 1); return; }

            if (Session.GetRoleplay().Trabajando || Session.GetRoleplay().Ambulancia || Session.GetRoleplay().Patrulla)
            { Session.SendWhisper("No puedes hacer esto mientras trabajas.", 1); return; }

            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("comprar_auto"))
            { Session.GetRoleplay().MultiplesColisiones.Add("comprar_auto", 0); }
            if (Session.GetRoleplay().MultiplesColisiones["comprar_auto"] > 0)
            { Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["comprar_auto"] + "/30]", 1); return; }

            // Params.Length is already 2 here, so Params[1] is always taken, and only an empty
            // argument reaches the not-found whisper.
            string AutoNombre = (Params.Length >= 1) ? Params[1] : "";

            if (string.IsNullOrEmpty(AutoNombre))
            { Session.SendWhisper("No se encontro el auto.", 1); return; }

            if (Session.GetRoleplay().AutoEquipado != null)
            { Session.SendWhisper("Por favor estacionate antes de realizar una compra.", 1); return; }

            // With at least one employee present nothing is bought, but the flow still reaches the
            // points and the cooldown at the end.
            if (Roleplay.Juego.EmpAutomotriz.Count >= 1)
            {
                Session.SendWhisper("Hay empleados en la Automotriz, pidele a alguno que te venda el auto.", 1);

                // Sleep blocks the thread running the command for one second before the shout goes
                // out.
                System.Threading.Thread.Sleep(1000);

                Roleplay.Juego.Chat(Session, "¡Hey chic@s, quiero comprar un auto!", 2);
            }
            else
            {
                // The comparison is an exact, case-sensitive string match, so "Sedan" and "sedan"
                // count as different models.
                foreach (Roleplay.RolAutos Autos in Session.GetRoleplay().ObAutos)
                {
                    if (Autos.Auto == AutoNombre)
                    {
                        Roleplay.Juego.Chat(Session, "*intento comprar un auto que ya había comprado anteriormente*", 6);

                        return;
                    }
                }

                int AutoReg = 0;

                // The Where clause already filters by name, so the inner test always holds.
                // AutoReg counts the matching catalog entries so that zero matches can be reported
                // after the loop.
                foreach (Roleplay.Autos.EstructuraAuto Auto in PlusEnvironment.GetGame().ObAutosAdministrador().Autos.Values.Where(x => x.Auto == AutoNombre))
                {
                    if (Auto.Auto == AutoNombre)
                    {
                        AutoReg++;

                        // A model that is not for sale returns at once, which skips the points and
                        // the cooldown.
                        if (!Auto.Venta)
                        { Session.SendWhisper("Lo sentimos este auto no esta a la venta.", 0); return; }

                        if (Session.GetHabbo().Credits >= Auto.Costo)
                        {
                            // The car is registered before credits are taken. The loop below then
                            // finds the owned entry by name, equips it, sets Conduciendo, applies
                            // its effect to the room user and stores its AutoId in Garage.
                            Session.GetRoleplay().AgregarAuto(Auto);

                            Session.GetHabbo().Credits -= Auto.Costo;

                            Session.GetRoleplay().ActualizarCreditos();

                            foreach (Roleplay.RolAutos ObAuto in Session.GetRoleplay().ObAutos)
                            {
                                if (ObAuto.Auto == Auto.Auto)
                                {
                                    Session.GetRoleplay().AutoEquipado = ObAuto;

                                    Session.GetRoleplay().Conduciendo = true;
                                    Session.GetRoleplay().GetRoomUser.ApplyEffect(Session.GetRoleplay().AutoEquipado.Efecto);

                                    Session.GetRoleplay().Garage = ObAuto.AutoId;
                                }
                            }

                            System.Threading.Thread.Sleep(500);

                            Roleplay.Juego.Chat(Session, "*firma los papeles y recibe su nuevo auto " + Auto.Garage + "*", 6);

                            Items.ItemData Furni;

                            // GetItem reports through its bool result whether the furni definition
                            // for Auto.Furni exists. If it does not, the car is still bought, but
                            // no inventory item is given.
                            if (PlusEnvironment.GetGame().GetItemManager().GetItem(Auto.Furni, out Furni))
                            {
                                Items.Item RoomItem = Items.ItemFactory.CreateSingleItem(Furni, Session.GetHabbo(), "", "", Auto.Furni, 0);

                                if (RoomItem != null)
                                {
                                    Session.GetHabbo().GetInventoryComponent().TryAddItem(RoomItem);

                                    // The notification, add and update packets tell the client
                                    // about the new inventory item.
                                    Session.SendPacket(new Communication.Packets.Outgoing.Inventory.Furni.FurniListNotificationComposer(RoomItem.Id, 1));
                                    Session.SendPacket(new Communication.Packets.Outgoing.Inventory.Furni.FurniListAddComposer(RoomItem));
                                    Session.SendPacket(new Communication.Packets.Outgoing.Inventory.Furni.FurniListUpdateComposer());
                                }
                            }

                            // Statistics are pushed over the websocket only when SocketsBarras is
                            // set for the player.
                            if (Session.GetRoleplay().SocketsBarras)
                                Sockets.WebSockets.EnviarEventoID("estadisticas:" + Sockets.Eventos.EstadisticasUsuario.DevolverEstadisticasUsuario(Session), Session.GetHabbo().Id);

                            PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session, "ACH_Compras", 1);
                        }
                        else
                            Session.SendWhisper("No tienes el dinero suficiente para la compra de este auto.", 1);
                    }
                }
                // A zero here means no catalog entry had the given name.
                if (AutoReg == 0)
                    Roleplay.Juego.Chat(Session, "*intento comprar un auto pero el modelo espesificado no existe*", 3);
            }

            Session.GetHabbo().GetStats().AchievementPoints += 15;

            // The counter is set to 30, matching the "/30" shown by the cooldown whisper.
            Session.GetRoleplay().MultiplesColisiones["comprar_auto"] = 30;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
