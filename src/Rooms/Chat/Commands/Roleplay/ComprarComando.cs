/*
 * Accepts whichever pending offer matches the player's UltimaOferta and carries it out: buying a
 * drug, medicine, protection, car, plane or weapon, forming or ending a relationship with another
 * online player, or joining a mafia read from the rol_mafias table. Execute first applies a
 * cooldown kept in the MultiplesColisiones dictionary under "aceptar". It then rejects players who
 * are restrained, dead or on duty, and runs the one branch chosen by an offer flag together with
 * UltimaOferta. Successful branches reset UltimaOferta to Ninguna. Paths that reach the end of
 * Execute add 15 achievement points and restart the cooldown, while early returns skip both.
 */
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Database.Interfaces;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Users;
using Plus.Sockets;
using Plus.Sockets.Eventos;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay {
    internal class ComprarComando : IChatCommand {
        public string PermissionRequired => "comando_ventas_comprar";

        public string Parameters => "";

        public string Description => "Aceptar una oferta.";

        /// <summary>
        /// Room and Params are not read here; all state comes from Session.GetRoleplay() and
        /// Session.GetHabbo().
        /// </summary>
        public void Execute(GameClient Session, Room Room, string[] Params) {
            // The cooldown entry is created with 0 on first use, so the lookup below cannot fail
            // on a missing key.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("aceptar")) {
                Session.GetRoleplay().MultiplesColisiones.Add("aceptar", 0);
            }

            // A positive value means the cooldown set to 10 at the end of an earlier call has not
            // run down yet, and the whisper shows what remains of those 10.
            if (Session.GetRoleplay().MultiplesColisiones["aceptar"] > 0) {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["aceptar"] + "/10]", 1);
                return;
            }

            // && binds tighter than ||, so an arrest blocks only when neither Motin nor Fugado is
            // set, while being frozen, handcuffed or dead blocks on its own. For example,
            // Arrestado true with Fugado true passes this check.
            if (Session.GetRoleplay().Arrestado && !Session.GetRoleplay().Motin && !Session.GetRoleplay().Fugado
                || Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Esposado || Session.GetRoleplay().Muerto) {
                Session.SendWhisper("No puedes hacer esto ahora.", 1);
                return;
            }

            // Any active job or work vehicle blocks every kind of acceptance, including
            // relationship and mafia offers.
            if (Session.GetRoleplay().Trabajando || Session.GetRoleplay().Ambulancia || Session.GetRoleplay().Patrulla || Session.GetRoleplay().PatrullaTransito || Session.GetRoleplay().CamionSwat || Session.GetRoleplay().CamionValores) {
                Session.SendWhisper("No puedes hacer esto mientras trabajas.", 1);
                return;
            }

            // Each branch needs both its own offer flag or value and UltimaOferta naming that
            // type, so only the most recent offer can be accepted and an older flag that is still
            // set is ignored.
            if (Session.GetRoleplay().OfertaDroga && Session.GetRoleplay().UltimaOferta == Rol.TipoOferta.Droga) {
                // Rejects when the stock is already 100 or more, so one more unit never lifts it
                // past 100. For example, holding 99 gives 100 and passes, but holding 100 is
                // refused.
                if (Session.GetRoleplay().MisObjetos(Session.GetRoleplay().DrogaOferta) >= 100 ||
                    Session.GetRoleplay().MisObjetos(Session.GetRoleplay().DrogaOferta) + 1 > 100) {
                    Session.SendWhisper("Ya tienes el maximo de esta droga en el inventario.", 1);
                    return;
                }

                // The price comes from PrecioObjeto for the offered item, not from the offer
                // itself.
                var precio = Session.GetRoleplay().PrecioObjeto(Session.GetRoleplay().DrogaOferta);

                // Credits are taken before the item is added and before ActualizarCreditos runs.
                // On a shortage nothing changes and the branch falls through to the cooldown at
                // the end of Execute.
                if (Session.GetHabbo().Credits >= precio) {
                    Session.GetHabbo().Credits -= precio;
                    Juego.Chat(Session, "*acepto la oferta y compro " + Session.GetRoleplay().DrogaOferta + "*");
                    Session.GetRoleplay().AgregarObjeto(Session.GetRoleplay().DrogaOferta, 1);
                    Session.GetRoleplay().ActualizarCreditos();
                    PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session, "ACH_Compras", 1);
                    Session.GetRoleplay().UltimaOferta = Rol.TipoOferta.Ninguna;
                } else {
                    Session.SendWhisper("No tienes el dinero suficiente para comprar esto ($" + precio + ")", 1);
                }
            } else if (Session.GetRoleplay().OfertaMedicina && Session.GetRoleplay().UltimaOferta == Rol.TipoOferta.Medicina) {
                // Medicine offers can only be taken inside Juego.SalaFarmacia; anywhere else the
                // command returns before the cooldown is set.
                if (Session.GetHabbo().CurrentRoomId != Juego.SalaFarmacia) {
                    Session.SendWhisper("No te encuentras en la farmacia.", 0);
                    return;
                }

                // The same 100-unit cap as the drug branch, applied to MedicinaOferta.
                if (Session.GetRoleplay().MisObjetos(Session.GetRoleplay().MedicinaOferta) >= 100 ||
                    Session.GetRoleplay().MisObjetos(Session.GetRoleplay().MedicinaOferta) + 1 > 100) {
                    Session.SendWhisper("Ya tienes el maximo de esta medicina en el inventario.", 1);
                    return;
                }

                var precio = Session.GetRoleplay().PrecioObjeto(Session.GetRoleplay().MedicinaOferta);

                if (Session.GetHabbo().Credits >= precio) {
                    Session.GetHabbo().Credits -= precio;
                    Juego.Chat(Session, "*acepto la oferta y compro " + Session.GetRoleplay().MedicinaOferta + "*");
                    Session.GetRoleplay().AgregarObjeto(Session.GetRoleplay().MedicinaOferta, 1);
                    Session.GetRoleplay().ActualizarCreditos();
                    PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session, "ACH_Compras", 1);
                    Session.GetRoleplay().UltimaOferta = Rol.TipoOferta.Ninguna;
                } else {
                    Session.SendWhisper("No tienes el dinero suficiente para comprar esto ($" + precio + ")", 1);
                }
            } else if (Session.GetRoleplay().OfertaRelacion != 0 && Session.GetRoleplay().UltimaOferta == Rol.TipoOferta.Novios) {
                // Forming a couple requires the accepting player to have RelacionId 0, and
                // OfertaRelacion holds the offerer's user id, which is used for the lookup below.
                if (Session.GetRoleplay().RelacionId == 0) {
                    var OtherSession =
                        PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(Session.GetRoleplay().OfertaRelacion);

                    // The offerer must be online, in the same room and unattached, and each
                    // failure returns before the cooldown.
                    if (OtherSession == null) {
                        Session.SendWhisper("No se encontro el usuario o esta desconectado.", 1);
                        return;
                    }

                    if (OtherSession.GetHabbo().CurrentRoomId != Session.GetHabbo().CurrentRoomId) {
                        Session.SendWhisper("No te encuentras en la misma sala que el usuario.", 1);
                        return;
                    }

                    if (OtherSession.GetRoleplay().RelacionId != 0) {
                        Session.SendWhisper("El usuario ya tiene una relación actualmente.", 1);
                        return;
                    }

                    Juego.Chat(Session, "*acepto y ahora es novi@ de " + OtherSession.GetHabbo().Username + "*");
                    // Both players point at each other through RelacionId, and TipoRelacion 1
                    // marks a couple on both sides. Only the accepting side's OfertaRelacion is
                    // cleared.
                    Session.GetRoleplay().RelacionId = OtherSession.GetHabbo().Id;
                    OtherSession.GetRoleplay().RelacionId = Session.GetHabbo().Id;
                    Session.GetRoleplay().TipoRelacion = 1;
                    OtherSession.GetRoleplay().TipoRelacion = 1;
                    Session.GetRoleplay().OfertaRelacion = 0;
                    Session.GetRoleplay().UltimaOferta = Rol.TipoOferta.Ninguna;
                } else
                    Session.SendWhisper("Al parecer ya tienes una relación, elimina la actual antes de comenzar una nueva.", 1);
            } else if (Session.GetRoleplay().OfertaRelacion != 0 && Session.GetRoleplay().UltimaOferta == Rol.TipoOferta.Matrimonio) {
                if (Session.GetRoleplay().RelacionId == 0) {
                    var OtherSession =
                        PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(Session.GetRoleplay().OfertaRelacion);

                    if (OtherSession == null) {
                        Session.SendWhisper("No se encontro el usuario o esta desconectado.", 1);
                        return;
                    }

                    if (OtherSession.GetHabbo().CurrentRoomId != Session.GetHabbo().CurrentRoomId) {
                        Session.SendWhisper("No te encuentras en la misma sala que el usuario.", 1);
                        return;
                    }

                    if (OtherSession.GetRoleplay().RelacionId != 0) {
                        Session.SendWhisper("El usuario ya tiene una relación actualmente.", 1);
                        return;
                    }

                    // The offerer was already confirmed to be in the same room, so passing this
                    // check places both players in Juego.SalaIglesia.
                    if (Session.GetHabbo().CurrentRoomId != Juego.SalaIglesia) {
                        Session.SendWhisper("Debes estar en la iglesia para hacer esto.", 1);
                        return;
                    }

                    Juego.Chat(Session, "*acepto y ahora es espos@ de " + OtherSession.GetHabbo().Username + "*");
                    Session.GetRoleplay().RelacionId = OtherSession.GetHabbo().Id;
                    OtherSession.GetRoleplay().RelacionId = Session.GetHabbo().Id;
                    // TipoRelacion 2 marks a marriage, written on both sides with the same two-way
                    // RelacionId link as a couple.
                    Session.GetRoleplay().TipoRelacion = 2;
                    OtherSession.GetRoleplay().TipoRelacion = 2;
                    Session.GetRoleplay().OfertaRelacion = 0;
                    Session.GetRoleplay().UltimaOferta = Rol.TipoOferta.Ninguna;
                } else
                    Session.SendWhisper("Al parecer ya tienes una relación, elimina la actual antes de comenzar una nueva.", 1);
            } else if (Session.GetRoleplay().OfertaRelacion != 0 && Session.GetRoleplay().UltimaOferta == Rol.TipoOferta.Divorcio) {
                // A divorce is the reverse case: the accepting player must currently have a
                // relationship.
                if (Session.GetRoleplay().RelacionId != 0) {
                    var OtherSession =
                        PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(Session.GetRoleplay().OfertaRelacion);

                    if (OtherSession == null) {
                        Session.SendWhisper("No se encontro el usuario o esta desconectado.", 1);
                        return;
                    }

                    if (OtherSession.GetHabbo().CurrentRoomId != Session.GetHabbo().CurrentRoomId) {
                        Session.SendWhisper("No te encuentras en la misma sala que el usuario.", 1);
                        return;
                    }

                    // Because of the &&, the divorce goes ahead when either side's RelacionId
                    // names the other, and it is refused only when neither does.
                    if (Session.GetRoleplay().RelacionId != OtherSession.GetHabbo().Id &&
                        OtherSession.GetRoleplay().RelacionId != Session.GetHabbo().Id) {
                        Session.SendWhisper("El usuario y tu no tienen una relación actualmente.", 1);
                        return;
                    }

                    // As with the church check, the same-room check above means this requires both
                    // players to be in Juego.SalaCorte.
                    if (Session.GetHabbo().CurrentRoomId != Juego.SalaCorte) {
                        Session.SendWhisper("Debes estar en la corte para hacer esto.", 1);
                        return;
                    }
                    Juego.Chat(Session, "*acepto y finalizo el matrimonio con " + OtherSession.GetHabbo().Username + "*");
                    // Both sides go back to RelacionId 0 and TipoRelacion 0, and RelacionId 0 is
                    // the value the couple and marriage branches test for "no relationship".
                    Session.GetRoleplay().RelacionId = 0;
                    OtherSession.GetRoleplay().RelacionId = 0;
                    Session.GetRoleplay().TipoRelacion = 0;
                    OtherSession.GetRoleplay().TipoRelacion = 0;
                    Session.GetRoleplay().OfertaRelacion = 0;
                    Session.GetRoleplay().UltimaOferta = Rol.TipoOferta.Ninguna;
                } else
                    Session.SendWhisper("Al parecer no tienes una relación.", 1);
            } else if (Session.GetRoleplay().OfertaMafia != 0 && Session.GetRoleplay().UltimaOferta == Rol.TipoOferta.Mafia) {
                // Joining the mafia the player already belongs to is refused; when MiMafia is null
                // this check is skipped.
                if (Session.GetRoleplay().MiMafia != null) {
                    if (Session.GetRoleplay().OfertaMafia == Session.GetRoleplay().MiMafia.Id) {
                        Session.SendWhisper("Ya eres miembro de esta mafia.", 0);
                        return;
                    }
                }
                // The mafia row is read by id through a bound parameter. If no row exists the
                // command returns, leaving MafiaPuesto and the offer unchanged.
                using (var dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor()) {
                    dbClient.SetQuery("SELECT * FROM rol_mafias WHERE id = @mafia");
                    dbClient.AddParameter("mafia", Session.GetRoleplay().OfertaMafia);
                    var Fila = dbClient.GetRow();
                    if (Fila != null) {
                        // MiMafia is replaced by what CargarMafia builds from the row, with 1 as
                        // its second argument, and GuardarEstadoEmpleo is called before the rank
                        // below changes.
                        Session.GetRoleplay().MiMafia = Session.GetRoleplay().CargarMafia(Fila, 1);
                        Session.GetRoleplay().GuardarEstadoEmpleo();
                    } else {
                        Session.SendWhisper("No se encontro la mafia.", 1);
                        return;
                    }
                }
                // The rank and the cleared offer are saved only once the row was found, and the
                // message below reads the newly loaded MiMafia.Nombre.
                Session.GetRoleplay().MafiaPuesto = 1;
                // GuardarEstadoMafia is called after MafiaPuesto is set to 1, so it runs with the
                // new rank.
                Session.GetRoleplay().GuardarEstadoMafia();
                Session.GetRoleplay().OfertaMafia = 0;
                Juego.Chat(Session, "*se unio a la mafia " + Session.GetRoleplay().MiMafia.Nombre + "*");
                Session.GetRoleplay().UltimaOferta = Rol.TipoOferta.Ninguna;
            } else if (Session.GetRoleplay().OfertaProteccion && Session.GetRoleplay().UltimaOferta == Rol.TipoOferta.Proteccion) {
                // The protection price also comes from PrecioObjeto, and this branch has no
                // inventory cap.
                int Costo = Session.GetRoleplay().PrecioObjeto(Rol.ObjetoMochila.Protecciones);

                if (Session.GetHabbo().Credits >= Costo) {
                    Juego.Chat(Session, "*compro una proteccion por $" + Costo + "*");
                    Session.GetRoleplay().AgregarObjeto(Rol.ObjetoMochila.Protecciones, 1);
                    Session.GetHabbo().Credits -= Costo;
                    Session.GetRoleplay().ActualizarCreditos();
                    Session.GetRoleplay().OfertaProteccion = false;
                    Session.GetRoleplay().UltimaOferta = Rol.TipoOferta.Ninguna;
                    PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session, "ACH_Compras", 1);
                } else {
                    Session.SendWhisper("No tienes el dinero suficiente para la compra de una proteccion.", 1);
                    // On a shortage the offer flag is cleared and the method returns, so unlike
                    // the drug and medicine branches this failure skips the cooldown.
                    Session.GetRoleplay().OfertaProteccion = false;
                    return;
                }
            } else if (Session.GetRoleplay().OfertaAuto != null && Session.GetRoleplay().UltimaOferta == Rol.TipoOferta.Autos) {
                // Cars are handed over only in Juego.SalaAutomotriz and only while the player is
                // not driving.
                if (Session.GetHabbo().CurrentRoomId != Juego.SalaAutomotriz) {
                    Session.SendWhisper("Dirigete a la tienda de automoviles para la entrega de tu auto.", 1);
                    return;
                }

                if (Session.GetRoleplay().Conduciendo) {
                    Session.SendWhisper("Para comprar un auto no debes estar conduciendo, estaciona tu auto por favor.", 1);
                    return;
                }

                // Ownership is matched by the Auto name, so a model already in ObAutos cannot be
                // bought again.
                foreach (var Auto in Session.GetRoleplay().ObAutos)
                    if (Auto.Auto == Session.GetRoleplay().OfertaAuto.Auto) {
                        Juego.Chat(Session, "*intento comprar un auto que ya había comprado anteriormente*");
                        return;
                    }

                // A failed balance check also drops the offer, so the player needs a new offer to
                // try again.
                if (Session.GetHabbo().Credits < Session.GetRoleplay().OfertaAuto.Costo) {
                    Session.SendWhisper("No tienes el dinero suficiente para la compra de este auto.", 1);
                    Session.GetRoleplay().OfertaAuto = null;
                    return;
                }

                Juego.Chat(Session, "*compro un " + Session.GetRoleplay().OfertaAuto.Auto + "*");
                // AgregarAuto runs before the credits are deducted, and the loop below then
                // searches ObAutos for the same name.
                Session.GetRoleplay().AgregarAuto(Session.GetRoleplay().OfertaAuto);
                Session.GetHabbo().Credits -= Session.GetRoleplay().OfertaAuto.Costo;
                Session.GetRoleplay().ActualizarCreditos();
                Juego.Chat(Session, "*firmando papeles de su nuevo automovil*");

                // A matching car puts the player behind the wheel: AutoEquipado and Garage are
                // set, Conduciendo becomes true, and the car's effect is applied to the room user.
                foreach (var Auto in Session.GetRoleplay().ObAutos) {
                    if (Auto.Auto == Session.GetRoleplay().OfertaAuto.Auto) {
                        Session.GetRoleplay().AutoEquipado = Auto;
                        Session.GetRoleplay().Conduciendo = true;
                        Session.GetRoleplay().GetRoomUser.ApplyEffect(Session.GetRoleplay().AutoEquipado.Efecto);
                        Session.GetRoleplay().Garage = Auto.AutoId;

                        ItemData itemData;

                        // If FurniId resolves to an item definition, one furni item is created for
                        // the player and added to the inventory. Three packets then tell the
                        // client about it: a new-item notification, the item itself and a list
                        // refresh.
                        if (PlusEnvironment.GetGame().GetItemManager().GetItem(Auto.FurniId, out itemData)) {
                            var verifyValues = ItemFactory.CreateSingleItem(itemData, Session.GetHabbo(), "", "", Auto.FurniId, 0, 0);

                            if (verifyValues != null) {
                                Session.GetHabbo().GetInventoryComponent().TryAddItem(verifyValues);
                                Session.SendPacket(new FurniListNotificationComposer(verifyValues.Id, 1));
                                Session.SendPacket(new FurniListAddComposer(verifyValues));
                                Session.SendPacket(new FurniListUpdateComposer());
                            }
                        }
                    }
                }

                Juego.Chat(Session, "*recibio su nuevo automovil*");
                Session.GetRoleplay().OfertaAuto = null;
                PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session, "ACH_Compras", 1);
                Session.GetRoleplay().UltimaOferta = Rol.TipoOferta.Ninguna;
                // With SocketsBarras on, the updated user statistics are sent over the web socket
                // to this user's id, prefixed with "estadisticas:".
                if (Session.GetRoleplay().SocketsBarras)
                        WebSockets.EnviarEventoID(
                            "estadisticas:" + EstadisticasUsuario.DevolverEstadisticasUsuario(Session), Session.GetHabbo().Id);
            } else if (Session.GetRoleplay().OfertaAvion != null && Session.GetRoleplay().UltimaOferta == Rol.TipoOferta.Aviones) {
                // Buying a plane needs the airport room and a player with no weapon equipped, no
                // car in use and no plane in use.
                if (Session.GetHabbo().CurrentRoomId != Juego.SalaAeropuerto) {
                    Session.SendWhisper("Dirigete al aeropuerto para la entrega de tu avion.", 1);
                    return;
                }

                if (Session.GetRoleplay().ArmaEquipada != null) {
                    Session.SendWhisper("Para comprar un avion no debes estar usando un arma, retirala por favor.", 1);
                    return;
                }

                if (Session.GetRoleplay().Conduciendo || Session.GetRoleplay().AutoEquipado != null) {
                    Session.SendWhisper("Para comprar un avion no debes estar conduciendo, estacionate por favor.", 1);
                    return;
                }

                if (Session.GetRoleplay().Volando || Session.GetRoleplay().AvionEquipado != null) {
                    Session.SendWhisper("Para comprar un avion no debes estar volando, aterriza por favor.", 1);
                    return;
                }

                // The same name-based ownership check as for cars, made against ObAviones.
                foreach (var Avion in Session.GetRoleplay().ObAviones)
                    if (Avion.Avion == Session.GetRoleplay().OfertaAvion.Avion) {
                        Juego.Chat(Session, "*intento comprar un avion que ya había comprado anteriormente*");
                        return;
                    }

                if (Session.GetHabbo().Credits < Session.GetRoleplay().OfertaAvion.Costo) {
                    Session.SendWhisper("No tienes el dinero suficiente para la compra de este avion.", 1);
                    Session.GetRoleplay().OfertaAvion = null;
                    return;
                }

                Juego.Chat(Session, "*compro un " + Session.GetRoleplay().OfertaAvion.Avion + "*");
                Session.GetRoleplay().AgregarAvion(Session.GetRoleplay().OfertaAvion);
                Session.GetHabbo().Credits -= Session.GetRoleplay().OfertaAvion.Costo;
                Session.GetRoleplay().ActualizarCreditos();
                Juego.Chat(Session, "*firmando papeles de su nuevo avion*");

                // A matching plane puts the player in flight: Hangar stores the plane's Avion
                // name, AvionEquipado is set and its effect is applied.
                foreach (var Avion in Session.GetRoleplay().ObAviones)
                    if (Avion.Avion == Session.GetRoleplay().OfertaAvion.Avion) {
                        Session.GetRoleplay().Hangar = Avion.Avion;
                        Session.GetRoleplay().AvionEquipado = Avion;
                        Session.GetRoleplay().Volando = true;
                        Session.GetRoleplay().GetRoomUser.ApplyEffect(Session.GetRoleplay().AvionEquipado.Efecto);
                    }

                Juego.Chat(Session, "*recibio su nuevo avion*");
                Session.GetRoleplay().OfertaAvion = null;
                PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session, "ACH_Compras", 1);
                Session.GetRoleplay().UltimaOferta = Rol.TipoOferta.Ninguna;
            } else if (Session.GetRoleplay().OfertaArma != null && Session.GetRoleplay().UltimaOferta == Rol.TipoOferta.Armas) {
                // Weapons require the armory room, no equipped weapon, no owned weapon of the same
                // name, and an offer whose SalaVenta equals the current room.
                if (Session.GetHabbo().CurrentRoomId != Juego.SalaArmeria) {
                    Session.SendWhisper("Dirigete a la armeria para la entrega de tu arma", 1);
                    return;
                }

                if (Session.GetRoleplay().ArmaEquipada != null) {
                    Session.SendWhisper("No puedes portar un arma mientras vas a comprar otra.", 1);
                    return;
                }

                foreach (var Arma in Session.GetRoleplay().ObArmas)
                    if (Arma.Arma == Session.GetRoleplay().OfertaArma.Arma) {
                        Juego.Chat(Session, "*intento comprar un arma que ya había comprado anteriormente*");
                        return;
                    }

                if (Session.GetRoleplay().OfertaArma.SalaVenta != Session.GetHabbo().CurrentRoomId) {
                    Session.SendWhisper("En este lugar no venden este articulo.", 0);
                    return;
                }

                // Both currencies are checked before either is touched, and if either falls short
                // the offer is dropped and nothing is charged.
                if (Session.GetHabbo().Credits < Session.GetRoleplay().OfertaArma.CostoCreditos ||
                    Session.GetHabbo().GOTWPoints < Session.GetRoleplay().OfertaArma.CostoRoles) {
                    Session.SendWhisper("No tienes el dinero suficiente para la compra de esta arma.", 1);
                    Session.GetRoleplay().OfertaArma = null;
                    return;
                }

                // Each currency is charged only when its cost is above zero. Credits go through
                // ActualizarCreditos, while GOTWPoints are reported with the new total, the
                // negated cost and 103; a cost of 5 sends -5.
                if (Session.GetRoleplay().OfertaArma.CostoCreditos > 0) {
                    Session.GetHabbo().Credits -= Session.GetRoleplay().OfertaArma.CostoCreditos;
                    Session.GetRoleplay().ActualizarCreditos();
                }

                if (Session.GetRoleplay().OfertaArma.CostoRoles > 0) {
                    Session.GetHabbo().GOTWPoints -= Session.GetRoleplay().OfertaArma.CostoRoles;
                    Session.SendPacket(new HabboActivityPointNotificationComposer(Session.GetHabbo().GOTWPoints,
                        0 - Session.GetRoleplay().OfertaArma.CostoRoles, 103));
                }

                // The offer is kept in ArmaComprada because OfertaArma is set to null below, while
                // the loop still needs the weapon's name.
                var ArmaComprada = Session.GetRoleplay().OfertaArma;
                Session.GetRoleplay().AgregarArma(Session.GetRoleplay().OfertaArma, true);
                Juego.Chat(Session, "*realiza el pago de " + Session.GetRoleplay().OfertaArma.Arma + "*");
                Session.GetRoleplay().OfertaArma = null;
                PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session, "ACH_Compras", 1);
                Session.GetRoleplay().UltimaOferta = Rol.TipoOferta.Ninguna;

                // The bought weapon is equipped at once, and its effect is applied only when the
                // player is not driving.
                foreach (var Arma in Session.GetRoleplay().ObArmas)
                    if (Arma.Arma == ArmaComprada.Arma) {
                        Session.GetRoleplay().ArmaEquipada = Arma;

                        if (!Session.GetRoleplay().Conduciendo) {
                            Session.GetHabbo().Effects().ApplyEffect(Session.GetRoleplay().ArmaEquipada.Efecto);
                        }

                        Juego.Chat(Session, "*recibe su " + Session.GetRoleplay().ArmaEquipada.Arma + "*");
                        if (Session.GetRoleplay().SocketsBarras)
                            Plus.Sockets.WebSockets.EnviarEventoID(
                                "estadisticas:" + EstadisticasUsuario.DevolverEstadisticasUsuario(Session), Session.GetHabbo().Id);
                    }
            } else
                Session.SendWhisper("No tienes ofertas actualmente.", 1);
            // This is reached by successful purchases, by failures that only whisper (such as too
            // little money for drugs or medicine, or an existing relationship) and by the no-offer
            // case. Setting the entry to 10 starts the cooldown checked at the top, and
            // CheckingMultiCooldown is set to true with it.
            Session.GetHabbo().GetStats().AchievementPoints += 15;
            Session.GetRoleplay().MultiplesColisiones["aceptar"] = 10;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
