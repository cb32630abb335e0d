/*
 * Lets an arrested player toggle stone breaking on a rock furniture to reduce their sentence.
 * Clicking while already breaking stops it. Otherwise the player must be within one tile of
 * Roleplay.Juego.FurniPiedra and off cooldown; then PicandoPiedra is set and a "piedra" timer is
 * created with 1000.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Quests;

namespace Plus.HabboHotel.Items.Interactor
{
    class InteractorPiedra : IFurniInteractor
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
            var Room = Session.GetHabbo().CurrentRoom;
            if (!Session.GetRoleplay().Arrestado)
            {
                Session.SendWhisper("Solo los prisioneros pueden picar piedras.");
                return;
            }
            else
            if (Session.GetRoleplay().PicandoPiedra)
            {
                // Stopping needs neither the distance check nor the cooldown, so the player can
                // quit from anywhere in the room.
                Session.GetRoleplay().PicandoPiedra = false;
                Roleplay.Juego.Chat(Session, "*dejo de picar la piedra*", 7);
            }
            else
            if (!Session.GetRoleplay().DistanciaItem(Room, Roleplay.Juego.FurniPiedra, 1))
            {
                Session.SendWhisper("Debes estar junto a la piedra para comenzar a picarla.");
                return;
            }
            else
            {
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("picar_piedra_colision"))
                {
                    Session.GetRoleplay().MultiplesColisiones.Add("picar_piedra_colision", 0);
                }

                if (Session.GetRoleplay().MultiplesColisiones["picar_piedra_colision"] > 0)
                {
                    Session.SendWhisper("Espera... [" + Session.GetRoleplay().MultiplesColisiones["picar_piedra_colision"] + "/5]");
                    return;
                }
                Roleplay.Juego.Chat(Session, "*comenzo a trabajar para reducir su sentencia*", 7);
                Session.GetRoleplay().PicandoPiedra = true;
                Session.GetRoleplay().AdmTiempos.CrearTiempo("piedra", 1000, false);
                // The cooldown of 5 only starts when breaking actually begins, so stop clicks and
                // failed clicks do not delay the next attempt.
                Session.GetRoleplay().MultiplesColisiones["picar_piedra_colision"] = 5;
                Session.GetRoleplay().CheckingMultiCooldown = true;
            }
        }

        public void OnWiredTrigger(Item Item)
        {
        }
    }
}
