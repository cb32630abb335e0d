/*
 * Opens a reward box furni for its owner. It builds a numbered pool of the reward definitions that
 * match this box type, draws one at random, grants it and then removes the box. Only
 * FurniCajaDiaria and FurniCajaUnica fill the pool. The reward's Tipo decides whether Valor is
 * read as a weapon, car or plane id, a currency amount, or a furni definition id. Currency rewards
 * are added to the Habbo totals and pushed to the client. Weapons, cars and planes the user
 * already owns are reported and not added again. The box is removed on every path that reaches the
 * switch, including failed grants, but not when the draw finds nothing.
 */
using System;
using System.Collections.Generic;
using Plus.Core;
using Plus.Database.Interfaces;
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items.Data.Toner;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Items.Interactor
{
    class InteractorCajas : IFurniInteractor
    {
        public void OnPlace(GameClient Session, Item Item)
        {
            Item.ExtraData = "0";
            Item.UpdateNeeded = true;
        }

        public void OnRemove(GameClient Session, Item Item)
        {
            Item.ExtraData = "0";

            return;
        }

        public void OnTrigger(GameClient Session, Item Item, int Request, bool HasRights)
        {
            // Only the user whose id is on the item can open it, and anyone else gets no reply at
            // all.
            if (Session.GetHabbo().Id != Item.UserID)
                return;

            // Keys run 1..N in the order Cajas.Values yields the matching entries, so each number
            // drawn in that range maps to exactly one reward.
            Dictionary<int, Roleplay.Extras.EstructuraCaja> ObRecompensas = new Dictionary<int, Roleplay.Extras.EstructuraCaja>();
            int Suerte = 0;
            int Cuenta = 0;
            Roleplay.Extras.EstructuraCaja ObRecompensa = null;
            // Any other base item leaves the pool empty. Next(1, 1) then returns 1, TryGetValue
            // finds nothing, and the error notice is sent without removing the box.
            if (Item.BaseItem == Roleplay.Juego.FurniCajaDiaria)
            {
                foreach (Roleplay.Extras.EstructuraCaja ObCaja in PlusEnvironment.GetGame().ObCajasAdministrador().Cajas.Values)
                {
                    if (ObCaja.ObtenerCaja("diaria"))
                    {
						// checked makes the counter throw OverflowException instead of wrapping.
						checked
						{
							Cuenta++;
						}
                        ObRecompensas.Add(Cuenta, ObCaja);
                    }
                }
            }
            else if (Item.BaseItem == Roleplay.Juego.FurniCajaUnica)
            {
                foreach (Roleplay.Extras.EstructuraCaja ObCaja in PlusEnvironment.GetGame().ObCajasAdministrador().Cajas.Values)
                {
                    if (ObCaja.ObtenerCaja("unica"))
                    {
						checked
						{
							Cuenta++;
						}
                        ObRecompensas.Add(Cuenta, ObCaja);
                    }
                }
            }

            // Next excludes its upper bound, so with 3 matching rewards the call draws 1, 2 or 3
            // with equal chance.
            Suerte = new Random().Next(1, ObRecompensas.Count + 1);
            ObRecompensas.TryGetValue(Suerte, out ObRecompensa);
            if (ObRecompensa == null)
            {
                Session.SendNotification("Ocurrio un error al otorgarte tu recompensa, contacta con la administración (1).");
                return;
            }

            // Tipo is compared in lower case, so stored values may use any casing. Ids are parsed
            // with Convert.ToInt32, which throws on non-numeric text. Currency amounts use
            // TryParse, which sends an error notice instead.
            switch (ObRecompensa.Tipo.ToLower())
            {
                case "arma":
                    {
                        Roleplay.Armas.EstructuraArma ObArma = PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas(Convert.ToInt32(ObRecompensa.Valor));
                        if (ObArma == null)
                        {
                            Session.SendNotification("Ocurrio un error al otorgarte tu recompensa, contacta con la administración (Ar1).");
                            break;
                        }
                        // A weapon already in MisArmas is not granted again, but the box is still
                        // consumed after the switch.
                        if (Session.GetRoleplay().MisArmas.ContainsKey(ObArma.Id))
                        {
                            Session.SendWhisper("Recibiste una " + ObArma.Arma + " pero desgraciadamente ya contabas con ella.");
                            break;
                        }
                        Session.GetRoleplay().AgregarArma(ObArma, true);
                        Juego.Chat(Session, "*recibio un " + ObArma.Arma + " (arma nueva) de su caja (PREMIO RARO)*", 6);
                    }
                    break;

                case "auto":
                    {
                        Roleplay.Autos.EstructuraAuto ObAuto = PlusEnvironment.GetGame().ObAutosAdministrador().GenObAutos(Convert.ToInt32(ObRecompensa.Valor));
                        if (ObAuto == null)
                        {
                            Session.SendNotification("Ocurrio un error al otorgarte tu recompensa, contacta con la administración (Au1).");
                            break;
                        }
                        // The same ownership check applies to cars through MisAutos, keyed by the
                        // car id.
                        if (Session.GetRoleplay().MisAutos.ContainsKey(ObAuto.Id))
                        {
                            Session.SendWhisper("Recibiste un " + ObAuto.Garage + " pero desgraciadamente ya contabas con el.");
                            break;
                        }
                        Session.GetRoleplay().AgregarAuto(ObAuto);
                        Juego.Chat(Session, "*recibio un " + ObAuto.Garage + " (auto nuevo) de su caja (PREMIO RARO)*", 6);
                    }
                    break;

                case "avion":
                    {
                        Roleplay.Aviones.EstructuraAvion ObAvion = PlusEnvironment.GetGame().ObAvionesAdministrador().GenObAviones(Convert.ToInt32(ObRecompensa.Valor));
                        if (ObAvion == null)
                        {
                            Session.SendNotification("Ocurrio un error al otorgarte tu recompensa, contacta con la administración (Av1).");
                            break;
                        }
                        // Planes are checked against MisAviones before AgregarAvion, so each plane
                        // id is held at most once.
                        if (Session.GetRoleplay().MisAviones.ContainsKey(ObAvion.Id))
                        {
                            Session.SendWhisper("Recibiste un " + ObAvion.Avion + " pero desgraciadamente ya contabas con el.");
                            break;
                        }
                        Session.GetRoleplay().AgregarAvion(ObAvion);
                        Juego.Chat(Session, "*recibio un " + ObAvion.Avion + " (avión nuevo) de su caja (PREMIO RARO)*", 6);
                    }
                    break;

                case "creditos":
                    {
                        int iCreditos = 0;
                        if (Int32.TryParse(ObRecompensa.Valor, out iCreditos))
                        {
                            var ObHabbo = Session.GetHabbo();
							var userBHandler = ObHabbo;
							int num = ObHabbo.Credits;
							// The sum is checked, so a total beyond int.MaxValue throws
							// OverflowException before Credits is assigned. The new balance is
							// then sent in a CreditBalanceComposer.
							userBHandler.Credits = (num = checked(num + iCreditos));
							Session.SendPacket(new CreditBalanceComposer(Session.GetHabbo().Credits));
                            Juego.Chat(Session, "*recibio $" + iCreditos + " billetes de su caja*", 6);
                        }
                        else
                        {
                            Session.SendNotification("Ocurrio un error al otorgarte tu recompensa, contacta con la administración (Cr1).");
                            break;
                        }
                    }
                    break;

                case "diamantes":
                    {
                        int iDiamantes = 0;
                        if (Int32.TryParse(ObRecompensa.Valor, out iDiamantes))
                        {
                            var ObHabbo = Session.GetHabbo();
							var userBHandler = ObHabbo;
							int num = ObHabbo.Diamonds;
							userBHandler.Diamonds = (num = checked(num + iDiamantes));
							// The composer gets the new total, the amount just added and a type
							// code. The code passes 5 here for diamonds, 0 for duckets and 103 for
							// GOTWPoints.
							Session.SendPacket(new HabboActivityPointNotificationComposer(Session.GetHabbo().Diamonds, iDiamantes, 5));
                            Juego.Chat(Session, "*recibio " + iDiamantes + " diamantes de su caja (PREMIO EPICO)*", 6);
                        }
                        else
                        {
                            Session.SendNotification("Ocurrio un error al otorgarte tu recompensa, contacta con la administración (Di1).");
                            break;
                        }
                    }
                    break;

                case "duckets":
                    {
                        int iDuckets = 0;
                        if (Int32.TryParse(ObRecompensa.Valor, out iDuckets))
                        {
                            var ObHabbo = Session.GetHabbo();
							var userBHandler = ObHabbo;
							int num = ObHabbo.Duckets;
							userBHandler.Duckets = (num = checked(num + iDuckets));
							Session.SendPacket(new HabboActivityPointNotificationComposer(Session.GetHabbo().Duckets, iDuckets, 0));
                            Juego.Chat(Session, "*recibio " + iDuckets + " duckets de su caja*", 6);
                        }
                        else
                        {
                            Session.SendNotification("Ocurrio un error al otorgarte tu recompensa, contacta con la administración (Du1).");
                            break;
                        }
                    }
                    break;

                case "roles":
                    {
                        int IRoles = 0;
                        if (Int32.TryParse(ObRecompensa.Valor, out IRoles))
                        {
							HabboHotel.Users.Habbo habbo = Session.GetHabbo();
							int num = habbo.GOTWPoints;
							// The "roles" reward is stored in GOTWPoints, with the same checked
							// addition as the other currencies.
							habbo.GOTWPoints = (num = checked(num + IRoles));
							Session.SendPacket(new HabboActivityPointNotificationComposer(Session.GetHabbo().GOTWPoints, IRoles, 103));
                            Juego.Chat(Session, "*recibio " + IRoles + " roles de su caja (PREMIO EPICO)*", 6);
                        }
                        else
                        {
                            Session.SendNotification("Ocurrio un error al otorgarte tu recompensa, contacta con la administración (Du1).");
                            break;
                        }
                    }
                    break;

                case "furni":
                    {
                        ItemData IFurni = null;
                        // Valor serves as the definition id looked up in the item manager and is
                        // also passed to CreateFuckItem. If the lookup or the creation fails,
                        // nothing is added, but the chat line with Premio is still sent and the
                        // box is removed.
                        if (PlusEnvironment.GetGame().GetItemManager().GetItem(Convert.ToInt32(ObRecompensa.Valor), out IFurni))
                        {
							Item ObjItem = ItemFactory.CreateFuckItem(IFurni, Session.GetHabbo(), "", "", Convert.ToInt32(ObRecompensa.Valor), 0, 0);
							if (ObjItem != null)
							{
								// Three packets follow the inventory add: the new-item
								// notification, the item itself and a list refresh.
								Session.GetHabbo().GetInventoryComponent().TryAddItem(ObjItem);
								Session.SendPacket(new FurniListNotificationComposer(ObjItem.Id, 1));
								Session.SendPacket(new FurniListAddComposer(ObjItem));
								Session.SendPacket(new FurniListUpdateComposer());
							}
                        }
                        Juego.Chat(Session, "*recibio " + ObRecompensa.Premio + " de su caja (PREMIO EPICO)*", 6);
                    }
                    break;

                // These kinds, like any unknown Tipo, only whisper that the prize is unavailable,
                // and the box is still removed below.
                case "municion":
                    {
                        Session.SendWhisper("Premio no disponible.");
                    }
                    break;
                case "combustible":
                    {
                        Session.SendWhisper("Premio no disponible.");
                    }
                    break;
                case "placa":
                    {
                        Session.SendWhisper("Premio no disponible.");
                    }
                    break;
                default:
                    {
                        Session.SendWhisper("Premio no disponible.");
                    }
                    break;
            }

            // This runs after every switch branch, including failed grants and duplicates, so each
            // opening uses up the box.
            Juego.QuitarFurni(Session, Item);
        }

        public void OnWiredTrigger(Item Item)
        {
        }
    }
}
