/*
 * Lets a flying player attack another player in the same room with the weapon selected on their
 * plane. Execute runs a chain of guards first: argument count, room description, the shooter's
 * state, flight, selected attack, energy, cooldown, target state and job exemptions. It then
 * branches on AvionEquipado.Ataque. Machine guns and missiles damage the target's plane, while
 * bombs hit a target on foot and wear down vehicle armour, then personal protection, then life.
 * Hits change both players' roleplay objects directly and are posted through Juego.Chat, and a run
 * through the attack branches ends by arming the MultiplesColisiones cooldown.
 */
using System;
using System.Text;
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.Communication.Packets.Outgoing.Inventory.Pets;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Roleplay.Extras;
using Plus.HabboHotel.Roleplay.Mafias;
using Plus.HabboHotel.Rooms.Chat.Commands;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay {
    /// <summary>
    /// Implements IChatCommand; PermissionRequired names the permission a player needs to run it.
    /// </summary>
    internal class AvionDispararComando : IChatCommand {
        public string PermissionRequired => "comando_aviones_disparar";

        public string Parameters => "";

        public string Description => "Disparar armas de un avion.";

        /// <summary>
        /// Params[0] is the command word and Params[1] the target's username, so exactly two
        /// entries are required. Each guard answers with a whisper and stops, and no game state
        /// changes before the final else.
        /// </summary>
        public void Execute(GameClient Session, Room Room, string[] Params) {
            GameClient Usuario = null;
            StringBuilder Mensaje = new StringBuilder();
            RoomUser User = null;
            RoomUser Target = null;
            // Chat channel for the bomb message after a kill: it is read only there, after being
            // set to 10.
            int canal = 3;
            if (!(Params.Length == 2)) {
                Session.SendWhisper("Uso del comando - :aviondisparar %usuario%", 1);
            }
            else if (!Room.Description.Contains("avion")) {
                Session.SendWhisper("En esta sala no se puede volar.", 1);
            }
            else if (Session.GetRoleplay().Arrestado || Session.GetRoleplay().Esposado || Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Muerto) {
                Session.SendWhisper("No puedes hacer esto ahora.", 1);
            }
            else if (!Session.GetRoleplay().Volando || Session.GetRoleplay().AvionEquipado == null) {
                Session.SendWhisper("No estas volando.", 1);
            }
            else if (Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Esposado || Session.GetRoleplay().Muerto) {
                Session.SendWhisper("No puedes hacer esto ahora.", 1);
            }
            else if (!Room.Description.Contains("avion")) {
                Session.SendWhisper("En esta sala no se puede volar.", 1);
            }
            else if (Session.GetRoleplay().AvionEquipado.Ataque == "") {
                Session.SendWhisper("No tienes ningun ataque seleccionado.", 1);
            }
            else {
                // The lookup is hotel-wide by username; a null result or a player in another room
                // is rejected further down.
                Usuario = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Params[1]);
                User = Room.GetRoomUserManager().GetRoomUserByHabbo(Session.GetHabbo().Id);
                // Energy below 5 blocks the attack before any cooldown or target checks.
                if (Session.GetRoleplay().Energia < 5) {
                    Session.SendWhisper("No tienes la energia suficiente para atacar.", 1);
                    return;
                }

                // The cooldown entry is created on first use, so the indexer below can't throw
                // KeyNotFoundException.
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("avion_disparar"))
                    Session.GetRoleplay().MultiplesColisiones.Add("avion_disparar", 0);
                // Any count above zero means a previous shot's cooldown is still running; the
                // whisper shows it against its starting value of 15.
                if (Session.GetRoleplay().MultiplesColisiones["avion_disparar"] > 0) {
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["avion_disparar"] + "/15]", 1);
                    return;
                }

                // Null is tested first, so the short-circuited || never calls into a missing
                // client.
                if (Usuario == null || Usuario.GetHabbo().CurrentRoomId != Session.GetHabbo().CurrentRoomId ||
                    Usuario.GetRoleplay().Muerto || Usuario.GetRoleplay().Arrestado || Usuario.GetHabbo().GetRoomUser().Frozen) {
                    Session.SendWhisper("No se encontro el usuario o no puedes dispararle en estos momentos.", 1);
                    return;
                }

                // Stops silently if the shooter is reloading, or is on duty as paramedic, traffic,
                // garbage or firefighter. && binds tighter than ||, so Trabajando qualifies only
                // the job tests, while Recargando blocks on its own.
                if (Session.GetRoleplay().Recargando ||
                    (Juego.EmpleoPermiso(Session, "paramedico") || Juego.EmpleoPermiso(Session, "transito") ||
                     Juego.EmpleoPermiso(Session, "basura") || Juego.EmpleoPermiso(Session, "bomberos")) &&
                    Session.GetRoleplay().Trabajando)
                    return;

                // A target working one of these jobs can't be attacked.
                if ((Juego.EmpleoPermiso(Usuario, "paramedico") || Juego.EmpleoPermiso(Usuario, "transito") ||
                     Juego.EmpleoPermiso(Usuario, "basura") || Juego.EmpleoPermiso(Usuario, "bomberos")) &&
                    Usuario.GetRoleplay().Trabajando)
                    return;

                // Both players are resolved through this room's user manager by Habbo id;
                // comparing the two RoomUser objects keeps a player from targeting themself.
                Target = Room.GetRoomUserManager().GetRoomUserByHabbo(Usuario.GetHabbo().Id);
                if (User == null || Target == null || Target == User) {
                    Session.SendWhisper("No se encontro el usuario o eres tu mismo.", 1);
                    return;
                }

                if (Usuario.GetHabbo().GetRoomUser().Frozen || Usuario.GetRoleplay().Arrestado ||
                    Usuario.GetRoleplay().Muerto) {
                    Session.SendWhisper("No puedes dispararle a el usuario actualmente.", 1);
                    return;
                }

                // Sleeping (away) targets can't be hit until they return.
                if (Usuario.GetHabbo().GetRoomUser().IsAsleep) {
                    Session.SendWhisper("Esta ausente, espera a que vuelva.", 1);
                    return;
                }

                // These tile coordinates feed each attack's range check: 6 for machine guns, 8 for
                // missiles, 3 for bombs.
                System.Drawing.Point pt =
                    new System.Drawing.Point(Session.GetHabbo().GetRoomUser().Coordinate.X,
                        Session.GetHabbo().GetRoomUser().Coordinate.Y);
                System.Drawing.Point pt1 =
                    new System.Drawing.Point(Usuario.GetHabbo().GetRoomUser().Coordinate.X,
                        Usuario.GetHabbo().GetRoomUser().Coordinate.Y);
                double distance = Juego.GetDistanceBetweenPoints2D(pt, pt1);
                // daño is drawn once per command, so every shot or bomb in one volley does the
                // same damage.
                int daño;
                if (Session.GetRoleplay().AvionEquipado.Ataque == "metralletas") {
                    // Machine guns hit only players in a plane. A target on foot gets a miss
                    // message, and the early return spends no bullets and starts no cooldown.
                    if (Usuario.GetRoleplay().AvionEquipado == null) {
                        Juego.Chat(Session, "*disparo sus metralletas en contra de " + Usuario.GetHabbo().Username + " pero fallo*", 3);
                        return;
                    }
                    // Random.Next excludes its upper bound, so damage is 1 to 6.
                    daño = new Random().Next(1, 7);
                    // Up to six shots, one bullet each. Example: daño 4 against Estado 10 leaves
                    // 6, then 2; the third shot would drop below 1, so the plane is destroyed and
                    // i = 7 ends the loop after three bullets.
                    for (int i = 1; i <= 6; i++) {
                        if (Session.GetRoleplay().AvionEquipado.Balas < 1) {
                            Session.SendWhisper("Se te terminaron las balas de las metralletas.", 1);
                            break;
                        }
                        // An out-of-range shot still spends its bullet, because the decrement
                        // comes after this if.
                        if (distance <= 6) {
                            if (Usuario.GetRoleplay().AvionEquipado.Estado - daño < 1) {
                                Juego.Chat(Session,
                                    "*disparo las metralletas de su avion contra " + Usuario.GetHabbo().Username +
                                    " destruyendo su avion*", 3);
                                // Destroying the plane grounds the target: condition goes to 0,
                                // Volando is cleared, the plane reference is dropped and the
                                // avatar effect is reset to 0.
                                Usuario.GetRoleplay().AvionEquipado.Estado = 0;
                                Usuario.GetRoleplay().Volando = false;
                                Usuario.GetRoleplay().AvionEquipado = null;
                                Usuario.GetHabbo().GetRoomUser().ApplyEffect(0);
                                i = 7;
                            }
                            else {
                                Juego.Chat(Session,
                                    "*disparo las metralletas de su avion contra " + Usuario.GetHabbo().Username +
                                    " causando de " + daño + " daño (" + Usuario.GetRoleplay().AvionEquipado.Estado +
                                    "/100)*", 3);
                                Usuario.GetRoleplay().AvionEquipado.Estado -= daño;
                            }
                        }
                        else {
                            Juego.Chat(Session,
                                "*disparo las metralletas de su avion contra " + Usuario.GetHabbo().Username +
                                " pero fallo*", 3);
                        }

                        Session.GetRoleplay().AvionEquipado.Balas -= 1;
                    }
                }
                else if (Session.GetRoleplay().AvionEquipado.Ataque == "misiles") {
                    // Like the machine guns, missiles hit only a target that is flying, and a miss
                    // returns before any missiles are spent or any cooldown starts.
                    if (Usuario.GetRoleplay().AvionEquipado == null) {
                        Juego.Chat(Session, "*disparo sus misiles en contra de " + Usuario.GetHabbo().Username + " pero fallo*", 3);
                        return;
                    }
                    // Each volley deals 9 to 50 damage.
                    daño = new Random().Next(9, 51);
                    // Each volley uses two missiles.
                    if (Session.GetRoleplay().AvionEquipado.Misiles >= 2) {
                        // Out of range, no message is posted and no missiles are spent.
                        if (distance <= 8) {
                            if (Usuario.GetRoleplay().AvionEquipado.Estado - daño < 1) {
                                Juego.Chat(Session,
                                    "*disparo las dos misiles de su avion contra " + Usuario.GetHabbo().Username +
                                    " destruyendo su avion*", 3);
                                Usuario.GetRoleplay().AvionEquipado.Estado = 0;
                                Usuario.GetRoleplay().Volando = false;
                                Usuario.GetRoleplay().AvionEquipado = null;
                                Usuario.GetHabbo().GetRoomUser().ApplyEffect(0);
                            }
                            else {
                                Juego.Chat(Session,
                                    "*disparo dos misiles de su avion contra " + Usuario.GetHabbo().Username +
                                    " causando de " + daño + " daño (" + Usuario.GetRoleplay().AvionEquipado.Estado +
                                    "/100)*", 3);
                                Usuario.GetRoleplay().AvionEquipado.Estado -= daño;
                            }

                            // Two missiles are used per hit, whether or not the target's plane is
                            // destroyed.
                            Session.GetRoleplay().AvionEquipado.Misiles -= 2;
                        }
                    }
                    else
                        Session.SendWhisper("Se te terminaron los misiles.", 1);
                }
                else if (Session.GetRoleplay().AvionEquipado.Ataque == "bombas") {
                    // Bombs work the other way from the guns: they hit only players who are not in
                    // a plane.
                    if (Usuario.GetRoleplay().AvionEquipado != null) {
                        Juego.Chat(Session, "*lazon sus bombas en contra de " + Usuario.GetHabbo().Username + " pero fallo*", 3);
                        return;
                    }
                    // Each bomb deals 1 to 5 damage.
                    daño = new Random().Next(1, 6);

                    // Up to four bombs. The loop stops when the bay is empty or, after a kill,
                    // through i = 5.
                    for (int i = 1; i <= 4; i++) {
                        if (Session.GetRoleplay().AvionEquipado.Bombas < 1) {
                            Session.SendWhisper("Se te terminaron las bombas en la compuerta.", 1);
                            break;
                        }

                        // Damage goes to the first layer that still holds: patrol car or SWAT
                        // truck armour, then valuables-truck armour, then personal protection, and
                        // life only when none are left.
                        if (distance <= 3) {
                            // Mensaje is shared across loop passes, so it is cleared before each
                            // bomb.
                            Mensaje.Clear();
                            Mensaje.Append("*disparo una bomba en contra de " + Usuario.GetHabbo().Username);
                            // When a bomb leaves less than 1 armour, the vehicle is removed.
                            // Patrulla, CamionSwat and fast walking are switched off, and the
                            // shooter gains 10 experience.
                            if ((Usuario.GetRoleplay().Patrulla || Usuario.GetRoleplay().CamionSwat) &&
                                Usuario.GetRoleplay().ProteccionAuto > 0) {
                                if (Usuario.GetRoleplay().ProteccionAuto - daño < 1) {
                                    Usuario.GetRoleplay().ProteccionAuto = 0;
                                    Mensaje.Append(", dejandolo sin patrulla*");
                                    NivelesRol.darExperiencia(Session, 10);
                                    Usuario.GetRoleplay().Patrulla = false;
                                    Usuario.GetRoleplay().CamionSwat = false;
                                    Usuario.GetHabbo().GetRoomUser().FastWalking = false;
                                }
                                else {
                                    Usuario.GetRoleplay().ProteccionAuto -= daño;
                                    Mensaje.Append(", causando " + daño + " de daño al auto (" + Usuario.GetRoleplay().ProteccionAuto + ")*");
                                    Session.GetRoleplay().ActualizarEstadisticas(Session, Usuario);
                                    NivelesRol.darExperiencia(Session, 1);
                                }
                            }
                            else if (Usuario.GetRoleplay().CamionValores && Usuario.GetRoleplay().ProteccionAuto > 0) {
                                if (Usuario.GetRoleplay().ProteccionAuto - daño < 1) {
                                    // When the truck's armour breaks, the cargo named by
                                    // ValoresCarga is paid to the shooter. A null cargo skips the
                                    // payout, but the truck is still destroyed below.
                                    EstructuraCarga Carga = PlusEnvironment.GetGame()
                                        .ObCargasAdministrador()
                                        .ObtenerCarga(Usuario.GetRoleplay().ValoresCarga);
                                    if (Carga != null) {
                                        if (Carga.Creditos > 0) {
                                            Session.GetHabbo().Credits = Session.GetHabbo().Credits += Carga.Creditos;
                                            Session.SendPacket(
                                                new CreditBalanceComposer(Session
                                                    .GetHabbo().Credits));
                                        }

                                        if (Carga.Duckets > 0) {
                                            Session.GetHabbo().Duckets += Carga.Duckets;
                                            Session.SendPacket(
                                                new HabboActivityPointNotificationComposer(
                                                    Session.GetHabbo().Duckets, Carga.Duckets));
                                        }

                                        if (Carga.Diamantes > 0) {
                                            // Diamonds use the same activity-points composer as
                                            // duckets, with type 5.
                                            Session.GetHabbo().Diamonds += Carga.Diamantes;
                                            Session.SendPacket(
                                                new HabboActivityPointNotificationComposer(
                                                    Session.GetHabbo().Diamonds, Carga.Diamantes, 5));
                                        }

                                        if (Carga.Furni > 0) {
                                            ItemData BaseItem = null;
                                            // Carga.Furni is an item id. One item is created for
                                            // the shooter, added to their inventory and announced
                                            // with the three furni-list packets.
                                            if (PlusEnvironment.GetGame().GetItemManager().GetItem(Carga.Furni,
                                                out BaseItem)) {
                                                Item item = ItemFactory.CreateSingleItem(BaseItem,
                                                    Session.GetHabbo(), "", "", Carga.Furni);
                                                if (item != null) {
                                                    Session.GetHabbo().GetInventoryComponent().TryAddItem(item);
                                                    Session.SendPacket(new FurniListNotificationComposer(item.Id, 1));
                                                    Session.SendPacket(new FurniListAddComposer(item));
                                                    Session.SendPacket(new FurniListUpdateComposer());
                                                }
                                            }
                                        }

                                        Juego.Chat(Session,
                                            "*logro robar el camion de valores y tomo la carga de " +
                                            Carga.CargaNombre + "*", 7);
                                        Session.SendWhisper("Tomaste " + Carga.Creditos + " billetes, " +
                                                            Carga.Duckets + " duckets y " + Carga.Diamantes +
                                                            " del robo.");
                                        // Broadcasts the robbery through the client manager's CNN
                                        // channel.
                                        PlusEnvironment.GetGame().GetClientManager().CNN(Session, true,
                                            "El camion de valores que transportaba " + Carga.CargaNombre +
                                            " acaba de ser robado por " + Session.GetHabbo().Username + ".");
                                    }

                                    Mensaje.Append(", destrozando el camion de valores*");
                                    // Clears every valuables-truck field on the target, so they no
                                    // longer carry cargo, a timer or a load id.
                                    Usuario.GetRoleplay().ProteccionAuto = 0;
                                    Usuario.GetRoleplay().CamionValores = false;
                                    Usuario.GetRoleplay().CamionCarga = false;
                                    Usuario.GetRoleplay().ValoresTiempo = 0;
                                    Usuario.GetRoleplay().ValoresCarga = 0;
                                    Usuario.GetHabbo().GetRoomUser().FastWalking = false;
                                    // The avatar effect returns to the equipped weapon's effect,
                                    // or to 0 if no weapon is equipped.
                                    if (Usuario.GetRoleplay().ArmaEquipada != null)
                                        Target.ApplyEffect(Usuario.GetRoleplay().ArmaEquipada.Efecto);
                                    else
                                        Target.ApplyEffect(0);
                                    Usuario.SendWhisper("Perdiste la carga.");
                                    NivelesRol.darExperiencia(Session, 20);
                                }
                                else {
                                    Usuario.GetRoleplay().ProteccionAuto -= daño;
                                    Mensaje.Append(", causando " + daño + " de daño al camion de valores (" +
                                                   Usuario.GetRoleplay().ProteccionAuto + ")*");
                                    Session.GetRoleplay().ActualizarEstadisticas(Session, Usuario);
                                    NivelesRol.darExperiencia(Session, 1);
                                }
                            }
                            else if (Usuario.GetRoleplay().Proteccion > 0) {
                                // Example: Proteccion 3 and daño 4 gives 3 - 4 = -1, which is
                                // below 1, so protection is set to 0 instead of going negative.
                                if (Usuario.GetRoleplay().Proteccion - daño < 1) {
                                    Usuario.GetRoleplay().Proteccion = 0;
                                    Mensaje.Append(", dejandolo sin proteccion*");
                                    Session.GetRoleplay().ActualizarEstadisticas(Session, Usuario);
                                    NivelesRol.darExperiencia(Session, 1);
                                    Juego.Chat(Session, Mensaje.ToString(), 3);
                                }
                                else {
                                    Usuario.GetRoleplay().Proteccion -= daño;
                                    Mensaje.Append(", causando " + daño + " de daño a su proteccion (" +
                                                   Usuario.GetRoleplay().Proteccion + ")*");
                                    Session.GetRoleplay().ActualizarEstadisticas(Session, Usuario);
                                    NivelesRol.darExperiencia(Session, 1);
                                    Juego.Chat(Session, Mensaje.ToString(), 3);
                                }
                            }
                            else if (Usuario.GetRoleplay().Vida - daño < 1) {
                                // The weapon goes back to storage before death.
                                if (Usuario.GetRoleplay().ArmaEquipada != null) {
                                    Usuario.GetRoleplay().GuardarArmas(Usuario.GetRoleplay().ArmaEquipada);
                                    Usuario.GetRoleplay().ArmaEquipada = null;
                                }

                                // The car loses 10 condition, is saved and is parked. Rooms whose
                                // description lacks ciudad pass the extra arguments to Estacionar.
                                if (Usuario.GetRoleplay().AutoEquipado != null) {
                                    Usuario.GetRoleplay().AutoEquipado.Estado -= 10;
                                    Usuario.GetRoleplay().GuardarAutos(Usuario.GetRoleplay().AutoEquipado);
                                    if (Usuario.GetHabbo().CurrentRoom.Description.Contains("ciudad"))
                                        Juego.Estacionar(Usuario, Usuario.GetHabbo().GetRoomUser(),
                                            Usuario.GetHabbo().CurrentRoom);
                                    else
                                        Juego.Estacionar(Usuario, Usuario.GetHabbo().GetRoomUser(),
                                            Usuario.GetHabbo().CurrentRoom, "", false);
                                }

                                // Ongoing actions end before the bounty payout, the pet cleanup
                                // and RobarUsuario.
                                Usuario.GetRoleplay().TerminarAcciones();
                                if (Usuario.GetRoleplay().Recompensa) Usuario.GetRoleplay().DarRecompensa(Session);
                                // A pet out with the target goes back into their inventory. Walk,
                                // attack and target state are cleared, the bot is removed from the
                                // room and the pet list is sent to the target.
                                if (Usuario.GetHabbo().GetRoomUser().Mascota != null) {
                                    Usuario.GetHabbo().GetRoomUser().Mascota.PetData.RoomId = 0;
                                    Usuario.GetHabbo().GetRoomUser().Mascota.PetData.PlacedInRoom = false;
                                    if (Usuario.GetHabbo().GetRoomUser().Mascota.PetData.Paseo ||
                                        Usuario.GetHabbo().GetRoomUser().Mascota.PetData.Atacando ||
                                        Usuario.GetHabbo().GetRoomUser().Mascota.PetData.Objetivo != null) {
                                        Usuario.GetHabbo().GetRoomUser().Mascota.PetData.Paseo = false;
                                        Usuario.GetHabbo().GetRoomUser().Mascota.PetData.Atacando = false;
                                        Usuario.GetHabbo().GetRoomUser().Mascota.PetData.Objetivo = null;
                                    }

                                    Usuario.GetHabbo().GetInventoryComponent().TryAddPet(
                                        Usuario.GetHabbo().GetRoomUser().Mascota.PetData);
                                    Usuario.GetHabbo().CurrentRoom.GetRoomUserManager()
                                        .RemoveBot(Usuario.GetHabbo().GetRoomUser().Mascota.VirtualId, false);
                                    Usuario.SendPacket(
                                        new PetInventoryComposer(Usuario.GetHabbo().GetInventoryComponent()
                                            .GetPets()));
                                    Usuario.GetHabbo().GetRoomUser().Mascota = null;
                                }

                                // The robbery runs before Vida is zeroed and Muerto is set.
                                Session.GetRoleplay().RobarUsuario(Usuario);
                                Usuario.GetRoleplay().Vida = 0;
                                Usuario.GetRoleplay().Muerto = true;
                                Usuario.GetHabbo().Effects().ApplyEffect(0);


                                // If at least one paramedic is listed, the body stays in the room,
                                // frozen and lying down, for the ambulance. Otherwise the target
                                // is sent straight to the hospital room with Paramedico set.
                                if (Juego.EmpParamedico.Count >= 1 && Usuario.GetHabbo().GetRoomUser() != null) {
                                    Usuario.GetHabbo().GetRoomUser().Frozen = true;
                                    Usuario.GetHabbo().GetRoomUser().CanWalk = false;
                                    Usuario.GetHabbo().GetRoomUser().ClearMovement(true);
                                    // The lay status is set only at an even body rotation, so an
                                    // odd rotation is first turned back by one. In both cases Z
                                    // drops by 0.35 and UpdateNeeded asks for the new pose to be
                                    // sent.
                                    if (Usuario.GetHabbo().GetRoomUser().RotBody % 2 == 0) {
                                        try {
                                            Usuario.GetHabbo().GetRoomUser().Statusses.Add("lay", "1.0 null");
                                            Usuario.GetHabbo().GetRoomUser().Z -= 0.35;
                                            Usuario.GetHabbo().GetRoomUser().isLying = true;
                                            Usuario.GetHabbo().GetRoomUser().UpdateNeeded = true;
                                        }
                                        catch {
                                            // ignored
                                        }
                                    }
                                    else {
                                        Usuario.GetHabbo().GetRoomUser().RotBody--;
                                        Usuario.GetHabbo().GetRoomUser().Statusses.Add("lay", "1.0 null");
                                        Usuario.GetHabbo().GetRoomUser().Z -= 0.35;
                                        Usuario.GetHabbo().GetRoomUser().isLying = true;
                                        Usuario.GetHabbo().GetRoomUser().UpdateNeeded = true;
                                    }

                                    // The body waits for a paramedic, as after any other death.
                                    Usuario.GetRoleplay().MuerteTiempo = 1;
                                    // Starts the timer named ambulancia and reports the death on
                                    // the hospital radio with the room id where the body lies.
                                    Usuario.GetRoleplay().AdmTiempos.CrearTiempo("ambulancia", 1000, false);
                                    PlusEnvironment.GetGame().GetClientManager().RadioHospital(Session, true,
                                        Usuario.GetHabbo().Username + " acaba de ser reportado como muerto en la sala " +
                                        Usuario.GetHabbo().CurrentRoomId);
                                }
                                else {
                                    Usuario.GetRoleplay().Paramedico = true;
                                    Juego.EnviarUsuario(Usuario, Juego.SalaHospital);
                                }

                                // A shooter in a mafia earns 10 mafia experience, one kill and 5
                                // points; the victim's mafia records a death.
                                if (Session.GetRoleplay().MiMafia != null) {
                                    NivelesRol.darExperienciaMafia(Session, 10);
                                    Session.GetRoleplay().MiMafia.Asesinatos += 1;
                                    Session.GetRoleplay().MiMafia.Puntos += 5;
                                    Mafias.ActualizarEstadisticas(Session);
                                }

                                if (Usuario.GetRoleplay().MiMafia != null) {
                                    Usuario.GetRoleplay().MiMafia.Muertes += 1;
                                    Mafias.ActualizarEstadisticas(Usuario);
                                }

                                Mensaje.Append(", matandolo*");
                                // A kill is posted on channel 10 instead of the usual 3.
                                canal = 10;
                                // The kill is recorded in the movement log, in achievements and in
                                // both players' lifetime and weekly statistics.
                                Juego.InsertarMovimiento(Session.GetHabbo().Id, Usuario.GetHabbo().Id, 1);
                                PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session,
                                    "ACH_Asesinatos", 1);
                                PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Usuario,
                                    "ACH_Muertes", 1);
                                Session.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.Asesinatos, 1);
                                Session.GetRoleplay().AgregarSemanal(Rol.TipoSemanales.Asesinatos, 1);
                                Usuario.GetRoleplay().AgregarSemanal(Rol.TipoSemanales.Muertes, 1);
                                Usuario.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.Muertes, 1);
                                NivelesRol.darExperiencia(Session, 10);
                                Juego.Chat(Session, Mensaje.ToString(), canal);
                                // i = 5 ends the bomb loop after this pass, so a dead target takes
                                // no more bombs; this bomb is still counted below.
                                i = 5;
                                Usuario.SendNotification("Fuiste asesinado por " + Session.GetHabbo().Username);
                            }
                            else {
                                // A hit that leaves life at 1 or more only lowers Vida, and the
                                // message shows it against VidaMaxima.
                                Usuario.GetRoleplay().Vida -= daño;
                                Mensaje.Append(", causando " + daño + " de daño (" + Usuario.GetRoleplay().Vida + "/" +
                                               Usuario.GetRoleplay().VidaMaxima + ")*");
                                Session.GetRoleplay().ActualizarEstadisticas(Session, Usuario);
                                NivelesRol.darExperiencia(Session, 1);
                                // Posted like the protection hits, so the room sees the bomb.
                                Juego.Chat(Session, Mensaje.ToString(), 3);
                            }
                        }
                        else {
                            Juego.Chat(Session, "*disparo las metralletas de su avion contra " + Usuario.GetHabbo().Username + " pero fallo*", 3);
                        }

                        // Each pass spends one bomb, hit or miss.
                        Session.GetRoleplay().AvionEquipado.Bombas -= 1;
                    }
                }

                // The 15-count cooldown is armed only here, after an attack branch has run; every
                // early return above leaves it untouched. CheckingMultiCooldown is raised together
                // with the count.
                Session.GetRoleplay().MultiplesColisiones["avion_disparar"] = 15;
                Session.GetRoleplay().CheckingMultiCooldown = true;
            }
        }
    }
}
