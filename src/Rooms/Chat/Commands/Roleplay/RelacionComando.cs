/*
 * A chat command for relationships between players: proposing to date, proposing marriage, and
 * ending a relationship. A proposal does not create the relationship. It stores the proposer's id
 * in the target's OfertaRelacion and the kind in UltimaOferta, and the target is told to answer
 * with :aceptar. Ending a relationship clears RelacionId and TipoRelacion on both players when the
 * partner is online. When the partner is offline, it clears the partner's database row, found by
 * RelacionId, and then the caller's in-memory fields. Every path that reaches the end of the
 * switch, including an unknown relation word, adds 3 achievement points and starts a 15-unit
 * "relacion" cooldown. Early returns skip both.
 */
using System;
using System.Data;
using Plus.HabboHotel.GameClients;
using Plus.Utilities;
using static Plus.HabboHotel.Roleplay.Rol;
using Plus.Database.Interfaces;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class RelacionComando : IChatCommand
    {
        public string PermissionRequired
        { get { return "comando_relaciones_relacion"; } }

        public string Parameters
        { get { return "%relacion% %usuario%"; } }

        public string Description
        { get { return "Declarar amor o odio con una relacion."; } }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // When PoderCombatir returns false, the command ends silently, before argument or
            // cooldown checks.
            if (!Session.GetRoleplay().PoderCombatir())
                return;

            // Exactly three entries are required: the command word, the relation word and a
            // username, including for breakups.
            if (Params.Length != 3)
            {
                Session.SendWhisper("Uso del comando - :relacion %relacion% %usuario%", 1);
                return;
            }

            // The key is created at 0 so the indexer read below cannot throw.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("relacion"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("relacion", 0);
            }

            if (Session.GetRoleplay().MultiplesColisiones["relacion"] > 0)
            {
                // The remaining value is shown against 15, the amount set at the end of the
                // command.
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["relacion"] + "/15]", 1);
                return;
            }


            string Relacion = (Params.Length >= 1) ? Params[1] : "";

            if (string.IsNullOrEmpty(Relacion))
            {
                Session.SendWhisper("No se encontro el tipo de relacion.", 1);
                return;
            }

            GameClient TargetClient = null;

            // The relation word is lowercased; several spellings map to each branch, for example
            // "novio", "novia" and "novios".
            switch (Relacion.ToLower())
            {
                case "novios":
                case "novio":
                case "novia":
                    {
                        // The target must be connected; dating proposals have no room requirement.
                        TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Params[2]);
                        if (TargetClient == null)
                        {
                            Session.SendWhisper("No se encontro el usuario.", 1);
                            return;
                        }

                        // Self-proposals are detected by comparing usernames.
                        if (TargetClient.GetHabbo().Username == Session.GetHabbo().Username)
                        {
                            Session.SendWhisper("No puedes tener una relacion contigo mismo.", 1);
                            return;
                        }

                        // The target's Bloqueados list holds user ids; if it contains the caller's
                        // id, the proposal is refused.
                        if (TargetClient.GetRoleplay().Bloqueados.Contains(Session.GetHabbo().Id))
                        {
                            Session.SendWhisper("No puedes interactuar con este usuario.", 1);
                            return;
                        }

                        // A RelacionId above 0 means a partner is already recorded, so both
                        // players must be at 0 to continue.
                        if (Session.GetRoleplay().RelacionId > 0 || TargetClient.GetRoleplay().RelacionId > 0)
                        {
                            Session.SendWhisper("Tú o el usuario ya tienen una relación actualmente.", 1);
                            return;
                        }

                        // Only the emote text depends on whether both are in the same room; the
                        // offer is made either way.
                        if (Session.GetHabbo().CurrentRoomId != TargetClient.GetHabbo().CurrentRoomId)
                            Juego.Chat(Session, "*le manda un mensaje de texto a " + TargetClient.GetHabbo().Username + " pidiendo que sea su novi@*", 6);
                        else
                            Juego.Chat(Session, "*saca una rosa y le pide a " + TargetClient.GetHabbo().Username + " que sea su novi@*", 6);

                        // Any earlier pending offer on the target is overwritten, so only the
                        // latest proposer can be accepted.
                        TargetClient.GetRoleplay().OfertaRelacion = Session.GetHabbo().Id;
                        TargetClient.GetRoleplay().UltimaOferta = TipoOferta.Novios;
                        TargetClient.SendWhisper(Session.GetHabbo().Username + " esta pidiendo que seas su novi@, usa :aceptar para convertirte ahora en su novi@ o ignoral@.", 1);
                        break;
                    }
                case "esposo":
                case "esposa":
                case "esposos":
                case "matrimonio":
                    {
                        TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Params[2]);
                        if (TargetClient == null)
                        {
                            Session.SendWhisper("No se encontro el usuario.", 1);
                            return;
                        }

                        if (TargetClient.GetHabbo().Username == Session.GetHabbo().Username)
                        {
                            Session.SendWhisper("No puedes tener una relacion contigo mismo.", 1);
                            return;
                        }

                        if (TargetClient.GetRoleplay().Bloqueados.Contains(Session.GetHabbo().Id))
                        {
                            Session.SendWhisper("No puedes interactuar con este usuario.", 1);
                            return;
                        }

                        if (Session.GetRoleplay().RelacionId > 0 || TargetClient.GetRoleplay().RelacionId > 0)
                        {
                            Session.SendWhisper("Tú o el usuario ya tienen una relación actualmente.", 1);
                            return;
                        }

                        if (Session.GetRoleplay().RelacionId > 0 || TargetClient.GetRoleplay().RelacionId > 0)
                        {
                            Session.SendWhisper("Tú o el usuario ya tienen una relación actualmente.", 1);
                            return;
                        }

                        // Only the caller's room is compared with SalaIglesia; the target may be
                        // anywhere while online.
                        if (Session.GetHabbo().CurrentRoomId != Juego.SalaIglesia)
                        {
                            Session.SendWhisper("Necesitan estar en la iglesia para realizar esto.", 1);
                            return;
                        }

                        // The offer is stored before the emote, with the same overwrite effect as
                        // a dating proposal.
                        TargetClient.GetRoleplay().OfertaRelacion = Session.GetHabbo().Id;
                        TargetClient.GetRoleplay().UltimaOferta = TipoOferta.Matrimonio;
                        Juego.Chat(Session, "*saca un anillo, se pone de rodillas y le pide a " + TargetClient.GetHabbo().Username + " matrimonio*", 6);
                        TargetClient.SendWhisper(Session.GetHabbo().Username + " esta pidiendo tu mano, usa :aceptar para convertirte ahora en su espos@ o ignoral@.", 1);
                        break;
                    }
                case "divorcio":
                case "terminar":
                    {
                        // Ending a relationship branches on TipoRelacion: 1 has no room
                        // requirement, 2 needs the court or the church when the partner is online,
                        // and any other value is refused.
                        if (Session.GetRoleplay().TipoRelacion == 1)
                        {
                            TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Params[2]);
                            string Username = "";

                            if (TargetClient != null)
                            {
                                // The link must point both ways: the caller's RelacionId must be
                                // the target's id and the target's RelacionId must be the
                                // caller's.
                                if (Session.GetRoleplay().RelacionId != TargetClient.GetHabbo().Id || !(TargetClient.GetRoleplay().RelacionId == Session.GetHabbo().Id))
                                {
                                    Session.SendWhisper("No tienes ninguna relacion con este usuario.", 1);
                                    return;
                                }
                                TargetClient.GetRoleplay().RelacionId = 0;
                                TargetClient.GetRoleplay().TipoRelacion = 0;

                                Juego.Chat(Session, "decide terminar su relacion con " + TargetClient.GetHabbo().Username + "*", 6);
                                TargetClient.SendWhisper(Session.GetHabbo().Username + " termino contigo.", 1);
                            }
                            else
                            {
                                // With the partner offline, the partner's username is read from
                                // users by the stored RelacionId and compared with the typed name,
                                // ignoring case.
                                using (IQueryAdapter Mysql = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                                {
                                    Mysql.SetQuery("SELECT username FROM users WHERE id = @idjugador");
                                    Mysql.AddParameter("idjugador", Session.GetRoleplay().RelacionId);

                                    // An empty username means no user row was found for the
                                    // partner id; then, or when another name was typed, the
                                    // caller's relationship stays as it is.
                                    Username = Mysql.GetString();
                                    if (Username != "" && string.Equals(Username, Params[2], StringComparison.OrdinalIgnoreCase))
                                    {
                                        Juego.Chat(Session, "decide terminar su relacion con " + Username + "*", 6);
                                        // Only the partner's rol_usuarios row is updated here; for
                                        // the caller, the in-memory fields are cleared after this
                                        // block.
                                        Mysql.SetQuery("UPDATE rol_usuarios SET id_relacion = '0', relacion = '0' WHERE id = @jugadorid");
                                        Mysql.AddParameter("jugadorid", Session.GetRoleplay().RelacionId);
                                        Mysql.RunQuery();
                                    }
                                    else
                                    {
                                        Session.SendNotification("No se encontro el usuario");
                                        return;
                                    }
                                }
                            }
                            // These lines run after either path of type 1, so the caller ends with
                            // no relationship once the partner was matched.
                            Session.GetRoleplay().RelacionId = 0;
                            Session.GetRoleplay().TipoRelacion = 0;
                        }
                        else if (Session.GetRoleplay().TipoRelacion == 2)
                        {
                            TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Params[2]);
                            string Username = "";

                            if (TargetClient != null)
                            {
                                // Either SalaCorte or SalaIglesia satisfies this check, and it
                                // applies only when the partner is online.
                                if (Session.GetHabbo().CurrentRoomId != Juego.SalaCorte && Session.GetHabbo().CurrentRoomId != Juego.SalaIglesia)
                                {
                                    Session.SendWhisper("Necesitan estar en la corte para realizar esto.", 1);
                                    return;
                                }

                                // The same two-way check as for type 1 applies before a divorce.
                                if (Session.GetRoleplay().RelacionId != TargetClient.GetHabbo().Id || !(TargetClient.GetRoleplay().RelacionId == Session.GetHabbo().Id))
                                {
                                    Session.SendWhisper("No tienes ninguna relacion con este usuario.", 1);
                                    return;
                                }

                                TargetClient.GetRoleplay().RelacionId = 0;
                                TargetClient.GetRoleplay().TipoRelacion = 0;

                                Juego.Chat(Session, "se pone frente a " + TargetClient.GetHabbo().Username + " y le pide el divorcio*", 6);
                                Session.GetRoleplay().RelacionId = 0;
                                Session.GetRoleplay().TipoRelacion = 0;
                            }
                            else
                            {
                                using (IQueryAdapter Mysql = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                                {
                                    Mysql.SetQuery("SELECT username FROM users WHERE id = @idjugador");
                                    Mysql.AddParameter("idjugador", Session.GetRoleplay().RelacionId);

                                    // The offline path has no room check; it only needs the stored
                                    // partner id to resolve to the typed name.
                                    Username = Mysql.GetString();
                                    if (Username != "" && string.Equals(Username, Params[2], StringComparison.OrdinalIgnoreCase))
                                    {
                                        Juego.Chat(Session, "decide firmar su divorcio con " + Username + "*", 6);
                                        Mysql.SetQuery("UPDATE rol_usuarios SET id_relacion = '0', relacion = '0' WHERE id = @jugadorid");
                                        Mysql.AddParameter("jugadorid", Session.GetRoleplay().RelacionId);
                                        Mysql.RunQuery();
                                    }
                                    else
                                    {
                                        Session.SendNotification("No se encontro el usuario");
                                        return;
                                    }
                                }
                                // The caller's fields are cleared inside each branch here, because
                                // the online path already did so before the divorce emote.
                                Session.GetRoleplay().RelacionId = 0;
                                Session.GetRoleplay().TipoRelacion = 0;
                            }
                        }
                        else
                        {
                            // A caller with no relationship (TipoRelacion 0) or an unknown type
                            // gets this whisper, and no points or cooldown.
                            Session.SendWhisper("Tu relación actual no permite esto.", 1);
                            return;
                        }
                        break;
                    }

                default:
                    // Unknown relation words whisper the usage and break, so they still earn
                    // points and start the cooldown below.
                    Session.SendWhisper("Uso del comando - :relacion %novios/matrimonio/divorcio/terminar% %usuario%", 1);
                    break;
            }

            // The points and cooldown are applied only when the switch ends with break; each early
            // return skips them.
            Session.GetHabbo().GetStats().AchievementPoints += 3;
            Session.GetRoleplay().MultiplesColisiones["relacion"] = 15;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
