/*
 * A fishmonger bot for a roleplay room. When a user says or shouts "vender" followed by a fish
 * name, it pays credits for every fish of that kind in the user's backpack and removes them. It
 * may then add a bonus of 5 diamonds or 5 GOTW points, and it starts a per-user cooldown. Both
 * chat handlers run the same steps and share the user's "pescador" entry in MultiplesColisiones,
 * so a sale by either route blocks both until that entry is back at zero. Between chats,
 * OnTimerTick drives idle speech and walking from the bot's BotData, using two countdowns kept in
 * fields.
 */
using System;
using System.Linq;
using Plus.HabboHotel.Rooms.AI.Speech;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using System.Drawing;
using Plus.Communication.Packets.Outgoing;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using static Plus.HabboHotel.Roleplay.Rol;

namespace Plus.HabboHotel.Rooms.AI.Types
{
    /// <summary>
    /// Holds only per-instance timers. All sale state lives on each user's roleplay object, so one
    /// bot instance serves many users without mixing their cooldowns.
    /// </summary>
    class PescadorBot : BotAI
    {
        /// <summary>
        /// Used only to vary the seed of the walking-delay Random, so bots ticking in the same
        /// millisecond get different seeds when their ids differ.
        /// </summary>
        private int VirtualId;
        /// <summary>
        /// Ticks left before the next walking decision. Starting at 0 means the first tick already
        /// picks a move.
        /// </summary>
        private int ActionTimer = 0;
        /// <summary>
        /// Ticks left before the next speech check. Starting at 0 makes the first tick speak, if
        /// allowed, and then load SpeakingInterval.
        /// </summary>
        private int SpeechTimer = 0;

        public PescadorBot(int VirtualId)
        {
            this.VirtualId = VirtualId;
        }

        /// <summary>
        /// The bot needs no setup or cleanup when it or anyone else enters or leaves; it reacts
        /// only to chat and ticks.
        /// </summary>
        public override void OnSelfEnterRoom()
        {
        }

        public override void OnSelfLeaveRoom(bool Kicked)
        {
        }

        public override void OnUserEnterRoom(RoomUser User)
        {
        }

        public override void OnUserLeaveRoom(GameClients.GameClient Client)
        {
        }

