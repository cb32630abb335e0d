/*
 * Lets a player start growing a crop by clicking a plant furniture. Only holders of the
 * "comandos_empresas" right, or working employees with the "narco" permission, get past the
 * guards. After that, a cooldown of 60 and a one-tile distance check apply. A matching plant
 * records the crop id, its CultivoTiempo and Cultivando on the player, and creates a "cultivo"
 * timer with 1000.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Quests;

using Plus.Database.Interfaces;
using Plus.Communication.Packets.Outgoing;

namespace Plus.HabboHotel.Items.Interactor
{
    class InteractorCultivo : IFurniInteractor
    {
        public void OnPlace(GameClient Session, Item Item)
        {
        }

        public void OnRemove(GameClient Session, Item Item)
        {
        }

        public void OnTrigger(GameClient Session, Item Item, int Request, bool HasRights)
        {
            // Players who have neither the right nor a company leave silently. The check below
            // narrows access further.
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null) return;

#region Empleo Respectivo
            // && binds tighter than ||, so the right alone is enough. Anyone without it needs both
            // the "narco" permission and Trabajando to be true.
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || Roleplay.Juego.EmpleoPermiso(Session, "narco") && Session.GetRoleplay().Trabajando)
            {
                Room room = Session.GetHabbo().CurrentRoom;
                #region Multi Cooldown
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("cultivo_colision"))
                    Session.GetRoleplay().MultiplesColisiones.Add("cultivo_colision", 0);

                if (Session.GetRoleplay().MultiplesColisiones["cultivo_colision"] > 0)
                {
                    Session.SendWhisper("Espera... [" + Session.GetRoleplay().MultiplesColisiones["cultivo_colision"] + "/60]");
                }
                #endregion
#region Distancia
                else if (!Session.GetRoleplay().DistanciaItem(Session.GetHabbo().CurrentRoom, Item.BaseItem, 1))
                {
                    // Only an idle plant (state "" or "0") makes the player walk to the square in
                    // front.
                    if (Item.ExtraData == "" || Item.ExtraData == "0")
                    {
                        if (Session.GetHabbo().GetRoomUser().CanWalk)
                            Session.GetHabbo().GetRoomUser().MoveTo(Item.SquareInFront);
                    }
                    Session.SendWhisper("Acercate más al cultivo.");
                }
#endregion
#region Interactuar
                else
                {
                    if (Item.ExtraData == "")
                        Item.ExtraData = "0";
                    // The plant only changes to "1" from "0". A plant already at "1" keeps its
                    // state, but the crop below still starts.
                    if (Item.ExtraData == "0")
                    {
                        Item.ExtraData = "1";
                        Item.UpdateState(false, true);
                        Item.RequestUpdate(60, true);
                    }

                    // Any one of base item id, item name or sprite id is enough to identify the
                    // crop. CultivoTiempo is 2 for the branch announced as mushrooms and 3 for the
                    // one announced as marijuana.
                    if (Item.BaseItem == 55854 || Item.GetBaseItem().ItemName == "easter13_sshrooms" || Item.GetBaseItem().SpriteId == 4982)
                    {
                        Roleplay.Juego.Chat(Session, "*comenzo a cultivar hongos*", 6);
                        Session.GetRoleplay().Cultivo = 55854;
                        Session.GetRoleplay().CultivoTiempo = 2;
                        Session.GetRoleplay().Cultivando = true;
                        Session.GetRoleplay().AdmTiempos.CrearTiempo("cultivo", 1000, false);
                    }
                    else
                    if (Item.BaseItem == 18038256 || Item.GetBaseItem().ItemName == "gm_saumuraiono" || Item.GetBaseItem().SpriteId == 18038256)
                    {
                        Roleplay.Juego.Chat(Session, "*comenzo a cultivar marihuana*", 6);
                        Session.GetRoleplay().Cultivo = 18038256;
                        Session.GetRoleplay().CultivoTiempo = 3;
                        Session.GetRoleplay().Cultivando = true;
                        Session.GetRoleplay().AdmTiempos.CrearTiempo("cultivo", 1000, false);
                    }
                    else
                        Session.SendWhisper("Esto no se puede cultivar.", 0);

                    // The cooldown is set even when the item cannot be grown, so a wrong click
                    // still costs the full 60.
                    Session.GetRoleplay().MultiplesColisiones["cultivo_colision"] = 60;
                    Session.GetRoleplay().CheckingMultiCooldown = true;
                }
                #endregion
            }
            #endregion
        }

        public void OnWiredTrigger(Item Item)
        {
        }
    }
}
