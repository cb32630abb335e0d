/*
 * Uses up one unit of a named drug from the caller's inventory and plays a timed series of emote
 * lines with effects on the caller's room user. The name is matched case-insensitively against
 * aliases, and each group maps to one Rol.ObjetoMochila item. The count is checked with MisObjetos
 * and one unit is removed with EliminarObjeto before anything else happens. The pauses use
 * Thread.Sleep, so the thread running the command is held for up to seven seconds. A cooldown of
 * 30 under "drogarse" is set at the end unless the caller lacked the item.
 */
using Plus.Communication.Packets.Outgoing;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.Communication.Packets.Outgoing.Rooms.Avatar;
using Plus.Database.Interfaces;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Rooms.AI;
using Plus.HabboHotel.Roleplay;
using System;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class UsarDrogaComando : IChatCommand
    {
        public string PermissionRequired => "comando_crimen_usar_droga";

        public string Parameters => "%droga%";

        public string Description => "Usar droga.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // PoderCombatir gates the command before the parameter count is checked; a false
            // result returns silently.
            if (!Session.GetRoleplay().PoderCombatir()) return;

            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :drogarse %droga%");
                return;
            }

            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("drogarse"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("drogarse", 0);
            }

            if (Session.GetRoleplay().MultiplesColisiones["drogarse"] > 0)
            {
                // The whisper shows the remaining counter out of 30.
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["drogarse"] + "/30]");
                return;
            }

            string TipoDroga = Params.Length >= 1 ? Params[1] : "";

            // This room user is looked up by habbo id and used by the heroina and extasis
            // branches; the other branches go through GetRoomUser() instead.
            RoomUser Usuario = Room.GetRoomUserManager().GetRoomUserByHabbo(Session.GetHabbo().Id);

            if (string.IsNullOrEmpty(TipoDroga))
            {
                Session.SendWhisper("No se encontro la droga.");
                return;
            }

            // ToLower makes "Mota" and "MOTA" match, while the messages still echo the name as
            // typed.
            switch (TipoDroga.ToLower())
            {
                case "marihuana":
                case "cannabis":
                case "mota":
                    // A count below 1 ends the command before the cooldown is set, so the player
                    // can retry at once with another drug.
                    if (Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Marihuana) < 1)
                    {
                        Session.SendWhisper("No tienes " + TipoDroga + " entre tus cosas, corre a comprar.");
                        return;
                    }

                    Session.GetRoleplay().EliminarObjeto(Rol.ObjetoMochila.Marihuana, 1);

                    // Frozen and CanWalk are set together to hold the user in place, and released
                    // together after the last pause; here that is 4.5 seconds in total.
                    Session.GetHabbo().GetRoomUser().Frozen = true;
                    Session.GetHabbo().GetRoomUser().CanWalk = false;

                    Juego.Chat(Session, "*saca una bolsa con " + TipoDroga + " y comienza a armar un porro*", 14);

                    System.Threading.Thread.Sleep(2000);
                    Juego.Chat(Session, "*delicioso*", 14);

                    System.Threading.Thread.Sleep(2500);
                    Session.GetHabbo().GetRoomUser().Frozen = false;
                    Session.GetHabbo().GetRoomUser().CanWalk = true;

                    Juego.Chat(Session, "*mira esos elefantes rosas hermano*", 14);

                    // Sobredosis grows by 1 for each use in this branch.
                    Session.GetRoleplay().Sobredosis += 1;
                    break;

                case "heroina":
                    if (Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Heroina) < 1)
                    {
                        Session.SendWhisper("No tienes " + TipoDroga + " entre tus cosas, corre a comprar.");
                        return;
                    }

                    Session.GetRoleplay().EliminarObjeto(Rol.ObjetoMochila.Heroina, 1);

                    Session.GetHabbo().GetRoomUser().Frozen = true;
                    Session.GetHabbo().GetRoomUser().CanWalk = false;

                    Juego.Chat(Session, "*saca una jeringa con heroina y se la inyecta*", 14);

                    System.Threading.Thread.Sleep(2500);

                    Juego.Chat(Session, "*cae dormido*", 14);

                    // Movement is restored right after the emote, and the user is then put to
                    // sleep below.
                    Session.GetHabbo().GetRoomUser().Frozen = false;
                    Session.GetHabbo().GetRoomUser().CanWalk = true;

                    // Heroin ends an active work shift and an active training session, resetting
                    // their timers and the training type.
                    if (Session.GetRoleplay().Trabajando)
                    {
                        Session.GetRoleplay().Trabajando = false;
                        Session.GetRoleplay().TrabajoTiempo = 0;
                    }

                    if (Session.GetRoleplay().Entrenando)
                    {
                        Session.GetRoleplay().Entrenando = false;
                        Session.GetRoleplay().EntrenamientoTiempo = 0;

                        Session.GetRoleplay().TipoEntrenamiento = Rol.TiposEntrenamiento.Ninguna;
                    }

                    // IsAsleep is set on the room user, and a SleepComposer is broadcast to the
                    // room.
                    Usuario.IsAsleep = true;
                    Room.SendPacket(new SleepComposer(Usuario, true), false);

                    Session.GetRoleplay().Sobredosis += 1;
                    break;

                case "extasis":
                case "tachas":
                    if (Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Extasis) < 1)
                    {
                        Session.SendWhisper("No tienes " + TipoDroga + " entre tus cosas, corre a comprar.");
                        return;
                    }

                    Session.GetRoleplay().EliminarObjeto(Rol.ObjetoMochila.Extasis, 1);

                    Juego.Chat(Session, "*saca una bolsa con " + TipoDroga + " y una botella de agua*", 14);

                    System.Threading.Thread.Sleep(1000);
                    Juego.Chat(Session, "*¡Me siento taaaaaaaaaaan bien!*", 14);

                    // FastWalking lasts 5 seconds across the two pauses; the user is not frozen in
                    // this branch.
                    Usuario.FastWalking = true;
                    System.Threading.Thread.Sleep(2500);
                    Juego.Chat(Session, "*¡Que feliz me siento! Sexooooooooooooooooo*", 14);

                    System.Threading.Thread.Sleep(2500);
                    Usuario.FastWalking = false;

                    Session.GetRoleplay().Sobredosis += 1;
                    break;

                case "lsd":
                case "cuadros":
                    if (Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Lsd) < 1)
                    {
                        Session.SendWhisper("No tienes " + TipoDroga + " entre tus cosas, corre a comprar.");
                        return;
                    }

                    Session.GetRoleplay().EliminarObjeto(Rol.ObjetoMochila.Lsd, 1);

                    Session.GetHabbo().GetRoomUser().Frozen = true;
                    Session.GetHabbo().GetRoomUser().CanWalk = false;

                    Juego.Chat(Session, "*saca una bolsa con cuadros lsd*", 14);

                    System.Threading.Thread.Sleep(2500);
                    Juego.Chat(Session, "*¿Soy yo o aquí hace calor?*", 14);

                    System.Threading.Thread.Sleep(2000);
                    Juego.Chat(Session, "*¡Que hermoso paisaje! ¡Es como la mona lisa!*", 14);

                    Session.GetHabbo().GetRoomUser().Frozen = false;
                    Session.GetHabbo().GetRoomUser().CanWalk = true;

                    Session.GetRoleplay().Sobredosis += 1;
                    break;

                case "cocaina":
                case "coca":
                    if (Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Cocaina) < 1)
                    {
                        Session.SendWhisper("No tienes " + TipoDroga + " entre tus cosas, corre a comprar.");
                        return;
                    }

                    Session.GetRoleplay().EliminarObjeto(Rol.ObjetoMochila.Cocaina, 1);

                    // This branch holds the user for 7 seconds, the longest of all, and leaves
                    // Sobredosis unchanged.
                    Session.GetHabbo().GetRoomUser().Frozen = true;
                    Session.GetHabbo().GetRoomUser().CanWalk = false;

                    Juego.Chat(Session, "*saca una bolsa con " + TipoDroga + ", su licencia de conducir y un billete*", 14);

                    System.Threading.Thread.Sleep(2500);
                    Juego.Chat(Session, "*comienza a tener depresion*", 14);

                    System.Threading.Thread.Sleep(2000);
                    Juego.Chat(Session, "*¿Por que nadie me quiere? Quiza mi destino sea estar solo por siempre...*", 14);

                    System.Threading.Thread.Sleep(2500);
                    Juego.Chat(Session, "*¡Mas droga! ¡Necesito mas droga!*", 14);

                    Session.GetHabbo().GetRoomUser().Frozen = false;
                    Session.GetHabbo().GetRoomUser().CanWalk = true;
                    break;

                case "hongos":
                case "hongo":
                    if (Session.GetRoleplay().MisObjetos(Rol.ObjetoMochila.Hongos) < 1)
                    {
                        Session.SendWhisper("No tienes " + TipoDroga + " entre tus cosas, corre a comprar.");
                        return;
                    }

                    Session.GetRoleplay().EliminarObjeto(Rol.ObjetoMochila.Hongos, 1);

                    Session.GetHabbo().GetRoomUser().Frozen = true;
                    Session.GetHabbo().GetRoomUser().CanWalk = false;

                    Juego.Chat(Session, "*saca unos hongos de su bolsa*", 14);

                    System.Threading.Thread.Sleep(2500);
                    Juego.Chat(Session, "*woow hermosos circulos...*", 14);

                    System.Threading.Thread.Sleep(1000);
                    Juego.Chat(Session, "*que hermoso...*", 14);

                    Session.GetHabbo().GetRoomUser().Frozen = false;
                    Session.GetHabbo().GetRoomUser().CanWalk = true;

                    Session.GetRoleplay().Sobredosis += 1;
                    break;

                // An unknown name still falls through to the cooldown below.
                default:
                    Session.SendWhisper("Uso del comando - :drogarse %marihuana/heroina/extasis/lsd/cocaina/hongos%");
                    break;
            }

            Session.GetRoleplay().MultiplesColisiones["drogarse"] = 30;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