        /// <summary>
        /// Handles a sale request said in normal chat. Every exit before the switch, and every
        /// failed case inside it, leaves credits, backpack and the cooldown value unchanged.
        /// </summary>
        public override void OnUserSay(RoomUser User, string Message)
        {
            // All the work below needs the speaker's client and Habbo, so messages from users
            // without them are ignored.
            if (User != null && User.GetClient() != null && User.GetClient().GetHabbo() != null)
            {
                #region Variables
                // An empty message ends here, before splitting.
                if (Message == "")
                    return;

                // An empty separator array makes Split break on whitespace, and RemoveEmptyEntries
                // drops the gaps left by repeated spaces: "vender   sardinas" gives ["vender",
                // "sardinas"]. Words are compared case-sensitively below, so "Vender" is not a
                // command.
                string[] Split = Message.Split(new char[] { }, StringSplitOptions.RemoveEmptyEntries);
                int venta = 0;
                // Next(1, 4) returns 1, 2 or 3. After a sale, 1 gives diamonds, 3 gives GOTW
                // points and 2 gives no bonus, each about one time in three.
                int drop = new Random().Next(1, 4);

                // Only messages whose first word is exactly "vender" go further; the bot stays
                // silent on everything else.
                if (Split.Length == 0 || Split[0] != "vender")
                    return;
                // Creates the cooldown entry with 0 the first time, so the lookups below always
                // find the key.
                if(!User.GetClient().GetRoleplay().MultiplesColisiones.ContainsKey("pescador"))
                {
                    User.GetClient().GetRoleplay().MultiplesColisiones.Add("pescador", 0);
                }
                // A positive value means the cooldown set after the last sale is still running.
                // The whisper shows it against 10, the value a sale writes, for example "Relajate!
                // [7/10]". This class never lowers the value itself.
                if(User.GetClient().GetRoleplay().MultiplesColisiones["pescador"] > 0)
                {
                    User.GetClient().SendWhisper("Relajate! [" +
                        User.GetClient().GetRoleplay().MultiplesColisiones["pescador"] + "/10]", 1);
                    return;
                }
                // A bare "vender" gets a prompt asking what to sell. No cooldown is started, so
                // the user can answer at once.
                if (Split.Count() == 1)
                {
                    this.GetRoomUser().Chat("¿Que deseas venderme "+ User.GetUsername() +"?", true, 5);
                    return;
                }
                #endregion

                // Only the second word picks the fish and any further words are ignored, so
                // "vender sardinas ya" sells sardines.
                switch(Split[1])
                {
                    #region Vender Sardina
                    case "sardina":
                    case "sardinas":
                        
                        // Selling needs at least one of that fish. With none, the bot says so and
                        // returns before the cooldown or any bonus.
                        if(User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Sardina) == 0)
                        {
                            this.GetRoomUser().Chat(User.GetUsername() + " al parecer no tienes nada que venderme.", true, 3);
                            return;
                        }
                        // Every fish of this kind is sold at once at 5 credits each: 3 sardines
                        // give venta = 15.
                        venta = User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Sardina) * 5;
                        User.GetClient().GetHabbo().Credits = User.GetClient().GetHabbo().Credits += venta;
                        // Sends the new balance so the client's purse shows the server value.
                        User.GetClient().SendPacket(new CreditBalanceComposer(
                            User.GetClient().GetHabbo().Credits));
                        // The count is read again here, before EliminarObjeto is called, so the
                        // message names the same number that was priced.
                        this.GetRoomUser().Chat("De acuerdo " + User.GetUsername() + ", aquí tienes $" + venta + " por tu(s) " + User.GetClient().GetRoleplay().MisObjetos(
                            ObjetoMochila.Sardina) + " sardina(s).", true, 6);
                        // Passes the full current count so the whole stack that was just paid for
                        // is removed.
                        User.GetClient().GetRoleplay().EliminarObjeto(
                            ObjetoMochila.Sardina, User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Sardina));
                        break;
                    #endregion

                    #region Vender Tiburon
                    case "tiburon":
                    case "tibu":
                    case "tiburones":

