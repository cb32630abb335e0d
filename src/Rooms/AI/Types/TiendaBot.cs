/*
 * Runs a shop bot for a roleplay room: it answers chat and shouts by name, ticks its own speech
 * and walking timers, and keeps no per-user state of its own. The words "mejoras" and "armas" send
 * the speaker a popup listing weapon upgrades or weapons, and the bot replies in room chat. In the
 * armory room, a user with the "pruebas" right can say "mejorar arma" to get the upgrade list.
 * That sets the user's roleplay Tienda flag, so their next message is read as an upgrade code and
 * the flag is cleared again. The flag is also cleared when the user leaves the room.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;

using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.Database.Interfaces;
using Plus.HabboHotel.Rooms.AI.Speech;
using Plus.HabboHotel.GameClients;
using Plus.Communication.Packets.Outgoing.Notifications;
using System.Text;

namespace Plus.HabboHotel.Rooms.AI.Types
{
    /// <summary>
    /// Speech and shout handlers share the same branch logic, and the user's Tienda flag links the
    /// two steps of the upgrade dialogue across separate chat events.
    /// </summary>
    class TiendaBot : BotAI
    {
        /// <summary>
        /// Only used to vary the random seed for the walk delay, so bots created in the same
        /// millisecond get different delays.
        /// </summary>
        private int VirtualId;
        private int ActionTimer = 0; // Used to determine when the bot should walk again.
        /// <summary>
        /// Both counters start at zero, so the first tick can speak and move at once.
        /// </summary>
        private int SpeechTimer = 0; // Used to determine when the bot should speak.

        public TiendaBot(int VirtualId)
        {
            this.VirtualId = VirtualId;
        }

        public override void OnSelfEnterRoom()
        {
        }

        public override void OnSelfLeaveRoom(bool Kicked)
        {
        }

        public override void OnUserEnterRoom(RoomUser User)
        {
        }

        /// <summary>
        /// Drops any pending "mejorar arma" prompt so a message in another room is not taken as an
        /// upgrade code.
        /// </summary>
        public override void OnUserLeaveRoom(GameClient Client)
        {
            if (Client.GetRoleplay().Tienda)
                Client.GetRoleplay().Tienda = false;
        }

        /// <summary>
        /// Messages are matched exactly and case-sensitively, so "Mejoras" or "armas " with a
        /// trailing space fall through. The two listing words work in any room for any user, and
        /// only the third branch checks room and permission.
        /// </summary>
        public override void OnUserSay(RoomUser User, string Message)
        {
            StringBuilder textos = new StringBuilder();
       

            // Every branch below reads the client and Habbo, so users without them are ignored.
            if (User == null || User.GetClient() == null || User.GetClient().GetHabbo() == null)
                return;

            if (Message == "mejoras")
            {
                textos.Append("| Mejoras para Armas |\n\n");

                // Only upgrades whose category is "Arma" are listed; if there are none, the popup
                // holds just the header.
                foreach (var mejora in PlusEnvironment.GetGame().ObMejorasAdministrador().Mejoras.Values.Where(x => x.Categoria == "Arma"))
                {
                    textos.Append("Mejora de " + mejora.BaseMejora + "\n");
                    textos.Append(mejora.Descripcion + "\n");
                    textos.Append("- Código: " + mejora.CodigoMejora + "\n");
                    textos.Append("- Costo Creditos: $" + mejora.CostoCreditos + "\n");
                    textos.Append("- Costo Roles: $" + mejora.CostoRoles + "\n\n");
                }

                // The popup goes only to the speaker, while the bot's reply below is visible to
                // the whole room.
                User.GetClient().SendPacket(new MOTDNotificationComposer(textos.ToString()));
                GetRoomUser().Chat("Ahora mismo te mando la lista de mejoras " + User.GetUsername() + " te encantaran!", false, 0);
            }              
            else if (Message == "armas")
            {
                textos.Append("| Lista de Armas |\n\n");

                // OrderByDescending on the boolean Rango puts true before false, so ranged weapons
                // (type "Arma") come first and melee ones ("Golpe") after.
                foreach (var arma in PlusEnvironment.GetGame().ObArmasAdministrador().Armas.Values.OrderByDescending(x => x.Rango))
                {
                    textos.Append("| " + arma.Arma + "\n");
                    textos.Append(arma.Descripcion + "\n");
                    textos.Append("- Tipo: " + ((arma.Rango) ? "Arma\n" : "Golpe\n"));
                    textos.Append("- Daño: " + arma.DanMinimo + " a " + arma.DanMaximo + "\n");
                    // Magazine, range and ammo cost lines appear only for ranged or explosive
                    // weapons; a melee, non-explosive weapon shows just type, damage and the two
                    // costs.
                    if (arma.Rango || arma.Explosivo)
                    {
                        textos.Append("- Capacidad de Cartucho: " + arma.Cartucho + "\n");
                        textos.Append("- Rango: " + arma.RangoGolpe + "\n");
                        textos.Append("- Costo de Municion: $" + arma.BalasCosto + "\n");
                    }
                    textos.Append("- Costo Creditos: $" + arma.CostoCreditos + "\n");
                    textos.Append("- Costo Roles: $" + arma.CostoRoles + "\n\n");
                }

                User.GetClient().SendPacket(new MOTDNotificationComposer(textos.ToString()));
                GetRoomUser().Chat("Ahora mismo te mando la lista de armas " + User.GetUsername() + " te facinaran!", false, 0);
            }
            else if (User.GetClient().GetHabbo().CurrentRoomId == Roleplay.Juego.SalaArmeria && User.GetClient().GetHabbo().GetPermissions().HasRight("pruebas"))
            {
                // If the flag is already set, "mejorar arma" skips this branch and is handled by
                // the next one as a code to look up.
                if (Message == "mejorar arma" && !User.GetClient().GetRoleplay().Tienda)
                {
                    textos.Append("| Mejoras para Armas |\n\n");

                    foreach (var mejora in PlusEnvironment.GetGame().ObMejorasAdministrador().Mejoras.Values.Where(x => x.Categoria == "Arma"))
                    {
                        textos.Append("Mejora de " + mejora.BaseMejora + "\n");
                        textos.Append(mejora.Descripcion + "\n");
                        textos.Append("- Código: " + mejora.CodigoMejora + "\n");
                        textos.Append("- Costo Creditos: $" + mejora.CostoCreditos + "\n");
                        textos.Append("- Costo Roles: $" + mejora.CostoRoles + "\n\n");
                    }

                    User.GetClient().SendPacket(new MOTDNotificationComposer(textos.ToString()));
                    // Set after the list is sent, so the user's next message in this branch is
                    // read as the chosen code.
                    User.GetClient().GetRoleplay().Tienda = true;
                    GetRoomUser().Chat("Bien dime ¿que arma quieres mejorar? Unicamente el código " + User.GetUsername(), false, 0);
                }
                else if (User.GetClient().GetRoleplay().Tienda)
                {
                    // The code is looked up among the weapon upgrades listed above, and the reply
                    // names the weapon it upgrades.
                    var mejora = PlusEnvironment.GetGame().ObMejorasAdministrador().Mejoras.Values.FirstOrDefault(x => x.Categoria == "Arma" && x.CodigoMejora == Message);
                    // An unknown code gets an apology followed by an emote line.
                    if (mejora == null)
                    {
                        GetRoomUser().Chat("No encontre esa mejora, lo siento " + User.GetUsername() + " por no poder ayudarte", false, 0);
                        GetRoomUser().Chat("*triste*", true, 1);
                    }
                    else
                    {
                        // This branch only chats; the shown code changes no balance or weapon
                        // here.
                        GetRoomUser().Chat("Mejorando la " + mejora.BaseMejora + " de " + User.GetUsername(), false, 0);
                        GetRoomUser().Chat("*sonrisa*", true, 0);
                    }

                    // Cleared on both outcomes, so each "mejorar arma" allows a single attempt,
                    // and any next message in this branch, even unrelated chat, uses it up.
                    User.GetClient().GetRoleplay().Tienda = false;
                }
            
            }
        }

        /// <summary>
        /// Mirrors OnUserSay, except that the two listing replies use chat bubble 1. Because the
        /// Tienda flag is shared, a user can say "mejorar arma" and then shout the code, or the
        /// other way round.
        /// </summary>
        public override void OnUserShout(RoomUser User, string Message)
        {
            StringBuilder textos = new StringBuilder();
    

            if (User == null || User.GetClient() == null || User.GetClient().GetHabbo() == null)
                return;

            if (Message == "mejoras")
            {               
                textos.Append("| Mejoras para Armas |\n\n");

                foreach (var mejora in PlusEnvironment.GetGame().ObMejorasAdministrador().Mejoras.Values.Where(x => x.Categoria == "Arma"))
                {
                    textos.Append("Mejora de " + mejora.BaseMejora + "\n");
                    textos.Append(mejora.Descripcion + "\n");
                    textos.Append("- Código: " + mejora.CodigoMejora + "\n");
                    textos.Append("- Costo Creditos: $" + mejora.CostoCreditos + "\n");
                    textos.Append("- Costo Roles: $" + mejora.CostoRoles + "\n\n");
                }
                User.GetClient().SendPacket(new MOTDNotificationComposer(textos.ToString()));
                GetRoomUser().Chat("Ahora mismo te mando la lista de mejoras " + User.GetUsername() + " te encantaran!", false, 1);
            }
            else if (Message == "armas")
            {
                textos.Append("| Lista de Armas |\n\n");

                foreach (var arma in PlusEnvironment.GetGame().ObArmasAdministrador().Armas.Values.OrderByDescending(x => x.Rango))
                {
                    textos.Append("| " + arma.Arma + "\n");
                    textos.Append(arma.Descripcion + "\n");
                    textos.Append("- Tipo: " + ((arma.Rango) ? "Arma\n" : "Golpe\n"));
                    textos.Append("- Daño: " + arma.DanMinimo + " a " + arma.DanMaximo + "\n");
                    if (arma.Rango || arma.Explosivo)
                    {
                        textos.Append("- Capacidad de Cartucho: " + arma.Cartucho + "\n");
                        textos.Append("- Rango: " + arma.RangoGolpe + "\n");
                        textos.Append("- Costo de Municion: $" + arma.BalasCosto + "\n");
                    }
                    textos.Append("- Costo Creditos: $" + arma.CostoCreditos + "\n");
                    textos.Append("- Costo Roles: $" + arma.CostoRoles + "\n\n");
                }

                User.GetClient().SendPacket(new MOTDNotificationComposer(textos.ToString()));
                GetRoomUser().Chat("Ahora mismo te mando la lista de armas " + User.GetUsername() + " te facinaran!", false, 1);
            }              
            else if (User.GetClient().GetHabbo().CurrentRoomId == Roleplay.Juego.SalaArmeria && User.GetClient().GetHabbo().GetPermissions().HasRight("pruebas"))
            {
                if (Message == "mejorar arma" && !User.GetClient().GetRoleplay().Tienda)
                {
                    textos.Append("| Mejoras para Armas |\n\n");

                    foreach (var mejora in PlusEnvironment.GetGame().ObMejorasAdministrador().Mejoras.Values.Where(x => x.Categoria == "Arma"))
                    {
                        textos.Append("Mejora de " + mejora.BaseMejora + "\n");
                        textos.Append(mejora.Descripcion + "\n");
                        textos.Append("- Código: " + mejora.CodigoMejora + "\n");
                        textos.Append("- Costo Creditos: $" + mejora.CostoCreditos + "\n");
                        textos.Append("- Costo Roles: $" + mejora.CostoRoles + "\n\n");
                    }
                    
                    User.GetClient().SendPacket(new MOTDNotificationComposer(textos.ToString()));
                    User.GetClient().GetRoleplay().Tienda = true;
                    GetRoomUser().Chat("Bien dime ¿que arma quieres mejorar? Unicamente el código " + User.GetUsername(), false, 0);
                }
                else if (User.GetClient().GetRoleplay().Tienda)
                {
                    // Same lookup as the spoken path: the first "Arma" upgrade whose code equals
                    // the whole message.
                    var mejora = PlusEnvironment.GetGame().ObMejorasAdministrador().Mejoras.Values.FirstOrDefault(x => x.Categoria == "Arma" && x.CodigoMejora == Message);
                    if (mejora == null)
                    {
                        GetRoomUser().Chat("No encontre esa mejora, lo siento " + User.GetUsername() + " por no poder ayudarte", false, 0);
                        GetRoomUser().Chat("*triste*", true, 1);
                    }
                    else
                    {
                        GetRoomUser().Chat("Mejorando la " + mejora.BaseMejora + " de " + User.GetUsername(), false, 0);
                        GetRoomUser().Chat("*sonrisa*", true, 0);
                    }
                    
                    // Cleared whether or not the code matched, as in the spoken path.
                    User.GetClient().GetRoleplay().Tienda = false;
                }

            }
          
        }

        /// <summary>
        /// Runs two independent countdowns on each tick, one for random speech and one for walking,
        /// each reset after it fires.
        /// </summary>
        public override void OnTimerTick()
        {
            // Without bot data neither countdown advances.
            if (GetBotData() == null)
                return;

            #region Speaking
            if (SpeechTimer <= 0)
            {
                // With automatic chat off no line is spoken, but the walking part still runs.
                if (GetBotData().RandomSpeech.Count > 0 && GetBotData().AutomaticChat)
                {
                    RandomSpeech Speech = GetBotData().GetRandomSpeech();
                    // Random speech passes through the chat filter before any HTML check.
                    string ToSay = PlusEnvironment.GetGame().GetChatManager().GetFilter().CheckMessage(Speech.Message);

                    // If the filtered text contains any of these five HTML fragments, the whole
                    // line is replaced by a fixed warning text.
                    if ((ToSay.Contains("<img src") || ToSay.Contains("<font ") || ToSay.Contains("</font>") || ToSay.Contains("</a>")) || ToSay.Contains("<i>"))
                        ToSay = "I really shouldn't be using HTML within bot speeches.";

                    GetRoomUser().Chat(ToSay, false, GetBotData().ChatBubble);
                }

                // The timer is reset even when nothing was said. With SpeakingInterval 3, it
                // counts 3, 2, 1, 0 and fires again on the fourth tick after, so the period is
                // interval plus one.
                SpeechTimer = GetBotData().SpeakingInterval;
            }
            else
                SpeechTimer--;
            #endregion

            #region Walking
            if (ActionTimer <= 0)
            {
                // The mode is compared in lower case; "stand", "specified_range" and any unknown
                // mode issue no move, but the delay below is still reset.
                switch (GetBotData().WalkingMode.ToLower())
                {
                    case "stand":
                        {
                            break;
                        }

                    case "freeroam":
                        {
                            // Forced movement takes priority over following a user or roaming;
                            // while the bot has not reached the target, nothing is issued here.
                            if (GetBotData().ForcedMovement)
                            {
                                if (GetRoomUser().Coordinate == GetBotData().TargetCoordinate)
                                {
                                    // On arrival the flag is dropped and the target reset to a
                                    // default Point before the move call below.
                                    GetBotData().ForcedMovement = false;
                                    GetBotData().TargetCoordinate = new Point();
                                    GetRoomUser().MoveTo(GetBotData().TargetCoordinate.X, GetBotData().TargetCoordinate.Y);
                                }
                            }
                            else if (GetBotData().ForcedUserTargetMovement > 0)
                            {
                                // The follow target is a Habbo id; if that user is not in the
                                // room, following stops and the bot's path is cleared.
                                RoomUser TargetUser = GetRoom().GetRoomUserManager().GetRoomUserByHabbo(GetBotData().ForcedUserTargetMovement);
                                if (TargetUser == null)
                                {
                                    GetBotData().ForcedUserTargetMovement = 0;
                                    GetRoomUser().ClearMovement(true);
                                }
                                else
                                {
                                    // Aims for the tile in front of the user. For example, a user
                                    // at (5,5) facing rotation 2 gives (6,5). Diagonal rotations
                                    // leave the user's own tile as the target.
                                    Point TargetPoint = new Point(TargetUser.X, TargetUser.Y);

                                    if (TargetUser.RotBody == 0)
                                        TargetPoint.Y--;
                                    else if (TargetUser.RotBody == 2)
                                        TargetPoint.X++;
                                    else if (TargetUser.RotBody == 4)
                                        TargetPoint.Y++;
                                    else if (TargetUser.RotBody == 6)
                                        TargetPoint.X--;

                                    GetRoomUser().MoveTo(TargetPoint);
                                }
                            }
                            else if (GetBotData().TargetUser == 0)
                            {
                                Point NextMove = GetRoom().GetGameMap().getRandomWalkableSquare();
                                GetRoomUser().MoveTo(NextMove.X, NextMove.Y);
                            }
                            break;
                        }

                    case "specified_range":
                        {
                            break;
                        }
                }

                // The seed is (millisecond + VirtualId) XOR 2, not a power; for example, 100 ms
                // and VirtualId 3 give 103 ^ 2 = 101. Next(5, 15) returns 5 to 14, so the bot
                // waits that many ticks before the next walk decision.
                ActionTimer = new Random(((int)DateTime.Now.Millisecond + VirtualId) ^ 2).Next(5, 15);
            }
            else
                ActionTimer--;
            #endregion
        }
    }
}
