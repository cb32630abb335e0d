/*
 * Answers a double-click on a plane furni by telling the clicking user who owns the plane on that
 * spot. OnTrigger first checks a per-user click counter in MultiplesColisiones. It then looks up
 * the owner in rol_usuarios_aviones by room and by the item's x, y and z. It names an online
 * owner, falls back to the username stored in users, or says no record was found. OnPlace and
 * OnRemove reset ExtraData to "0", and OnWiredTrigger does nothing.
 */
using System;
using Plus.Core;
using Plus.Database.Interfaces;
using System.Data;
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
    class InteractorAvion : IFurniInteractor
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
            Room Room = Session.GetHabbo().CurrentRoom;
            DataRow Obtener = null;
			string PropietarioOff = "";
            GameClient Propietario = null;
			// The counter key is created with 0 on first use so that the indexer reads below never
			// throw KeyNotFoundException.
			if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("avion_colision"))
			{
				Session.GetRoleplay().MultiplesColisiones.Add("avion_colision", 0);
			}
			// Any value above zero refuses the click and shows the count over 5; this method never
			// lowers the counter, it only sets it to 5 at the end.
			if (Session.GetRoleplay().MultiplesColisiones["avion_colision"] > 0)
			{
				Session.SendWhisper("Espera... [" + Session.GetRoleplay().MultiplesColisiones["avion_colision"] + "/5]", 1);
				return;
			}
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                // The owner is matched by room id and by exact tile position and height, not by
                // item id, so the same furni on another tile finds no row. A null row means no
                // owner record.
                dbClient.SetQuery("SELECT usuario_id FROM rol_usuarios_aviones WHERE sala_id = @furni_sala AND pos_x = @furni_x AND pos_y = @furni_y AND pos_z = @furni_z");
                dbClient.AddParameter("furni_x", Item.GetX);
                dbClient.AddParameter("furni_y", Item.GetY);
                dbClient.AddParameter("furni_z", Item.GetZ);
                dbClient.AddParameter("furni_sala", Session.GetHabbo().CurrentRoomId);
                Obtener = dbClient.GetRow();
                if (Obtener != null)
                {
                    // An online owner comes from the client manager. The username is read from
                    // users only when that owner is offline, so PropietarioOff stays empty for
                    // online owners.
                    Propietario = PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(Convert.ToInt32(Obtener["usuario_id"]));
                    if (Propietario == null)
                    {
                        dbClient.SetQuery("SELECT username FROM users WHERE id = @propietarioid");
                        dbClient.AddParameter("propietarioid", Convert.ToInt32(Obtener["usuario_id"]));
                        PropietarioOff = dbClient.GetString();
                    }
                }
            }

            // There are three outcomes: an online owner (the user or someone else), an offline
            // owner by name, or no record, which also covers an owner id with no users row.
            if (Propietario != null)
            {
                if (Propietario == Session)
                {
                    Session.SendWhisper("Este es tu avión ¿lo estabas buscando?", 1);
                }
                else
                {
                    Session.SendWhisper("Este avión le pertenece a " + Propietario.GetHabbo().Username + ", si quieres recibir información sobre el contactalo.", 1);
                }
            }
            else if (!String.IsNullOrEmpty(PropietarioOff))
            {
                Session.SendWhisper("Este avión le pertenece a " + PropietarioOff + ".", 1);
            }
            else
            {
                Session.SendWhisper("No se encontro la información de este avión, quizá le pertenece al gobierno.", 1);
            }
			// The counter is set whatever the outcome, so even a "not found" answer blocks the
			// next click.
			Session.GetRoleplay().MultiplesColisiones["avion_colision"] = 5;
			Session.GetRoleplay().CheckingMultiCooldown = true;
        }

        public void OnWiredTrigger(Item Item)
        {
        }
    }
}
