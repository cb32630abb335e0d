/*
 * Sells energy from a vending machine furniture for 25 credits. The trigger first rejects players
 * who are arrested, handcuffed, frozen or dead, or not within one tile. It then applies, in order,
 * the 5 cooldown, a full-energy check and a balance check. A sale adds 25 energy capped at
 * EnergiaMaxima, deducts the credits, sends the new balance to the client and starts the
 * "energia_colision" cooldown.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Quests;

using Plus.Database.Interfaces;
using Plus.Communication.Packets.Outgoing;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;

namespace Plus.HabboHotel.Items.Interactor
{
    class InteractorEnergia : IFurniInteractor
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
            Room room = Session.GetHabbo().CurrentRoom;
            if (Session.GetRoleplay().Arrestado || Session.GetRoleplay().Esposado || Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Muerto)
            {
                Session.SendWhisper("Actualmente no puedes tomar energia.");
                return;
            }
            else
            if (!Session.GetRoleplay().DistanciaItem(room, Item.GetBaseItem().Id, 1))
            {
                Session.SendWhisper("Actualmente no puedes tomar energia.");
                return;
            }
            else
            {
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("energia_colision"))
                {
                    Session.GetRoleplay().MultiplesColisiones.Add("energia_colision", 0);
                }

                // Each rejection returns before credits are touched, so a failed attempt costs
                // nothing and does not restart the cooldown.
                if (Session.GetRoleplay().MultiplesColisiones["energia_colision"] > 0)
                {
                    Session.SendWhisper("Espera... [" + Session.GetRoleplay().MultiplesColisiones["energia_colision"] + "/5]");
                    return;
                }
                else
                if (Session.GetRoleplay().Energia >= Session.GetRoleplay().EnergiaMaxima)
                {
                    Session.SendWhisper("No puedes tener más energia.");
                    return;
                }
                else
                if (Session.GetHabbo().Credits < 25)
                {
                    Session.SendWhisper("Necesitas 25 creditos para ingresarlos en la maquina.");
                    return;
                }
                else
                {
                    // Energy is capped at the maximum. With Energia 90 and EnergiaMaxima 100, 90 +
                    // 25 = 115 >= 100, so Energia becomes 100, yet the full 25 credits are still
                    // taken.
                    if (checked(Session.GetRoleplay().Energia + 25) >= Session.GetRoleplay().EnergiaMaxima)
                    {
                        Session.GetRoleplay().Energia = Session.GetRoleplay().EnergiaMaxima;
                        Roleplay.Juego.Chat(Session, "*toma una lata de energizante llenando su barra de energia*", 6);
                        Session.SendWhisper("Tu energia esta completa", 0);
                    }
                    else
                    {
                        Session.GetRoleplay().Energia = checked(Session.GetRoleplay().Energia + 25);
                        Roleplay.Juego.Chat(Session, "*toma una lata de energizante [+ 25 Energia]*", 6);
                        Session.SendWhisper("Ahora tienes " + Session.GetRoleplay().Energia + " de " + Session.GetRoleplay().EnergiaMaxima + " energia posible.");
                    }
                    // The balance reaches the client through CreditBalanceComposer sent directly
                    // here, rather than through ActualizarCreditos.
                    Session.GetHabbo().Credits = checked(Session.GetHabbo().Credits - 25);
                    Session.SendPacket(new CreditBalanceComposer(Session.GetHabbo().Credits));
                    Session.GetRoleplay().MultiplesColisiones["energia_colision"] = 5;
                    Session.GetRoleplay().CheckingMultiCooldown = true;
                }
            }
        }

        public void OnWiredTrigger(Item Item)
        {
        }
    }
}
