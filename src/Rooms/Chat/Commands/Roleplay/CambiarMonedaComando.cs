/*
 * Handles a chat command that converts a player's GOTWPoints ("roles") into Diamonds, or into
 * Credits at 10,000 credits per point. In the room whose Id equals Juego.SalaBanco, a player who
 * is not working converts their own balance and passes two arguments. Elsewhere, holders of the
 * comandos_empresas right, or bank employees on shift, convert another online player's balance and
 * pass three arguments. A per-session "cambiar_moneda" entry in MultiplesColisiones gates repeat
 * use: any positive value rejects the call, and Execute sets it to 25 and raises
 * CheckingMultiCooldown when it finishes. Each conversion zeroes GOTWPoints, sends the new
 * balances to the affected client and adds 5 achievement points to the caller.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Users;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class CambiarMonedaComando : IChatCommand
    {
        public string PermissionRequired => "comando_banco_cambiar_moneda";
        public string Parameters => "%usuario% %moneda% %moneda%";
        public string Description => "Cambiar de una moneda a otra.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // The key is created with 0 on first use, so the indexer reads below cannot throw
            // KeyNotFoundException.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("cambiar_moneda"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("cambiar_moneda", 0);
            }
            // Any positive count blocks the command; the whisper shows the remaining value against
            // the 25 this command sets at the end.
            if (Session.GetRoleplay().MultiplesColisiones["cambiar_moneda"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["cambiar_moneda"] + "/25]", 1);
                return;
            }

            // Self-service applies only in the bank room and only while not on shift. An employee
            // on shift in the bank room falls into the else branch and must name a target.
            if (Juego.SalaBanco == Room.Id && !Session.GetRoleplay().Trabajando)
            {
                // Params[0] is not read here; the two currencies come from indexes 1 and 2, so
                // exactly three entries are required.
                if (Params.Length != 3)
                {
                    Session.SendWhisper("Uso del comando - :cambiarmoneda %moneda% %moneda%", 1);
                    return;
                }
                string Moneda1 = Params.Length >= 1 ? Params[1] : string.Empty;
                string Moneda2 = Params.Length >= 2 ? Params[2] : string.Empty;

                // Matching is exact and case-sensitive. Any other pair, such as "diamantes roles",
                // matches neither branch and changes no balance, yet it still reaches the cooldown
                // below.
                if (Moneda1 == "roles" && Moneda2 == "diamantes")
                {
                    // With zero roles nothing is converted, and the method returns before the
                    // cooldown is set.
                    if (Session.GetHabbo().GOTWPoints == 0)
                    {
                        Session.SendWhisper("No tienes roles.", 0);
                        return;
                    }
                    // Points convert one to one, so 7 roles add 7 diamonds.
                    Session.GetHabbo().Diamonds += Session.GetHabbo().GOTWPoints;
                    // This packet is built before GOTWPoints is cleared, so it carries the new
                    // diamond total and the old point count under type 5. The second packet then
                    // reports 0 under type 103.
                    Session.SendPacket(new HabboActivityPointNotificationComposer(Session.GetHabbo().Diamonds, Session.GetHabbo().GOTWPoints, 5));
                    Session.GetHabbo().GOTWPoints = 0;
                    Session.SendPacket(new HabboActivityPointNotificationComposer(Session.GetHabbo().GOTWPoints, 0, 103));
                    Juego.Chat(Session, "*cambio sus roles por diamantes*", 6);

                    Session.GetHabbo().GetStats().AchievementPoints += 5;
                }
                else if (Moneda1 == "roles" && Moneda2 == "billetes")
                {
                    // Each role is worth 10,000 credits, so 3 roles add 30,000. With 0 roles the
                    // credit total stays the same, but the chat line and the achievement points
                    // still go out.
                    Session.GetHabbo().Credits = Session.GetHabbo().Credits += (Session.GetHabbo().GOTWPoints * 10000);
                    // CreditBalanceComposer sends the updated credit total to the client.
                    Session.SendPacket(new CreditBalanceComposer(Session.GetHabbo().Credits));
                    Session.GetHabbo().GOTWPoints = 0;
                    Session.SendPacket(new HabboActivityPointNotificationComposer(Session.GetHabbo().GOTWPoints, 0, 103));
                    Juego.Chat(Session, "*cambio sus roles por billetes*", 6);
                    Session.GetHabbo().GetStats().AchievementPoints += 5;
                }
            }
            else
            {
                // Without the comandos_empresas right, a player with no Empresa is dropped with no
                // whisper and no cooldown.
                if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas"))
                {
                    if (Session.GetRoleplay().Empresa == null)
                    {
                        return;
                    }
                }
                // Holders of comandos_empresas skip the job and shift checks and may convert for
                // anyone in their room.
                if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas"))
                {
                    // Four entries are expected: the command slot, the user name and two
                    // currencies.
                    if (Params.Length != 4)
                    {
                        Session.SendWhisper("Uso del comando - :cambiarmoneda %usuario% %moneda% %moneda%", 1);
                        return;
                    }
                    string usuario = Params.Length >= 1 ? Params[1] : string.Empty;
                    string Moneda1 = Params.Length >= 2 ? Params[2] : string.Empty;
                    string Moneda2 = Params.Length >= 3 ? Params[3] : string.Empty;

                    // An empty token in any of the three positions is rejected with the usage
                    // text.
                    if (usuario == "" || Moneda1 == "" || Moneda2 == "")
                    {
                        Session.SendWhisper("Uso del comando - :cambiarmoneda %usuario% %moneda% %moneda%", 1);
                        return;
                    }
                    // The lookup is by user name among connected clients, so an offline player
                    // yields null.
                    var TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(usuario);
                    if (TargetClient == null)
                    {
                        Session.SendWhisper("El usuario no fue encontrado.", 1);
                        return;
                    }
                    // The target must share the caller's current room, compared by room id.
                    if (TargetClient.GetHabbo().CurrentRoomId != Session.GetHabbo().CurrentRoomId)
                    {
                        Session.SendWhisper("El usuario no se encuentra en la sala.", 1);
                        return;
                    }
                    if (Moneda1 == "roles" && Moneda2 == "diamantes")
                    {
                        // Here the zero check applies to the target, and the whisper goes to the
                        // caller.
                        if (TargetClient.GetHabbo().GOTWPoints == 0)
                        {
                            Session.SendWhisper("El usuario no tiene roles.", 0);
                            return;
                        }
                        TargetClient.GetHabbo().Diamonds += TargetClient.GetHabbo().GOTWPoints;
                        TargetClient.SendPacket(new HabboActivityPointNotificationComposer(TargetClient.GetHabbo().Diamonds, TargetClient.GetHabbo().GOTWPoints, 5));
                        TargetClient.GetHabbo().GOTWPoints = 0;
                        TargetClient.SendPacket(new HabboActivityPointNotificationComposer(TargetClient.GetHabbo().GOTWPoints, 0, 103));
                        // The role-play line is spoken by the caller and names the target.
                        Juego.Chat(Session, "*le cambio sus roles a " + TargetClient.GetHabbo().Username + " por diamantes*", 6);

                        // The achievement points go to the caller, not to the target.
                        Session.GetHabbo().GetStats().AchievementPoints += 5;
                    }
                    else if (Moneda1 == "roles" && Moneda2 == "billetes")
                    {
                        TargetClient.GetHabbo().Credits = TargetClient.GetHabbo().Credits += (TargetClient.GetHabbo().GOTWPoints * 10000);
                        TargetClient.SendPacket(new CreditBalanceComposer(TargetClient.GetHabbo().Credits));
                        TargetClient.GetHabbo().GOTWPoints = 0;
                        TargetClient.SendPacket(new HabboActivityPointNotificationComposer(TargetClient.GetHabbo().GOTWPoints, 0, 103));
                        Juego.Chat(Session, "*le cambio sus roles a " + TargetClient.GetHabbo().Username + " por bileltes*", 6);
                        Session.GetHabbo().GetStats().AchievementPoints += 5;
                    }
                }
                else if (Juego.EmpleoPermiso(Session, "banco") && Session.GetRoleplay().Trabajando)
                {
                    // This branch uses the same argument layout and checks as the
                    // comandos_empresas branch above.
                    if (Params.Length != 4)
                    {
                        Session.SendWhisper("Uso del comando - :cambiarmoneda %usuario% %moneda% %moneda%", 1);
                        return;
                    }
                    string usuario = Params.Length >= 1 ? Params[1] : string.Empty;
                    string Moneda1 = Params.Length >= 2 ? Params[2] : string.Empty;
                    string Moneda2 = Params.Length >= 3 ? Params[3] : string.Empty;

                    if (usuario == "" || Moneda1 == "" || Moneda2 == "")
                    {
                        Session.SendWhisper("Uso del comando - :cambiarmoneda %usuario% %moneda% %moneda%", 1);
                        return;
                    }
                    var TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(usuario);
                    if (TargetClient == null)
                    {
                        Session.SendWhisper("El usuario no fue encontrado.", 1);
                        return;
                    }
                    if (TargetClient.GetHabbo().CurrentRoomId != Session.GetHabbo().CurrentRoomId)
                    {
                        Session.SendWhisper("El usuario no se encuentra en la sala.", 1);
                        return;
                    }
                    if (Moneda1 == "roles" && Moneda2 == "diamantes")
                    {
                        if (TargetClient.GetHabbo().GOTWPoints == 0)
                        {
                            Session.SendWhisper("El usuario no tiene roles.", 0);
                            return;
                        }
                        TargetClient.GetHabbo().Diamonds += TargetClient.GetHabbo().GOTWPoints;
                        TargetClient.SendPacket(new HabboActivityPointNotificationComposer(TargetClient.GetHabbo().Diamonds, TargetClient.GetHabbo().GOTWPoints, 5));
                        TargetClient.GetHabbo().GOTWPoints = 0;
                        TargetClient.SendPacket(new HabboActivityPointNotificationComposer(TargetClient.GetHabbo().GOTWPoints, 0, 103));
                        Juego.Chat(Session, "*le cambio sus roles a " + TargetClient.GetHabbo().Username + " por diamantes*", 6);

                        Session.GetHabbo().GetStats().AchievementPoints += 5;
                    }
                    else if (Moneda1 == "roles" && Moneda2 == "billetes")
                    {
                        TargetClient.GetHabbo().Credits = TargetClient.GetHabbo().Credits += (TargetClient.GetHabbo().GOTWPoints * 10000);
                        TargetClient.SendPacket(new CreditBalanceComposer(TargetClient.GetHabbo().Credits));
                        TargetClient.GetHabbo().GOTWPoints = 0;
                        TargetClient.SendPacket(new HabboActivityPointNotificationComposer(TargetClient.GetHabbo().GOTWPoints, 0, 103));
                        Juego.Chat(Session, "*le cambio sus roles a " + TargetClient.GetHabbo().Username + " por bileltes*", 6);
                        Session.GetHabbo().GetStats().AchievementPoints += 5;
                    }
                }
            }

            // Every path that did not return early reaches this line, including unmatched currency
            // pairs, so the 25 is set even when no balance changed.
            Session.GetRoleplay().MultiplesColisiones["cambiar_moneda"] = 25;
            // Marks this session as having an active entry in MultiplesColisiones.
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
