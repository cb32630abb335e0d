/*
 * Sells a stolen furni on the black market through three double-clicks by its owner. The first
 * click stores the item id in VentaRoboFurni, and the second raises VentaRobo to 1 for that same
 * item. The third click rolls against a chance set by the robbery level. A failed roll either
 * alerts the police radio, when police or SWAT members are listed, or arrests the user on the
 * spot. A sale that goes through announces the item, pays a random amount in the currency named by
 * VentaTipo, removes the furni and clears both fields.
 */
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Core;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using System;

namespace Plus.HabboHotel.Items.Interactor
{
    class InteractorObjetoRobado : IFurniInteractor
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
			if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("objeto_robado_colision"))
			{
				Session.GetRoleplay().MultiplesColisiones.Add("objeto_robado_colision", 0);
			}
			// Above zero the click is refused with the count shown over 30; the value 30 is set at
			// the end of the method.
			if (Session.GetRoleplay().MultiplesColisiones["objeto_robado_colision"] > 0)
			{
				Session.SendWhisper("Espera... [" + Session.GetRoleplay().MultiplesColisiones["objeto_robado_colision"] + "/30]", 1);
				return;
			}
            Room Room = Session.GetHabbo().CurrentRoom;
            Roleplay.Extras.EstructuraRobo ObRobo = null;
            int Venta = 0;
            int Suerte = 0;
            int Probabilidad = 0;
            // Only the item's owner can sell it; any other user is told it is reported stolen.
            if (Item.UserID != Session.GetHabbo().Id)
            {
                Session.SendWhisper("Al parecer este objeto tiene reporte de robo.");
                return;
            }
            // RoboPorFurni maps the base item to its robbery definition, and null means this furni
            // cannot be sold.
            ObRobo = PlusEnvironment.GetGame().ObRobosAdministrador().RoboPorFurni(Item.BaseItem);
            if (ObRobo == null)
            {
                Session.SendWhisper("Este objeto no puede ser vendido.");
                return;
            }
            // Zero means nothing is selected. A click on a different item while another is
            // selected matches none of the branches: the old selection stays and only the click
            // counter is set.
            if (Session.GetRoleplay().VentaRoboFurni == 0)
            {
                Session.GetRoleplay().VentaRoboFurni = Item.Id;
                Session.SendWhisper("Si deseas vender este objeto en el mercado negro, vuelve a dar doble click.");
            }
            else if (Session.GetRoleplay().VentaRoboFurni == Item.Id && Session.GetRoleplay().VentaRobo == 0)
            {
				checked
				{
					Roleplay.Rol ventaRobo;
					(ventaRobo = Session.GetRoleplay()).VentaRobo++;
				}
                Session.SendWhisper("Para confirmar la venta de este objeto da doble click nuevamente.");
            }
            else if (Session.GetRoleplay().VentaRoboFurni == Item.Id && Session.GetRoleplay().VentaRobo == 1)
            {
                // Next(1, 100) returns 1 to 99. The roll fails when it is at least Probabilidad:
                // level 1 fails on 80 to 99, level 2 on 50 to 99, and any other level on 20 to 99.
                Suerte = new Random().Next(1, 100);
                if (ObRobo.Nivel == 1)
                {
                    Probabilidad = 80;
                }
                else if (ObRobo.Nivel == 2)
                {
                    Probabilidad = 50;
                }
                else
                {
                    Probabilidad = 20;
                }
                if (Suerte >= Probabilidad)
                {
                    // With police or SWAT listed, only a radio alert is sent and the sale
                    // continues below. The arrest happens only when both lists are empty.
                    if (Roleplay.Juego.EmpPolicia.Count > 0 || Roleplay.Juego.EmpSwat.Count > 0)
                    {
                        PlusEnvironment.GetGame().GetClientManager().RadioPolicia(Session, true, Session.GetHabbo().Username + " esta intentado vender un objeto robado en " + Session.GetHabbo().CurrentRoom.RoomData.Name + " (ID: " + Session.GetHabbo().CurrentRoom.RoomData.Id + ")");
                    }
                    else
                    {
                        // An arrest takes the item without pay and sends the user to prison with a
                        // 5-count sentence run by the 1000 ms "prision" timer. The selection is
                        // cleared; the return skips the click cooldown.
                        Roleplay.Juego.QuitarFurni(Session, Item);
                        Session.GetRoleplay().VentaRobo = 0;
                        Session.GetRoleplay().VentaRoboFurni = 0;
                        PlusEnvironment.GetGame().GetClientManager().CNN(Session, true, Session.GetHabbo().Username + " fue arrestado por la policia después de ser sorprendido vendiendo un objeto robado.");
                        Session.GetRoleplay().TerminarAcciones();
                        Session.GetHabbo().Effects().ApplyEffect(0);
                        Session.GetRoleplay().NivelBuscado = 0;
                        Session.GetRoleplay().UltimaSala = 0;
                        Session.GetRoleplay().Buscado = false;
                        Session.GetRoleplay().Arrestado = true;
                        Session.GetRoleplay().ArrestadoDurante = 5;
                        Session.GetRoleplay().AdmTiempos.CrearTiempo("prision", 1000, false);
                        Roleplay.Juego.EnviarUsuario(Session, Roleplay.Juego.SalaPrision);
                        Session.GetRoleplay().AgregarEstadistica(Roleplay.Rol.TipoEstadistica.Arrestado, 1);
                        Session.GetRoleplay().AgregarSemanal(Roleplay.Rol.TipoSemanales.Arrestado, 1);
                        PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session, "ACH_Arrestado", 1);
                        return;
                    }
                }

                // Tipo only picks the announcement. An unknown Tipo returns before any payment,
                // keeping the selection and skipping the click counter.
                switch (ObRobo.Tipo.ToLower())
                {
                    case "auto":
                        {
                            // A car or plane whose id in Extra is not found gets no announcement,
                            // but the sale still pays below.
                            Roleplay.Autos.EstructuraAuto ObAuto = PlusEnvironment.GetGame().ObAutosAdministrador().GenObAutos(Convert.ToInt32(ObRobo.Extra));
                            if (ObAuto != null)
                            {
                                Roleplay.Juego.Chat(Session, "*acaba de vender un " + ObAuto.Garage + " (auto robado) al mercado negro*", 7);
                            }
                            break;
                        }
                    case "avion":
                        {
                            Roleplay.Aviones.EstructuraAvion ObAvion = PlusEnvironment.GetGame().ObAvionesAdministrador().GenObAviones(Convert.ToInt32(ObRobo.Extra));
                            if (ObAvion != null)
                            {
                                Roleplay.Juego.Chat(Session, "*acaba de vender un " + ObAvion.Avion + " (avion robado) al mercado negro*", 7);
                            }
                            break;
                        }
                    case "furni":
                        {
                            Roleplay.Juego.Chat(Session, "*acaba de vender un " + ObRobo.Nombre + " (objeto robado) al mercado negro*", 7);
                            break;
                        }
                    default:
                        {
                            Session.SendWhisper("Este objeto no se puede vender.");
                            return;
                        }
                }

                // Next excludes VentaMax, so VentaMin 10 and VentaMax 20 pay 10 to 19.
                Venta = new Random().Next(ObRobo.VentaMin, ObRobo.VentaMax);
                // An unknown VentaTipo returns after the announcement but before the furni is
                // removed, so the item and the selection both remain.
                switch (ObRobo.VentaTipo.ToLower())
                {
                    case "creditos":
                        // checked makes an overflowing total throw before the balance changes.
                        // Credits are then refreshed through ActualizarCreditos, not a packet.
                        Session.GetHabbo().Credits = checked(Session.GetHabbo().Credits + Venta);
                        Session.GetRoleplay().ActualizarCreditos();
                        Session.SendWhisper("Recibiste $" + Venta + " billetes por la venta.");
                        break;
                    case "diamantes":
                        Session.GetHabbo().Diamonds = checked(Session.GetHabbo().Diamonds + Venta);
                        // The composer type codes are the same as for box rewards: 5 for diamonds,
                        // 103 for GOTWPoints and 0 for duckets.
                        Session.SendPacket(new HabboActivityPointNotificationComposer(Session.GetHabbo().Diamonds, Venta, 5));
                        Session.SendWhisper("Recibiste $" + Venta + " diamantes por la venta.");
                        break;
                    case "roles":
                        Session.GetHabbo().GOTWPoints = checked(Session.GetHabbo().GOTWPoints + Venta);
                        Session.SendPacket(new HabboActivityPointNotificationComposer(Session.GetHabbo().GOTWPoints, Venta, 103));
                        Session.SendWhisper("Recibiste " + Venta + " roles por la venta.");
                        break;
                    case "duckets":
                        Session.GetHabbo().Duckets = checked(Session.GetHabbo().Duckets + Venta);
                        Session.SendPacket(new HabboActivityPointNotificationComposer(Session.GetHabbo().Duckets, Venta, 0));
                        Session.SendWhisper("Recibiste " + Venta + " duckets por la venta.");
                        break;
                    default:
                        Session.SendWhisper("Este objeto no se puede vender.");
                        return;
                }

                // Clearing both fields after the removal lets the next stolen item start again
                // from the first click.
                Roleplay.Juego.QuitarFurni(Session, Item);
                Session.GetRoleplay().VentaRobo = 0;
                Session.GetRoleplay().VentaRoboFurni = 0;
            }

			// This is reached by the first and second clicks, by completed sales (including those
			// after a police alert) and by clicks on a non-selected item.
			Session.GetRoleplay().MultiplesColisiones["objeto_robado_colision"] = 30;
			Session.GetRoleplay().CheckingMultiCooldown = true;
        }

        public void OnWiredTrigger(Item Item)
        {
        }
    }
}
