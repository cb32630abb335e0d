/*
 * Handles clicks on a trash bin furniture item in two ways. A player with the "basura" job
 * permission who is on shift empties a full bin, which resets its state to "0". Everyone else
 * searches the bin. After a per-player cooldown and a distance check, a bin in state "0" is marked
 * full ("1"), a random reward is granted and the "basura_colision" cooldown starts. Because a full
 * bin gives searchers nothing and only workers can empty it, the two paths take turns on the same
 * ExtraData value.
 */
using System;

using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Quests;
using Plus.HabboHotel.Roleplay;

using log4net.Plugin;

namespace Plus.HabboHotel.Items.Interactor
{
    class InteractorBasura : IFurniInteractor
    {
        public void OnPlace(GameClient Session, Item Item)
        {
        }

        public void OnRemove(GameClient Session, Item Item)
        {
        }

        public void OnTrigger(GameClient Session, Item Item, int Request, bool HasRights)
        {
            Room room = Session.GetHabbo().CurrentRoom;
            #region Empleo Respectivo
            if (Session.GetRoleplay().Empresa != null)
            {
                // Only a working employee with the "basura" permission takes the emptying path.
                // One whose company is set but who is not working falls through to searching, like
                // any other player.
                if (Roleplay.Juego.EmpleoPermiso(Session, "basura") && Session.GetRoleplay().Trabajando)
                {
                    if (!Session.GetRoleplay().DistanciaItem(Session.GetHabbo().CurrentRoom, Item.BaseItem, 1))
                    {
                        Session.SendWhisper("Acercate más al bote de basura.");
                        return;
                    }
                    // ExtraData "1" means full, which a search below sets. Any other value,
                    // including empty, counts as not full here, and the worker leaves without
                    // changing anything.
                    if (Item.ExtraData != "1")
                    {
                        Roleplay.Juego.Chat(Session, "*iba a vaciar el bote de basura pero aún no esta lleno*", 7);
                        return;
                    }

                    // Resetting to "0" lets the bin be searched again. RequestUpdate is called
                    // with 0 here, against 675 when a search fills the bin.
                    Item.ExtraData = "0";
                    Item.UpdateState(false, true);
                    Item.RequestUpdate(0, true);
                    Roleplay.Juego.Chat(Session, "*vacio el bote de basura*", 6);
                    return;
                }
            }
            #endregion

            #region Multi Cooldown
            // The key is added on first use so the indexer below cannot throw
            // KeyNotFoundException. Any value above 0 blocks the search, and the whisper shows it
            // against 240, the value set after a search.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("basura_colision"))
                Session.GetRoleplay().MultiplesColisiones.Add("basura_colision", 0);

            if (Session.GetRoleplay().MultiplesColisiones["basura_colision"] > 0)
            {
                Session.SendWhisper("Espera... [" + Session.GetRoleplay().MultiplesColisiones["basura_colision"] + "/240]");
            }
            #endregion
            #region Distancia
            else if (!Session.GetRoleplay().DistanciaItem(room, Item.BaseItem, 1))
            {
                // The player is only walked to the square in front while the bin is empty. A full
                // bin just gets the whisper.
                if (Item.ExtraData == "" || Item.ExtraData == "0")
                {
                    if (Session.GetHabbo().GetRoomUser().CanWalk)
                        Session.GetHabbo().GetRoomUser().MoveTo(Item.SquareInFront);
                }
                Session.SendWhisper("Acercate más al bote de basura.");
            }
            #endregion
            #region Interactuar
            else
            {
                // An unset state is normalized to "0" so a newly placed bin can be searched.
                if (Item.ExtraData == "")
                    Item.ExtraData = "0";
                if (Item.ExtraData == "1")
                {
                    // A full bin returns without starting the cooldown, so the player may search
                    // again as soon as a worker empties it.
                    Session.SendWhisper("Este bote de basura tiene demasiada basura, es imposible encontrar algo.", 0);
                }
                else
                {
                    if (Item.ExtraData == "0")
                    {
                        // The bin is marked full before the reward is handed out, which allows one
                        // search per fill. RequestUpdate(675, true) is asked here, while the
                        // emptying path uses 0.
                        Item.ExtraData = "1";
                        Item.UpdateState(false, true);
                        Item.RequestUpdate(675, true);

                        // Random.Next excludes its upper bound. Efecto is 0 to 3, Medicinas 1 to
                        // 10 and Cantidad 1 to 19, so every Medicinas case below is reachable and
                        // the amount found is never 0.
                        Random efectoRand = new Random();

                        int Efecto = efectoRand.Next(0, 4);
                        int Medicinas = efectoRand.Next(1, 11);
                        int Cantidad = efectoRand.Next(1, 20);

                        /*
                         *  Efecto 0- Siems
                         *  Efecto 1- Combustible
                         *  Efecto 2- Balas
                         *  Efecto 3- Medicinas
                         * 
                         *  Medicinas 1 - Marihuana
                         *  Medicinas 2 - Cocaina
                         *  Medicinas 3 - Extasis
                         *  Medicinas 4 - LSD
                         *  Medicinas 5 - Heroina
                         *  Medicinas 6 - Hongos
                         *  Medicinas 7 - Energizantes
                         *  Medicinas 8 - Botiquines
                         *  Medicinas 9 - Explosivos
                         *  Medicinas 10 - Protecciones
                         */
                        if (Efecto == 1)
                        {
                            // Fuel goes to the equipped car when there is one; otherwise the same
                            // Cantidad is paid as cash. checked makes an overflowing sum throw
                            // OverflowException instead of wrapping around.
                            if (Session.GetRoleplay().AutoEquipado != null)
                            {
                                Roleplay.Juego.Chat(Session, "*encontro " + Cantidad + " litros de combustible para su automovil*", 3);
                                Session.GetRoleplay().AutoEquipado.Combustible = checked(Session.GetRoleplay().AutoEquipado.Combustible + Cantidad);
                            }
                            else
                            {
                                Roleplay.Juego.Chat(Session, "*encontro $" + Cantidad + " billetes", 6);
                                Session.GetHabbo().Credits = checked(Session.GetHabbo().Credits + Cantidad);
                                Session.GetRoleplay().ActualizarCreditos();
                            }
                        }
                        else
                        if (Efecto == 2)
                        {
                            // Bullets follow the same rule as fuel: they are added to the equipped
                            // weapon's BalasInv, or paid as cash when no weapon is equipped.
                            if (Session.GetRoleplay().ArmaEquipada != null)
                            {
                                Roleplay.Juego.Chat(Session, "*encontro " + Cantidad + " balas para su arma*", 3);
                                Session.GetRoleplay().ArmaEquipada.BalasInv = checked(Session.GetRoleplay().ArmaEquipada.BalasInv + Cantidad);
                            }
                            else
                            {
                                Roleplay.Juego.Chat(Session, "*encontro $" + Cantidad + " billetes*", 6);
                                Session.GetHabbo().Credits = checked(Session.GetHabbo().Credits + Cantidad);
                                Session.GetRoleplay().ActualizarCreditos();
                            }
                        }
                        else
                        if (Efecto == 3)
                        {
                            // Medicinas picks one backpack item. For example, Medicinas 4 with
                            // Cantidad 7 adds 7 LSD through AgregarObjeto.
                            if (Medicinas == 1)
                            {
                                Roleplay.Juego.Chat(Session, "*encontro " + Cantidad + "g de marihuana*", 3);
                                Session.GetRoleplay().AgregarObjeto(Rol.ObjetoMochila.Marihuana, Cantidad);
                            }
                            else
                            if (Medicinas == 2)
                            {
                                Roleplay.Juego.Chat(Session, "*encontro " + Cantidad + "g de cocaina*", 3);
                                Session.GetRoleplay().AgregarObjeto(Rol.ObjetoMochila.Cocaina, Cantidad);
                            }
                            else
                            if (Medicinas == 3)
                            {
                                Roleplay.Juego.Chat(Session, "*encontro " + Cantidad + " pastillas de extasis*", 3);
                                Session.GetRoleplay().AgregarObjeto(Rol.ObjetoMochila.Extasis, Cantidad);
                            }
                            else
                            if (Medicinas == 4)
                            {
                                Roleplay.Juego.Chat(Session, "*encontro " + Cantidad + " cuadros de LSD*", 3);
                                Session.GetRoleplay().AgregarObjeto(Rol.ObjetoMochila.Lsd, Cantidad);
                            }
                            else
                            if (Medicinas == 5)
                            {
                                Roleplay.Juego.Chat(Session, "*encontro " + Cantidad + "ml de heroina*", 3);
                                Session.GetRoleplay().AgregarObjeto(Rol.ObjetoMochila.Heroina, Cantidad);
                            }
                            else
                            if (Medicinas == 6)
                            {
                                Roleplay.Juego.Chat(Session, "*encontro " + Cantidad + " hongos*", 3);
                                Session.GetRoleplay().AgregarObjeto(Rol.ObjetoMochila.Hongos, Cantidad);
                            }
                            else
                            if (Medicinas == 7)
                            {
                                Roleplay.Juego.Chat(Session, "*encontro " + Cantidad + " energizantes*", 3);
                                Session.GetRoleplay().AgregarObjeto(Rol.ObjetoMochila.Energizantes, Cantidad);
                            }
                            else
                            if (Medicinas == 8)
                            {
                                Roleplay.Juego.Chat(Session, "*encontro " + Cantidad + " botiquines*", 3);
                                Session.GetRoleplay().AgregarObjeto(Rol.ObjetoMochila.Botiquines, Cantidad);
                            }
                            else
                            if (Medicinas == 9)
                            {
                                Roleplay.Juego.Chat(Session, "*encontro " + Cantidad + " explosivos*", 3);
                                Session.GetRoleplay().AgregarObjeto(Rol.ObjetoMochila.Explosivos, Cantidad);
                            }
                            else
                            if (Medicinas == 10)
                            {
                                Roleplay.Juego.Chat(Session, "*encontro " + Cantidad + " protecciones*", 3);
                                Session.GetRoleplay().AgregarObjeto(Rol.ObjetoMochila.Protecciones, Cantidad);
                            }
                        }
                        else
                        {
                            // Efecto 0 lands here and pays Cantidad in credits. Every credit
                            // change in this method is followed by ActualizarCreditos.
                            Roleplay.Juego.Chat(Session, "*encontro $" + Cantidad + " billetes*", 6);
                            Session.GetHabbo().Credits = checked(Session.GetHabbo().Credits + Cantidad);
                            Session.GetRoleplay().ActualizarCreditos();
                        }
                    }
                    // The cooldown starts after any search of a bin that was not full. It is set
                    // to 240 to match the whisper's denominator, and CheckingMultiCooldown is
                    // raised with it.
                    Session.GetRoleplay().MultiplesColisiones["basura_colision"] = 240;
                    Session.GetRoleplay().CheckingMultiCooldown = true;
                }
            }
            #endregion
        }

        public void OnWiredTrigger(Item Item)
        {
        }
    }
}
