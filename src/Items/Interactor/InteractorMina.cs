/*
 * Starts a timed mining action when a user double-clicks a mine furni. OnTrigger checks, in order,
 * that the user is not already working, that no purge event is on, that the user is free to act,
 * the per-user click counter, and the distance to the item. A user who is too far away is walked
 * to the square in front. The item's ExtraData is flipped to "1" and scheduled for an update. Then
 * the Minando flag and an 1800-second cooldown on EmpleoAccion are checked before the mining state
 * and a 1000 ms "mina" timer are set. OnPlace and OnRemove do nothing.
 */
using System;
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
    class InteractorMina : IFurniInteractor
    {
        public void OnPlace(GameClient Session, Item Item)
        {
            
        }

        public void OnRemove(GameClient Session, Item Item)
        {
            
        }

        public void OnTrigger(GameClient Session, Item Item, int Request, bool HasRights)
        {
            if (Session.GetRoleplay().Trabajando)
            {
                Session.SendWhisper("Ya estas trabajando.", 1);
                return;
            }
            if (Roleplay.Juego.EstadoPurga)
            {
                Session.SendWhisper("No puedes hacer esto mientras hay un evento de purga.");
                return;
            }
            if (Session.GetRoleplay().Arrestado || Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Muerto || Session.GetRoleplay().Vida <= 0 || Session.GetRoleplay().ArrestadoDurante > 0)
            {
                Session.SendWhisper("No puedes hacer esto ahora.");
                return;
            }
            // This is only a default; it is overwritten below before use.
            int WaitTime = 5;
			if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("mina_colision"))
			{
				Session.GetRoleplay().MultiplesColisiones.Add("mina_colision", 0);
			}
			// A counter above zero refuses the click, and this method sets it to 250 only once
			// mining actually starts.
			if (Session.GetRoleplay().MultiplesColisiones["mina_colision"] > 0)
			{
				Session.SendWhisper("Espera... [" + Session.GetRoleplay().MultiplesColisiones["mina_colision"] + "/250]", 1);
				return;
			}
			// The walk toward the item happens only when the item is idle ("" or "0") and the user
			// can walk. The whisper and return happen either way.
			if (!Session.GetRoleplay().DistanciaItem(Session.GetHabbo().CurrentRoom, Item.BaseItem))
			{
				if ((Item.ExtraData == "" || Item.ExtraData == "0") && Session.GetHabbo().GetRoomUser().CanWalk)
				{
					Session.GetHabbo().GetRoomUser().MoveTo(Item.SquareInFront);
				}
				Session.SendWhisper("Acercate más al objeto para picarlo.", 1);
				return;
			}
			// An empty ExtraData is treated as "0", so a freshly placed mine counts as idle.
			if (Item.ExtraData == "")
			{
				Item.ExtraData = "0";
			}
			// The state is set to "1" and RequestUpdate(60, true) schedules a later update. This
			// happens before the Minando and cooldown checks, so the item changes state even when
			// mining is refused below.
			if (Item.ExtraData == "0")
			{
				Item.ExtraData = "1";
				Item.UpdateState(false, true);
				Item.RequestUpdate(60, true);
			}
            if (Session.GetRoleplay().Minando)
            {
        	    Session.SendWhisper("Ya estas minando.");
		        return;
            }
            // EmpleoAccion holds the Unix time of the last start. A user who started at 1000 can
            // start again only once the timestamp passes 2800.
            if (Session.GetRoleplay().EmpleoAccion + (double)1800 > (double)PlusEnvironment.GetUnixTimestamp())
            {
                Session.SendWhisper("Debes esperar para volver a minar.");
                return;
            }
            Juego.Chat(Session, "*comenzo a minar*", 6);
            // Users with the comandos_empresas right get a fixed 2. Others get 5 to 29, because
            // Next excludes its upper bound.
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas"))
            {
                WaitTime = 2;
            }
            else
            {
                WaitTime = new Random().Next(5, 30);
            }
            Session.GetRoleplay().MinaTiempo = WaitTime;
            Session.GetRoleplay().MinaFurni = Item.BaseItem;
            Session.GetRoleplay().Minando = true;
            Session.GetRoleplay().EmpleoAccion = (double)PlusEnvironment.GetUnixTimestamp();
            // The state above is stored before the 1000 ms "mina" timer is created. Resetting
            // EmpleoAccion here starts the next 1800-second wait.
            Session.GetRoleplay().AdmTiempos.CrearTiempo("mina", 1000, false);
			Session.GetRoleplay().MultiplesColisiones["mina_colision"] = 250;
			Session.GetRoleplay().CheckingMultiCooldown = true;
        }

        public void OnWiredTrigger(Item Item)
        {
        }
    }
}
