/*
 * Sells a roleplay player either a number of protections or a named weapon through a chat command.
 * Execute works through a chain of gates: the player must be in the armory room, must not be
 * working or driving any service vehicle, must be off this command's cooldown, and must have no
 * weapon equipped. If the armory has employees, the sale is handed to them. Otherwise the first
 * argument chooses between protections paid in credits and a weapon paid in credits and activity
 * points, which is then equipped. Attempts that end without an early return set a 30 cooldown and
 * add 5 achievement points.
 */
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.HabboHotel.Rooms;
using System.Linq;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class ComprarArmaComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_ventas_comprar_arma"; }
        }

        public string Parameters
        {
            get { return "%arma%"; }
        }

        public string Description
        {
            get { return "Comprar un arma."; }
        }

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            // The room check runs before everything else, so a player outside the armory only gets
            // this whisper and no cooldown.
            if (Session.GetHabbo().CurrentRoomId != HabboHotel.Roleplay.Juego.SalaArmeria) Session.SendWhisper("Dirigete a la armeria para la entrega de tu arma.");
            else if (Session.GetRoleplay().Trabajando || Session.GetRoleplay().Ambulancia || Session.GetRoleplay().Patrulla || Session.GetRoleplay().PatrullaTransito || Session.GetRoleplay().CamionSwat || Session.GetRoleplay().CamionValores) Session.SendWhisper("No puedes hacer esto mientras trabajas.");
            else
            {
                // Creating the entry with 0 lets the indexer read on the next line succeed on a
                // player's first use.
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("comprar_arma")) Session.GetRoleplay().MultiplesColisiones.Add("comprar_arma", 0);

                // Any positive value blocks the purchase. The whisper shows that value against 30,
                // the value written at the end of an attempt.
                if (Session.GetRoleplay().MultiplesColisiones["comprar_arma"] > 0) Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["comprar_arma"] + "/30]");
                else
                {
                    // This return comes before the cooldown is set, so the player can retry right
                    // after unequipping.
                    if (Session.GetRoleplay().ArmaEquipada != null)
                    {
                        Session.SendWhisper("Por favor retira tu arma antes de realizar una compra.");
                        return;
                    }

                    // With at least one employee listed, no sale happens here. Thread.Sleep blocks
                    // the calling thread for one second before the chat message, and the cooldown
                    // is still applied afterwards.
                    if (HabboHotel.Roleplay.Juego.EmpArmeria.Count >= 1)
                    {
                        Session.SendWhisper("Hay empleados en la Armeria, pidele a alguno que te venda el arma.");
                        System.Threading.Thread.Sleep(1000);
                        HabboHotel.Roleplay.Juego.Chat(Session, "¡Hey chic@s, quiero comprar un arma o proteccion!", 2);
                    }
                    else
                    {
                        // Params[1] is the first argument after the command word, so fewer than
                        // two elements means no item was named.
                        if (Params.Length < 2)
                        {
                            Session.SendWhisper("Uso del comando - :comprararma %arma%");
                            return;
                        }

                        if (Params[1] == "proteccion" || Params[1] == "protecciones")
                        {
                            // Protections need exactly one extra argument, the quantity, so Params
                            // must have three elements.
                            if (Params.Length != 3)
                            {
                                Session.SendWhisper("Uso del comando - :comprararma proteccion %cantidad%");
                                return;
                            }

                            int Cantidad, Precio = 0;
                            // A quantity that is not numeric becomes 1 and is then clamped to
                            // 1..15. For example "40" gives 15, "-3" gives 1, "abc" gives 1. With
                            // a unit price of 10 and a quantity of 4, Precio is 40.
                            if (!int.TryParse(Params[2], out Cantidad)) Cantidad = 1;
                            if (Cantidad < 1) Cantidad = 1;
                            else if (Cantidad > 15) Cantidad = 15;
                            Precio = Session.GetRoleplay().PrecioObjeto(HabboHotel.Roleplay.Rol.ObjetoMochila.Protecciones) * Cantidad;

                            // Only credits are checked here. The protections are added to the
                            // backpack before the credits are deducted and refreshed.
                            if (Session.GetHabbo().Credits >= Precio)
                            {
                                HabboHotel.Roleplay.Juego.Chat(Session, "*compro una proteccion por $" + Precio + "*", 6);

                                Session.GetRoleplay().AgregarObjeto(HabboHotel.Roleplay.Rol.ObjetoMochila.Protecciones, Cantidad);
                                Session.GetHabbo().Credits -= Precio;
                                Session.GetRoleplay().ActualizarCreditos();
                                PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session, "ACH_Compras", 1);
                            }
                            else Session.SendWhisper("No tienes el dinero suficiente para la compra de una proteccion.");
                        }
                        else
                        {
                            // A weapon purchase takes only the weapon name, so any extra argument
                            // rejects the command without a cooldown.
                            if (Params.Length != 2)
                            {
                                Session.SendWhisper("Uso del comando - :comprararma %arma%");
                                return;
                            }

                            // Ownership is matched by weapon name. Buying a weapon already owned
                            // ends the command before the cooldown is set.
                            foreach (HabboHotel.Roleplay.RolArmas Rol2 in Session.GetRoleplay().ObArmas)
                                if (Rol2.Arma == Params[1])
                                {
                                    HabboHotel.Roleplay.Juego.Chat(Session, "*intento comprar un arma que ya había comprado anteriormente*", 3);
                                    return;
                                }

                            // Counts the weapon definitions whose name matches the argument. If it
                            // stays at zero, the player is told the weapon does not exist.
                            int mostrado = 0;
                            foreach (HabboHotel.Roleplay.Armas.EstructuraArma Arma in PlusEnvironment.GetGame().ObArmasAdministrador().Armas.Values.Where(x => x.Arma == Params[1]))
                                if (Arma.Arma == Params[1])
                                {
                                    mostrado++;

                                    // A definition not marked for sale ends the command with no
                                    // cooldown, as does the room mismatch below.
                                    if (!Arma.Venta)
                                    {
                                        Session.SendWhisper("Esta arma no esta a la venta.", 0);
                                        return;
                                    }

                                    // Each weapon can only be bought in the room stored as its
                                    // SalaVenta, even though the player already passed the armory
                                    // room check.
                                    if (Arma.SalaVenta != Session.GetHabbo().CurrentRoomId)
                                    {
                                        Session.SendWhisper("En este lugar no venden este articulo.", 0);
                                        return;
                                    }
                                    else if (Session.GetHabbo().Credits >= Arma.CostoCreditos && Session.GetHabbo().GOTWPoints >= Arma.CostoRoles)
                                    {
                                        // Both balances are checked before either is charged. Each
                                        // cost is deducted only when it is positive, so a weapon
                                        // priced purely in credits sends no points notification.
                                        if (Arma.CostoCreditos > 0)
                                        {
                                            Session.GetHabbo().Credits -= Arma.CostoCreditos;
                                            Session.GetRoleplay().ActualizarCreditos();
                                        }

                                        if (Arma.CostoRoles > 0)
                                        {
                                            Session.GetHabbo().GOTWPoints -= Arma.CostoRoles;
                                            // The composer receives the new points balance and the
                                            // negative change, for example balance 50 and -20
                                            // after a 20-point cost.
                                            Session.SendPacket(new HabboActivityPointNotificationComposer(Session.GetHabbo().GOTWPoints, 0 - Arma.CostoRoles, 103));
                                        }

                                        // AgregarArma takes the definition. The loop below then
                                        // finds the player's own RolArmas entry with the same name
                                        // and makes it the equipped weapon.
                                        Session.GetRoleplay().AgregarArma(Arma);
                                        PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session, "ACH_Compras", 1);
                                        foreach (HabboHotel.Roleplay.RolArmas Rol22 in Session.GetRoleplay().ObArmas)
                                        {
                                            if (Rol22.Arma != Params[1]) continue;
                                            Session.GetRoleplay().ArmaEquipada = Rol22;
                                            // The weapon's visual effect is skipped while driving,
                                            // but the weapon is still equipped.
                                            if (!Session.GetRoleplay().Conduciendo) Session.GetHabbo().Effects().ApplyEffect(Session.GetRoleplay().ArmaEquipada.Efecto);
                                            HabboHotel.Roleplay.Juego.Chat(Session, "*recibe su nueva " + Session.GetRoleplay().ArmaEquipada.Arma + "*", 6);
                                            // The refreshed statistics are pushed over the
                                            // player's websocket only when SocketsBarras is set.
                                            if (Session.GetRoleplay().SocketsBarras) Sockets.WebSockets.EnviarEventoID("estadisticas:" + Sockets.Eventos.EstadisticasUsuario.DevolverEstadisticasUsuario(Session), Session.GetHabbo().Id);
                                        }
                                    }
                                    else Session.SendWhisper("No tienes el dinero suficiente para la compra de esta arma.");
                                }

                            // Reached after the loop without any early return. This means no
                            // definition had the given name, or a purchase ended normally.
                            if (mostrado == 0) HabboHotel.Roleplay.Juego.Chat(Session, "*intento comprar un arma pero la arma espesificada no existe*", 3);
                        }
                    }

                    // These steps run after the employee hand-off, protection purchases and weapon
                    // attempts that did not return early, including ones refused for lack of
                    // money.
                    Session.GetHabbo().GetStats().AchievementPoints += 5;
                    // Writing 30 makes the check above block further attempts while the value
                    // stays positive.
                    Session.GetRoleplay().MultiplesColisiones["comprar_arma"] = 30;
                    Session.GetRoleplay().CheckingMultiCooldown = true;
                }
            }
        }
    }
}