                        if (User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Tiburon) == 0)
                        {
                            this.GetRoomUser().Chat(User.GetUsername() + " al parecer no tienes nada que venderme.", true, 3);
                            return;
                        }
                        // Sharks pay 1000 each, the highest price of the six fish: 2 sharks give
                        // 2000 credits.
                        venta = User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Tiburon) * 1000;
                        User.GetClient().GetHabbo().Credits = User.GetClient().GetHabbo().Credits += venta;
                        User.GetClient().SendPacket(new CreditBalanceComposer(
                            User.GetClient().GetHabbo().Credits));
                        this.GetRoomUser().Chat("De acuerdo " + User.GetUsername() + ", aquí tienes $" + venta + " por tu(s) " + User.GetClient().GetRoleplay().MisObjetos(
                            ObjetoMochila.Tiburon) + " tiburon(es).", true, 6);
                        User.GetClient().GetRoleplay().EliminarObjeto(
                            ObjetoMochila.Tiburon, User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Tiburon));
                        break;
                    #endregion

                    #region Vender Trucha
                    case "trucha":
                    case "truchas":

                        if (User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Trucha) == 0)
                        {
                            this.GetRoomUser().Chat(User.GetUsername() + " al parecer no tienes nada que venderme.", true, 3);
                            return;
                        }
                        // 8 credits per trout, so 4 trout give 32.
                        venta = User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Trucha) * 8;
                        User.GetClient().GetHabbo().Credits = User.GetClient().GetHabbo().Credits += venta;
                        User.GetClient().SendPacket(new CreditBalanceComposer(
                            User.GetClient().GetHabbo().Credits));
                        this.GetRoomUser().Chat("De acuerdo " + User.GetUsername() + ", aquí tienes $" + venta + " por tu(s) " + User.GetClient().GetRoleplay().MisObjetos(
                            ObjetoMochila.Trucha) + " trucha(s).", true, 6);
                        User.GetClient().GetRoleplay().EliminarObjeto(
                            ObjetoMochila.Trucha, User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Trucha));
                        break;
                    #endregion

                    #region Vender Cangrejo
                    case "cangrejo":
                    case "cangrejos":

                        if (User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Cangrejo) == 0)
                        {
                            this.GetRoomUser().Chat(User.GetUsername() + " al parecer no tienes nada que venderme.", true, 3);
                            return;
                        }
                        // 15 credits per crab, so 3 crabs give 45.
                        venta = User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Cangrejo) * 15;
                        User.GetClient().GetHabbo().Credits = User.GetClient().GetHabbo().Credits += venta;
                        User.GetClient().SendPacket(new CreditBalanceComposer(
                            User.GetClient().GetHabbo().Credits));
                        this.GetRoomUser().Chat("De acuerdo " + User.GetUsername() + ", aquí tienes $" + venta + " por tu(s) " + User.GetClient().GetRoleplay().MisObjetos(
                            ObjetoMochila.Cangrejo) + " cangrejo(s).", true, 6);
                        User.GetClient().GetRoleplay().EliminarObjeto(
                            ObjetoMochila.Cangrejo, User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Cangrejo));
                        break;
                    #endregion

                    #region Vender Pulpo
                    case "pulpo":
                    case "pulpos":

                        if (User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Pulpo) == 0)
                        {
                            this.GetRoomUser().Chat(User.GetUsername() + " al parecer no tienes nada que venderme.", true, 3);
                            return;
                        }
                        // 35 credits per octopus, so 2 give 70.
                        venta = User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Pulpo) * 35;
                        User.GetClient().GetHabbo().Credits = User.GetClient().GetHabbo().Credits += venta;
                        User.GetClient().SendPacket(new CreditBalanceComposer(
                            User.GetClient().GetHabbo().Credits));
                        this.GetRoomUser().Chat("De acuerdo " + User.GetUsername() + ", aquí tienes $" + venta + " por tu(s) " + User.GetClient().GetRoleplay().MisObjetos(
                            ObjetoMochila.Pulpo) + " pulpo(s).", true, 6);
                        User.GetClient().GetRoleplay().EliminarObjeto(
                            ObjetoMochila.Pulpo, User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Pulpo));
                        break;
                    #endregion

                    #region Vender Langosta
                    case "langosta":
                    case "langostas":

                        if (User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Langosta) == 0)
                        {
                            this.GetRoomUser().Chat(User.GetUsername() + " al parecer no tienes nada que venderme.", true, 3);
                            return;
                        }
                        // 22 credits per lobster, so 5 give 110.
                        venta = User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Langosta) * 22;
                        User.GetClient().GetHabbo().Credits = User.GetClient().GetHabbo().Credits += venta;
                        User.GetClient().SendPacket(new CreditBalanceComposer(
                            User.GetClient().GetHabbo().Credits));
                        this.GetRoomUser().Chat("De acuerdo " + User.GetUsername() + ", aquí tienes $" + venta + " por tu(s) " + User.GetClient().GetRoleplay().MisObjetos(
                            ObjetoMochila.Langosta) + " langosta(s).", true, 6);
                        User.GetClient().GetRoleplay().EliminarObjeto(
                            ObjetoMochila.Langosta, User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Langosta));
                        break;
                    #endregion

                    // An unknown fish name gets the list of accepted ones and returns before any
                    // bonus or cooldown, so a typo costs nothing.
                    default:
                        this.GetRoomUser().Chat("Tiburon, sardina, trucha, cangrejo, pulpo o langosta ¿que deseas vender?.", true, 3);
                        return;
                }
                // Reached only after a successful sale, since every other path returns inside the
                // switch.
                if (drop == 1)
                {
                    User.GetClient().GetHabbo().Diamonds = User.GetClient().GetHabbo().Diamonds += 5;
                    // The notification carries the new diamond total, the amount added (5) and a
                    // point type code. This branch sends 5 and the GOTW branch sends 103.
                    User.GetClient().SendPacket(new
                        HabboActivityPointNotificationComposer(User.GetClient().GetHabbo().Diamonds, 5, 5));
                    this.GetRoomUser().Chat("Ten estos 5 diamantes "+User.GetUsername()+" por estos grandiosos ejemplares.", true, 6);
                }
                else if (drop == 3)
                {
                    // drop == 3 gives 5 GOTW points instead, while drop == 2 falls through with no
                    // bonus.
                    User.GetClient().GetHabbo().GOTWPoints = User.GetClient().GetHabbo().GOTWPoints += 5;
                    User.GetClient().SendPacket(new
                        HabboActivityPointNotificationComposer(User.GetClient().GetHabbo().GOTWPoints, 5, 103));
                    this.GetRoomUser().Chat("Ten estos 5 roles " + User.GetUsername() + " por estos grandiosos ejemplares.", true, 6);
                }
                // Setting the entry to 10 makes the check near the top refuse further sales, by
                // say or shout, until the value is back at 0. CheckingMultiCooldown is raised
                // together with it.
                User.GetClient().GetRoleplay().MultiplesColisiones["pescador"] = 10;
                User.GetClient().GetRoleplay().CheckingMultiCooldown = true;
            }
        }

        /// <summary>
        /// Runs the same sale steps as OnUserSay, with the same prices, bonus odds and "pescador"
        /// cooldown entry, so shouting cannot skip a cooldown started by speaking. Any change to
        /// one handler must be copied to the other to keep the two in step.
        /// </summary>
        public override void OnUserShout(RoomUser User, string Message)
        {
            if (User != null && User.GetClient() != null && User.GetClient().GetHabbo() != null)
            {
                #region Variables
                if (Message == "")
                    return;

                string[] Split = Message.Split(new char[] { }, StringSplitOptions.RemoveEmptyEntries);
                int venta = 0;
                int drop = new Random().Next(1, 4);

                // The same "vender" filter as in OnUserSay.
                if (Split.Length == 0 || Split[0] != "vender")
                    return;
                if (!User.GetClient().GetRoleplay().MultiplesColisiones.ContainsKey("pescador"))
                {
                    User.GetClient().GetRoleplay().MultiplesColisiones.Add("pescador", 0);
                }
                // Reads the cooldown entry shared with OnUserSay.
                if (User.GetClient().GetRoleplay().MultiplesColisiones["pescador"] > 0)
                {
                    User.GetClient().SendWhisper("Relajate! [" +
                        User.GetClient().GetRoleplay().MultiplesColisiones["pescador"] + "/10]", 1);
                    return;
                }
                if (Split.Count() == 1)
                {
                    this.GetRoomUser().Chat("¿Que deseas venderme " + User.GetUsername() + "?", true, 5);
                    return;
                }
                #endregion

                // The fish words and prices match OnUserSay case for case.
                switch (Split[1])
                {
                    #region Vender Sardina
                    case "sardina":
                    case "sardinas":

                        if (User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Sardina) == 0)
                        {
                            this.GetRoomUser().Chat(User.GetUsername() + " al parecer no tienes nada que venderme.", true, 3);
                            return;
                        }
                        venta = User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Sardina) * 5;
                        User.GetClient().GetHabbo().Credits = User.GetClient().GetHabbo().Credits += venta;
                        User.GetClient().SendPacket(new CreditBalanceComposer(
                            User.GetClient().GetHabbo().Credits));
                        this.GetRoomUser().Chat("De acuerdo " + User.GetUsername() + ", aquí tienes $" + venta + " por tu(s) " + User.GetClient().GetRoleplay().MisObjetos(
                            ObjetoMochila.Sardina) + " sardina(s).", true, 6);
                        User.GetClient().GetRoleplay().EliminarObjeto(
                            ObjetoMochila.Sardina, User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Sardina));
                        break;
                    #endregion

                    #region Vender Tiburon
                    case "tiburon":
                    case "tibu":
                    case "tiburones":

                        if (User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Tiburon) == 0)
                        {
                            this.GetRoomUser().Chat(User.GetUsername() + " al parecer no tienes nada que venderme.", true, 3);
                            return;
                        }
                        venta = User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Tiburon) * 1000;
                        User.GetClient().GetHabbo().Credits = User.GetClient().GetHabbo().Credits += venta;
                        User.GetClient().SendPacket(new CreditBalanceComposer(
                            User.GetClient().GetHabbo().Credits));
                        this.GetRoomUser().Chat("De acuerdo " + User.GetUsername() + ", aquí tienes $" + venta + " por tu(s) " + User.GetClient().GetRoleplay().MisObjetos(
                            ObjetoMochila.Tiburon) + " tiburon(es).", true, 6);
                        User.GetClient().GetRoleplay().EliminarObjeto(
                            ObjetoMochila.Tiburon, User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Tiburon));
                        break;
                    #endregion

                    #region Vender Trucha
                    case "trucha":
                    case "truchas":

                        if (User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Trucha) == 0)
                        {
                            this.GetRoomUser().Chat(User.GetUsername() + " al parecer no tienes nada que venderme.", true, 3);
                            return;
                        }
                        venta = User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Trucha) * 8;
                        User.GetClient().GetHabbo().Credits = User.GetClient().GetHabbo().Credits += venta;
                        User.GetClient().SendPacket(new CreditBalanceComposer(
                            User.GetClient().GetHabbo().Credits));
                        this.GetRoomUser().Chat("De acuerdo " + User.GetUsername() + ", aquí tienes $" + venta + " por tu(s) " + User.GetClient().GetRoleplay().MisObjetos(
                            ObjetoMochila.Trucha) + " trucha(s).", true, 6);
                        User.GetClient().GetRoleplay().EliminarObjeto(
                            ObjetoMochila.Trucha, User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Trucha));
                        break;
                    #endregion

                    #region Vender Cangrejo
                    case "cangrejo":
                    case "cangrejos":

                        if (User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Cangrejo) == 0)
                        {
                            this.GetRoomUser().Chat(User.GetUsername() + " al parecer no tienes nada que venderme.", true, 3);
                            return;
                        }
                        venta = User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Cangrejo) * 15;
                        User.GetClient().GetHabbo().Credits = User.GetClient().GetHabbo().Credits += venta;
                        User.GetClient().SendPacket(new CreditBalanceComposer(
                            User.GetClient().GetHabbo().Credits));
                        this.GetRoomUser().Chat("De acuerdo " + User.GetUsername() + ", aquí tienes $" + venta + " por tu(s) " + User.GetClient().GetRoleplay().MisObjetos(
                            ObjetoMochila.Cangrejo) + " cangrejo(s).", true, 6);
                        User.GetClient().GetRoleplay().EliminarObjeto(
                            ObjetoMochila.Cangrejo, User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Cangrejo));
                        break;
                    #endregion

                    #region Vender Pulpo
                    case "pulpo":
                    case "pulpos":

                        if (User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Pulpo) == 0)
                        {
                            this.GetRoomUser().Chat(User.GetUsername() + " al parecer no tienes nada que venderme.", true, 3);
                            return;
                        }
                        venta = User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Pulpo) * 35;
                        User.GetClient().GetHabbo().Credits = User.GetClient().GetHabbo().Credits += venta;
                        User.GetClient().SendPacket(new CreditBalanceComposer(
                            User.GetClient().GetHabbo().Credits));
                        this.GetRoomUser().Chat("De acuerdo " + User.GetUsername() + ", aquí tienes $" + venta + " por tu(s) " + User.GetClient().GetRoleplay().MisObjetos(
                            ObjetoMochila.Pulpo) + " pulpo(s).", true, 6);
                        User.GetClient().GetRoleplay().EliminarObjeto(
                            ObjetoMochila.Pulpo, User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Pulpo));
                        break;
                    #endregion

                    #region Vender Langosta
                    case "langosta":
                    case "langostas":

                        if (User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Langosta) == 0)
                        {
                            this.GetRoomUser().Chat(User.GetUsername() + " al parecer no tienes nada que venderme.", true, 3);
                            return;
                        }
                        venta = User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Langosta) * 22;
                        User.GetClient().GetHabbo().Credits = User.GetClient().GetHabbo().Credits += venta;
                        User.GetClient().SendPacket(new CreditBalanceComposer(
                            User.GetClient().GetHabbo().Credits));
                        this.GetRoomUser().Chat("De acuerdo " + User.GetUsername() + ", aquí tienes $" + venta + " por tu(s) " + User.GetClient().GetRoleplay().MisObjetos(
                            ObjetoMochila.Langosta) + " langosta(s).", true, 6);
                        User.GetClient().GetRoleplay().EliminarObjeto(
                            ObjetoMochila.Langosta, User.GetClient().GetRoleplay().MisObjetos(ObjetoMochila.Langosta));
                        break;
                    #endregion

                    default:
                        this.GetRoomUser().Chat("Tiburon, sardina, trucha, cangrejo, pulpo o langosta ¿que deseas vender?.", true, 3);
                        return;
                }
                // Reached only after a sale, with the same one-in-three odds per outcome as in
                // OnUserSay.
                if (drop == 1)
                {
                    User.GetClient().GetHabbo().Diamonds = User.GetClient().GetHabbo().Diamonds += 5;
                    User.GetClient().SendPacket(new
                        HabboActivityPointNotificationComposer(User.GetClient().GetHabbo().Diamonds, 5, 5));
                    this.GetRoomUser().Chat("Ten estos 5 diamantes " + User.GetUsername() + " por estos grandiosos ejemplares.", true, 6);
                }
                else if (drop == 3)
                {
                    User.GetClient().GetHabbo().GOTWPoints = User.GetClient().GetHabbo().GOTWPoints += 5;
                    User.GetClient().SendPacket(new
                        HabboActivityPointNotificationComposer(User.GetClient().GetHabbo().GOTWPoints, 5, 103));
                    this.GetRoomUser().Chat("Ten estos 5 roles " + User.GetUsername() + " por estos grandiosos ejemplares.", true, 6);
                }
                // Writes the same entry that OnUserSay checks, so this cooldown covers both
                // handlers.
                User.GetClient().GetRoleplay().MultiplesColisiones["pescador"] = 10;
                User.GetClient().GetRoleplay().CheckingMultiCooldown = true;
            }
        }

        /// <summary>
        /// Each tick handles idle speech first, then walking. The two countdowns are independent,
        /// so speaking and moving run on separate schedules.
        /// </summary>
        public override void OnTimerTick()
        {
            // Without bot data there is nothing to speak or walk with, so the tick does nothing
            // and neither timer moves.
            if (this.GetBotData() == null)
                return;
            // SpeechTimer counts down one step per tick and is reset to SpeakingInterval after
            // each check, so lines come at most once per interval. With AutomaticChat off no line
            // is spoken, but SpeechTimer is still reset and the walking logic still runs.
            if (this.SpeechTimer <= 0)
            {
                if (GetBotData().RandomSpeech.Count > 0 && this.GetBotData().AutomaticChat)
                {
                    RandomSpeech Speech = this.GetBotData().GetRandomSpeech();

                    // The random line passes through the chat filter before the HTML check, so the
                    // check sees the filtered text.
                    string Text = PlusEnvironment.GetGame().GetChatManager().GetFilter().CheckMessage(Speech.Message);
                    // If the filtered line holds any of "<img src", "<font ", "</font>", "</a>" or
                    // "<i>", a fixed English line is spoken instead.
                    if (!(!Text.Contains("<img src") && !Text.Contains("<font ") && !Text.Contains("</font>") && !Text.Contains("</a>")) || Text.Contains("<i>"))
                        Text = "I really shouldn't be using HTML within bot speeches.";

                    // Bot speech is sent as normal chat (false) in the bubble set in bot data.
                    this.GetRoomUser().Chat(Text, false, this.GetBotData().ChatBubble);
                }

                this.SpeechTimer = GetBotData().SpeakingInterval;
            }
            else
                this.SpeechTimer--;
            // ActionTimer counts down once per tick, and a walking decision is made only at 0 or
            // below.
            if (ActionTimer <= 0)
            {
                // Only "freeroam" moves the bot; "stand", "specified_range" and any other mode do
                // nothing on this tick. The mode is lowercased first, so "FreeRoam" also matches.
                switch (this.GetBotData().WalkingMode.ToLower())
                {
                    case "stand":
                        break;

                    case "freeroam":
                        // Forced movement takes priority over following a user and over random
                        // roaming.
                        if (GetBotData().ForcedMovement)
                        {
                            // Forced movement ends when the bot's coordinate equals the target.
                            // Until then this branch issues no move, and the bot does not roam.
                            if (GetRoomUser().Coordinate == GetBotData().TargetCoordinate)
                            {
                                GetBotData().ForcedMovement = false;
                                GetBotData().TargetCoordinate = new Point();

                                GetRoomUser().MoveTo(GetBotData().TargetCoordinate.X, GetBotData().TargetCoordinate.Y);
                            }
                        }
                        else if (GetBotData().ForcedUserTargetMovement > 0)
                        {
                            // Follow mode looks up the followed Habbo in this room on every
                            // decision.
                            RoomUser User = GetRoom().GetRoomUserManager().GetRoomUserByHabbo(GetBotData().ForcedUserTargetMovement);

                            // If that user is no longer found in the room, following stops and any
                            // pending path is cleared.
                            if (User == null)
                            {
                                GetBotData().ForcedUserTargetMovement = 0;
                                GetRoomUser().ClearMovement(true);
                            }
                            else
                            {
                                // Aims for the tile in front of the user by body rotation: 0 is
                                // Y-1, 2 is X+1, 4 is Y+1 and 6 is X-1. A user at (5, 5) with
                                // rotation 2 gives (6, 5). Diagonal rotations leave the target on
                                // the user's own tile.
                                Point TargetUserPos = new Point(User.X, User.Y);
                                if (User.RotBody == 0)
                                {
                                    TargetUserPos.Y--;
                                }
                                else if (User.RotBody == 2)
                                {
                                    TargetUserPos.X++;
                                }
                                else if (User.RotBody == 4)
                                {
                                    TargetUserPos.Y++;
                                }
                                else if (User.RotBody == 6)
                                {
                                    TargetUserPos.X--;
                                }

                                GetRoomUser().MoveTo(TargetUserPos);
                            }
                        }
                        else if (this.GetBotData().TargetUser == 0)
                        {
                            // With no forced move and no user to follow, the bot roams only when
                            // TargetUser is 0, picking any walkable square on the room map.
                            var targetCoords = GetRoom().GetGameMap().getRandomWalkableSquare();

                            this.GetRoomUser().MoveTo(targetCoords.X, targetCoords.Y);
                        }
                        break;

                    case "specified_range":
                        break;
                }

                // Sets the next decision 5 to 14 ticks away, because Next's upper bound is
                // exclusive. The seed is the current millisecond (0 to 999) plus VirtualId, XORed
                // with 2, which flips one bit: 300 + 7 = 307 gives seed 305.
                ActionTimer = new System.Random((int)(DateTime.Now.Millisecond + VirtualId) ^ 2).Next(5, 15);
            }
            else
                ActionTimer--;
        }
    }
}
