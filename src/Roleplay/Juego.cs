/*
 * Holds shared roleplay helpers and global game state as static members of Juego. The methods move
 * a client between rooms, broadcast roleplay chat as shouts, place and delete floor items through
 * both the room item handler and the items table, park or unpark vehicles, and write log rows for
 * movements, news, mafia achievements, user history and fines to the rol_ tables. Estacionar and
 * QuitarVehiculo build on PonerFurni and QuitarFurni, so a parked vehicle is a floor item whose
 * base item id equals the vehicle's FurniId. The static fields hold one process-wide copy of
 * employee lists, trial, riot, escape and fire state, and room, item and clothing ids read from
 * settings when the class is first used. Poof rebuilds an avatar's look and motto with SplitFigure
 * from death, arrest and work state.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Collections;
using System.Text;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;

using Plus;
using Plus.Communication.Packets.Outgoing;
using Plus.Communication.Packets.Outgoing.Inventory.Pets;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Communication.Packets.Outgoing.Navigator;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;

using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Rooms.AI;
using Plus.HabboHotel.Rooms.Chat;
using Plus.HabboHotel.Rooms.Chat.Commands;
using Plus.HabboHotel.Rooms.PathFinding;

using Plus.HabboHotel.Users;
using Plus.HabboHotel.Users.Inventory;
using Plus.HabboHotel.Users.Effects;
using Plus.HabboHotel.Users.Permissions;

using Plus.HabboHotel.Rewards;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Items.Interactor;
using Plus.HabboHotel.Achievements;
using Plus.HabboHotel.Quests;
using Plus.HabboHotel.GameClients;
using Plus.Communication.Packets;
using Plus.Database.Interfaces;
using Plus.Communication;
using Plus.Communication.Packets.Outgoing.Rooms.Avatar;
using log4net;
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.HabboHotel.Roleplay.Eventos;
using Plus.HabboHotel.Roleplay.Mafias;
using Plus.HabboHotel.Roleplay;
using System.Net.Mail;
using System.Net.Mime;
using MoreLinq;
using log4net.Core;
using log4net.Repository.Hierarchy;
using Plus.Utilities;
using Plus.HabboHotel.Roleplay.Tiempos;

namespace Plus.HabboHotel.Roleplay
{
    /// <summary>
    /// Every member shown is static, so Juego is used without instances and its fields are shared
    /// by all callers in the process.
    /// </summary>
    class Juego
    {
        /// <summary>
        /// Sends Client to room RID. It first takes the user out of their current room, then sends
        /// the room-result packets, then an optional notice. It also starts the hospital countdown
        /// when a dead user arrives at SalaHospital. A null client, or a RID for which
        /// GenerateRoomData returns null, makes the whole call do nothing.
        /// </summary>
        public static void EnviarUsuario(GameClient Client, int RID, string Message = "")
        {
            RoomData RoomData = PlusEnvironment.GetGame().GetRoomManager().GenerateRoomData(RID);

            if(Client != null && RoomData != null)
            {
                if (Client.GetHabbo().InRoom)
                {
                    Room oldRoom;
                    // If the room the user is recorded in cannot be found, the method returns
                    // before any packet is sent, so the user is not moved at all.
                    if (!PlusEnvironment.GetGame().GetRoomManager().TryGetRoom(Client.GetHabbo().CurrentRoomId, out oldRoom))
                    {
                        return;
                    }

                    // A user who has asked for a taxi and is already teleporting is left where
                    // they are. This keeps a second transfer from overlapping the one in progress.
                    if(Client.GetRoleplay().SolicitandoTaxi && Client.GetHabbo().IsTeleporting)
                    {
                        return;
                    }

                    if (oldRoom.GetRoomUserManager() != null)
                    {
                        // The user leaves the old room before the new room's packets go out, so
                        // they are never listed in both rooms at once.
                        oldRoom.GetRoomUserManager().RemoveUserFromRoom(Client, false, false);
                    }
                }

                // Both room-result packets go out whether or not the user was in a room, so a
                // client that is in no room is still sent to RID.
                Client.SendPacket(new GetGuestRoomResultComposer(Client, RoomData, false, true));
                Client.SendPacket(new GetGuestRoomResultComposer(Client, RoomData, true, false));

                // With the default empty Message, no notification packet is sent.
                if(Message != "")
                {
                    Client.SendPacket(new MOTDNotificationComposer(Message));
                }

                // Quien llega muerto al hospital espera ahí tres minutos a que lo revivan; si
                // nadie lo hace, MuertoTiempo lo devuelve a la vida.
                if (RID == SalaHospital && Client.GetRoleplay().Muerto)
                {
                    Client.GetRoleplay().MuerteTiempo = 3;
                    Client.GetRoleplay().AdmTiempos.CrearTiempo("muerto", 1000);
                }
            }
        }

        /// <summary>
        /// Broadcasts Mensaje as a shout from the speaker's avatar to every human user in the
        /// speaker's current room who has a client with a live connection, the speaker included.
        /// Bots and users without a client or connection are skipped. Burbuja is passed to
        /// ShoutComposer as the bubble style, and the argument before it is fixed at 0.
        /// </summary>
        public static void Chat(GameClient Usuario, string Mensaje, int Burbuja = 0)
        {
            #region Local
            Room Sala = null;
            RoomUser SalaUsuario = null;
            #endregion

            #region Mensaje
            // A leading asterisk is dropped and the next character is lowercased: "*Saluda"
            // becomes "saluda". A lone "*" is left as it is. This step runs before the null checks
            // below.
            if (Mensaje.StartsWith("*") && Mensaje.Length > 1) { Mensaje = char.ToLowerInvariant(Mensaje[1]) + Mensaje.Substring(2); }
            #endregion

            #region Verificador
            // Without a client, Habbo, roleplay data and a room user nothing is sent and nothing
            // changes.
            if (!(Usuario != null && Usuario.GetHabbo() != null && Usuario.GetRoleplay() != null) || Usuario.GetHabbo().GetRoomUser() == null) { return; }
            #endregion

            #region Datos
            Sala = Usuario.GetHabbo().CurrentRoom;
            SalaUsuario = Usuario.GetHabbo().GetRoomUser();
            #endregion

            #region Codigo
            if (SalaUsuario != null)
            {
                if (SalaUsuario.GetClient() != null && SalaUsuario.GetClient().GetHabbo() != null)
                {
                    if (Sala != null)
                    {
                        // The speaker's name-colour and me-command packets are sent before the
                        // shouts, and the name packet after them. All three go through the
                        // speaker's own room user.
                        SalaUsuario.SendNameColourPacket();

                        SalaUsuario.SendMeCommandPacket();
                        
                        // ToList takes a copy of the room's users, so the loop runs over a
                        // snapshot even if users join or leave while shouts are being sent.
                        foreach (var roomUser in Sala.GetRoomUserManager().GetRoomUsers().ToList())
                        {
                            if (roomUser == null || roomUser.IsBot)
                                continue;

                            if (roomUser.GetClient() == null || roomUser.GetClient().GetConnection() == null)
                                continue;

                            roomUser.GetClient().SendPacket(new ShoutComposer(SalaUsuario.VirtualId, Mensaje, 0, Burbuja));
                        }
                    }
                }
                
                // SendNamePacket runs whenever the room user exists, even if the client or room
                // checks above failed and no shout went out.
                SalaUsuario.SendNamePacket();
            }
            #endregion
        }

        /// <summary>
        /// Creates a floor item owned by user id 1 in room roomid. It inserts an items row, reads
        /// the new id back, builds an Item with that id and places it with SetFloorItem. The placed
        /// Item is returned. Estacionar calls this with a vehicle's FurniId as BaseId, which is how
        /// QuitarVehiculo can later find the parked vehicle by base item and tile.
        /// </summary>
        public static Item PonerFurni(GameClient Session, int BaseId, int GroupId, int X, int Y, double Z, int Rot, bool FromInventory, int roomid, bool ToDB = true, string ExtraData = "''", bool Coordenadas = true)
        {
            using (var adapter = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                // Sala is used for its RoomId and its item handler below, so roomid must name a
                // room that LoadRoom can return.
                Room Sala = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(roomid);
                int FurniId = 0;
                int FurniId2 = 10000000;

                // With Coordenadas the row stores X, Y, Z and Rot. Without it those columns are
                // left out of the INSERT and take the table's defaults, while the in-memory Item
                // built below still gets X, Y, Z and Rot.
                if (Coordenadas)
                {
                    // ExtraData is written into the SQL text as it stands, so it must already be
                    // an SQL literal; the default "''" stores an empty string. The Item built
                    // below receives the same text, quote characters included.
                    adapter.SetQuery("INSERT INTO items (user_id,base_item,room_id,extra_data,x,y,z,rot) VALUES (1, " + BaseId + ", " + roomid + ", " + ExtraData + ", " + X + ", " + Y + ", " + Z + ", " + Rot + ")");
                    adapter.RunQuery();
                }
                else
                {
                    adapter.SetQuery("INSERT INTO items (user_id,base_item,room_id,extra_data) VALUES (1, " + BaseId + ", " + roomid + ", " + ExtraData + ")");
                    adapter.RunQuery();
                }

                // The new id is taken as the newest row for user 1 with this room and base item.
                // For example, if rows 40 and 57 match, ORDER BY id DESC LIMIT 1 returns 57.
                adapter.SetQuery("SELECT id FROM items WHERE user_id = '1' AND room_id = '" + roomid + "' AND base_item = '" + BaseId + "' ORDER BY id DESC LIMIT 1");
                FurniId = adapter.GetInteger();

                // FurniId2 always ends up equal to the id read back; its start value is never
                // used.
                FurniId2 = FurniId;

                // The Item is built with owner 1 and the given GroupId, matching the row just
                // inserted. The other constructor arguments are fixed values.
                Item Furni = new Item(FurniId2, Sala.RoomId, BaseId, ExtraData, X, Y, Z, Rot, 1, GroupId, 0, 0, "", null);

                // SetFloorItem places the new item with Session as the acting client, at the same
                // coordinates and rotation as the database row.
                if (Furni != null)
                    Sala.GetRoomItemHandler().SetFloorItem(Session, Furni, X, Y, Rot, true, false, true, false, Z);

                return Furni;
            }
        }

        /// <summary>
        /// Ends driving for the given vehicle type. A plane, and a car parked with Ciudad, stays as
        /// a floor item on the user's tile, whose room and position are saved; a car parked
        /// without Ciudad is saved parked nowhere. Planes and cars write the full state back to
        /// their rows and clear the equipped vehicle. Any Tipo not listed is handled as a car.
        /// </summary>
        public static void Estacionar(GameClient Session, RoomUser SalaUsuario, Room Sala, string Tipo = "", bool Ciudad = false)
        {
            #region Patrulla Policía
            // The police, traffic and SWAT branches all test and clear the same Patrulla flag, so
            // any of those three types ends whichever patrol vehicle is being driven. None of the
            // service-vehicle branches writes to the database or places an item; they only clear a
            // flag or whisper that the user is not driving.
            if (Tipo == "patrulla")
            {
                if (!Session.GetRoleplay().Patrulla)
                {
                    Session.SendWhisper("No estas conduciendo.", 1);
                }
                else
                    Session.GetRoleplay().Patrulla = false;
            }
            #endregion
            #region Patrulla Tránsito
            else if (Tipo == "transito")
            {
                if (!Session.GetRoleplay().Patrulla)
                {
                    Session.SendWhisper("No estas conduciendo.", 1);
                }
                else
                    Session.GetRoleplay().Patrulla = false;


            }
            #endregion
            #region Ambulancia
            else if (Tipo == "ambulancia")
            {
                // Ambulances use their own Ambulancia flag, which is separate from Patrulla.
                if (!Session.GetRoleplay().Ambulancia)
                {
                    Session.SendWhisper("No estas conduciendo.", 1);

                }
                else
                    Session.GetRoleplay().Ambulancia = false;
            }
            #endregion
            #region Swat
            else if (Tipo == "swat")
            {
                if (!Session.GetRoleplay().Patrulla)
                {
                    Session.SendWhisper("No estas conduciendo.", 1);

                }
                else 
                    Session.GetRoleplay().Patrulla = false;

            }
            #endregion
            #region Valores
            else if (Tipo == "valores")
            {
                // The cash van uses its own CamionValores flag.
                if (!Session.GetRoleplay().CamionValores)
                {
                    Session.SendWhisper("No estas conduciendo.", 1);

                }
                else
                    Session.GetRoleplay().CamionValores = false;

            }
            #endregion

            #region Avion
            else if (Tipo == "avion")
            {
                // When Volando is set, AvionEquipado, Sala and SalaUsuario are all read without
                // null checks, so callers must pass the pilot's room and room user.
                if (!Session.GetRoleplay().Volando)
                {
                    Session.SendWhisper("No estas volando.", 1);

                }
                else
                {
                    #region Datos
                    // The plane stays parked on the pilot's tile, as a floor item of the room.
                    Session.GetRoleplay().AvionEquipado.SalaId = Sala.Id;
                    Session.GetRoleplay().AvionEquipado.PosX = SalaUsuario.X;
                    Session.GetRoleplay().AvionEquipado.PosY = SalaUsuario.Y;
                    Session.GetRoleplay().AvionEquipado.PosZ = SalaUsuario.Z;
                    // The plane's FurniId is passed as the base item id. The item takes the
                    // pilot's tile, height and body rotation, with group 0.
                    PonerFurni(Session, Session.GetRoleplay().AvionEquipado.FurniId, 0, SalaUsuario.X, SalaUsuario.Y, SalaUsuario.Z, SalaUsuario.RotBody, false, Sala.Id);
                    #endregion

                    #region Codigo
                    using (IQueryAdapter AvionE = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                    {
                        // Rewrites the plane's whole row: state, fuel, ammunition, effect, parking
                        // room and position, item id and image. The row is matched by user id and
                        // plane id, and the plane id comes from ObAvionesAdministrador looked up
                        // by AvionEquipado.Avion.
                        AvionE.SetQuery("UPDATE rol_usuarios_aviones SET estado = @avion1, combustible = @avion2, balas = @avion3, misiles = @avion4, bombas = @avion5, efecto = @avion6, sala_id = @avion7, pos_x = @avion8, pos_y = @avion9, pos_z = @avion10, furni = @avion11, imagen = @avion12 WHERE usuario_id = @usuario_id AND avion_id = @avion_id");
                        AvionE.AddParameter("avion1", Session.GetRoleplay().AvionEquipado.Estado);
                        AvionE.AddParameter("avion2", Session.GetRoleplay().AvionEquipado.Combustible);
                        AvionE.AddParameter("avion3", Session.GetRoleplay().AvionEquipado.Balas);
                        AvionE.AddParameter("avion4", Session.GetRoleplay().AvionEquipado.Misiles);
                        AvionE.AddParameter("avion5", Session.GetRoleplay().AvionEquipado.Bombas);
                        AvionE.AddParameter("avion6", Session.GetRoleplay().AvionEquipado.Efecto);
                        AvionE.AddParameter("avion7", Session.GetRoleplay().AvionEquipado.SalaId);
                        AvionE.AddParameter("avion8", Session.GetRoleplay().AvionEquipado.PosX);
                        AvionE.AddParameter("avion9", Session.GetRoleplay().AvionEquipado.PosY);
                        AvionE.AddParameter("avion10", Session.GetRoleplay().AvionEquipado.PosZ);
                        AvionE.AddParameter("avion11", Session.GetRoleplay().AvionEquipado.FurniId);
                        AvionE.AddParameter("avion12", Session.GetRoleplay().AvionEquipado.Imagen);
                        AvionE.AddParameter("usuario_id", Session.GetHabbo().Id);
                        AvionE.AddParameter("avion_id", PlusEnvironment.GetGame().ObAvionesAdministrador().GenObAviones(Session.GetRoleplay().AvionEquipado.Avion).Id);


                        AvionE.RunQuery();
                    }

                    // The flags are cleared only after the UPDATE has run. If the query throws,
                    // the user stays flying with the plane still equipped.
                    Session.GetRoleplay().Volando = false;
                    Session.GetRoleplay().AvionEquipado = null;


                    #endregion
                }

            }
            #endregion

            //Auto
            else
            {
                // The save branch runs only while driving with a car equipped.
                if (!Session.GetRoleplay().Conduciendo || Session.GetRoleplay().AutoEquipado == null)
                {
                    Session.SendWhisper("No estas conduciendo.", 1);

                }
                else
                {
                    #region Datos
                    // Parked in the city, the car stays on the driver's tile as a floor item of the
                    // room; anywhere else it goes back to the garage, parked nowhere.
                    if (Ciudad)
                    {
                        Session.GetRoleplay().AutoEquipado.SalaId = Sala.Id;
                        Session.GetRoleplay().AutoEquipado.PosX = SalaUsuario.X;
                        Session.GetRoleplay().AutoEquipado.PosY = SalaUsuario.Y;
                        Session.GetRoleplay().AutoEquipado.PosZ = SalaUsuario.Z;
                        PonerFurni(Session, Session.GetRoleplay().AutoEquipado.FurniId, 0, SalaUsuario.X, SalaUsuario.Y, SalaUsuario.Z, SalaUsuario.RotBody, false, Sala.Id);
                    }
                    else
                    {
                        Session.GetRoleplay().AutoEquipado.SalaId = 0;
                        Session.GetRoleplay().AutoEquipado.PosX = 0;
                        Session.GetRoleplay().AutoEquipado.PosY = 0;
                        Session.GetRoleplay().AutoEquipado.PosZ = 0.00;
                    }
                    #endregion

                    #region Código
                    using (IQueryAdapter EstAuto = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                    {
                        // Rewrites the car's row, including the multa column, so whatever fine the
                        // in-memory car holds is what gets stored. The car id is resolved through
                        // ObAutosAdministrador from AutoEquipado.Auto.
                        EstAuto.SetQuery("UPDATE rol_usuarios_autos SET estado = @auto1, combustible = @auto2, velocidad = @auto3, efecto = @auto4, sala_id = @auto5, posicion_x = @auto6, posicion_y = @auto7, posicion_z = @auto8, furni_id = @auto9, imagen = @auto10, multa = @auto11 WHERE usuario_id = @usuario_id AND auto_id = @autoid");
                        EstAuto.AddParameter("auto1", Session.GetRoleplay().AutoEquipado.Estado);
                        EstAuto.AddParameter("auto2", Session.GetRoleplay().AutoEquipado.Combustible);
                        EstAuto.AddParameter("auto3", Session.GetRoleplay().AutoEquipado.Velocidad);
                        EstAuto.AddParameter("auto4", Session.GetRoleplay().AutoEquipado.Efecto);
                        EstAuto.AddParameter("auto5", Session.GetRoleplay().AutoEquipado.SalaId);
                        EstAuto.AddParameter("auto6", Session.GetRoleplay().AutoEquipado.PosX);
                        EstAuto.AddParameter("auto7", Session.GetRoleplay().AutoEquipado.PosY);
                        EstAuto.AddParameter("auto8", Session.GetRoleplay().AutoEquipado.PosZ);
                        EstAuto.AddParameter("auto9", Session.GetRoleplay().AutoEquipado.FurniId);
                        EstAuto.AddParameter("auto10", Session.GetRoleplay().AutoEquipado.Imagen);
                        EstAuto.AddParameter("auto11", Session.GetRoleplay().AutoEquipado.Multa);
                        EstAuto.AddParameter("usuario_id", Session.GetHabbo().Id);
                        EstAuto.AddParameter("autoid", PlusEnvironment.GetGame().ObAutosAdministrador().GenObAutos(Session.GetRoleplay().AutoEquipado.Auto).Id);
                        EstAuto.RunQuery();
                    }

                    // As with the plane, the driving state is dropped only after the row is saved.
                    Session.GetRoleplay().Conduciendo = false;
                    Session.GetRoleplay().AutoEquipado = null;
                    #endregion
                }
            }
        }

        /// <summary>
        /// Removes Item from a room's item handler and then deletes its items row. The room comes
        /// from SalaD when Distancia is set and Session exists, from the session's current room
        /// when only Session exists, and from Sala when Session is null. The inventory refresh runs
        /// only in the two branches that have a session.
        /// </summary>
        public static void QuitarFurni(GameClient Session, Item Item, bool Inventario = false, Room Sala = null, bool Distancia = false, int SalaD = 0)
        {
            #region Distancia
            if (Distancia && Session != null)
            {
                #region Eliminar
                // Loading SalaD instead of the current room lets a caller remove an item from a
                // room the user is not in; QuitarVehiculo relies on this.
                Room sala = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(SalaD);

                // The item is taken out of the live room before its row is deleted, so the room
                // never keeps an item whose row is gone.
                sala.GetRoomItemHandler().RemoveFurniture(Session, Item.Id, false);
                #endregion

                #region Eliminar de Base de Datos
                using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                {
                    // The inventory is refreshed with UpdateItems(true) right after the delete,
                    // while the adapter is still open.
                    dbClient.RunQuery("DELETE FROM items WHERE id = '" + Item.Id + "'");
                    Session.GetHabbo().GetInventoryComponent().UpdateItems(true);
                }
                #endregion
            }

            else if (Session != null)
            {
                #region Eliminar
                // Without Distancia, the room is whichever one the session is in now, so Item must
                // belong to that room.
                Room room = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(Session.GetHabbo().CurrentRoomId);


                room.GetRoomItemHandler().RemoveFurniture(Session, Item.Id, false);
                #endregion

                #region Eliminar de Base de Datos
                using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                {
                    dbClient.RunQuery("DELETE FROM items WHERE id = '" + Item.Id + "'");
                    Session.GetHabbo().GetInventoryComponent().UpdateItems(true);
                }
                #endregion
            }
            else if (Session == null)
            {
                #region Eliminar
                // With no session, Sala must be given and non-null, and RemoveFurniture receives a
                // null client.
                Sala.GetRoomItemHandler().RemoveFurniture(Session, Item.Id, false);
                #endregion

                #region Eliminar de Base de Datos
                using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                {
                    // There is no inventory to refresh when no session is involved, so only the
                    // row is deleted.
                    dbClient.RunQuery("DELETE FROM items WHERE id = '" + Item.Id + "'");
                }
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Takes a parked vehicle off its spot: its floor item is removed from the room it stands in.
        /// </summary>
        public static void QuitarVehiculo(GameClient Session, int SalaId, int FurniId, int X, int Y)
        {
            // FurniId is the base item id, as PonerFurni stored it for the parked vehicle. Only an
            // item standing exactly on (X, Y) matches, and if several match the first one is
            // taken. A room that cannot be loaded, or no match, leaves everything unchanged.
            Room Sala = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(SalaId);
            Item Furni = Sala == null ? null : Sala.GetRoomItemHandler().GetFloor.FirstOrDefault(Objeto => Objeto.BaseItem == FurniId && Objeto.GetX == X && Objeto.GetY == Y);
            if (Furni != null)
            {
                // Distancia is true so QuitarFurni removes the item from SalaId even when the
                // session is in another room.
                QuitarFurni(Session, Furni, false, null, true, SalaId);
            }
        }

        /// <summary>
        /// Hands the territory in room SalaId to mafia MafiaId, then reloads territory data with
        /// AdmTerritorios.Init so memory matches the table. Every exception is swallowed: if the
        /// update throws, Init is skipped and the caller is not told.
        /// </summary>
        public static void ActualizarTerritorio(int MafiaId, int SalaId)
        {
            try
            {
                using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                {
                    dbClient.RunQuery("UPDATE `rol_territorios` SET `mafia_id` = '" + MafiaId + "' WHERE sala_id = '" + SalaId + "'");
                }
                AdmTerritorios.Init();
            }
            catch { }
        }

        #region Verificador Desconexiones
        /// <summary>
        /// Returns true when the user should be treated as gone: not found, flagged Desconectado,
        /// or missing Habbo or roleplay data. With GameCheck it also returns true when the user is
        /// in no event, or, when Game is given, in a different event; with Game null any event
        /// counts as present. Example: user online in event A with GameCheck true gives true for
        /// Game B, and false for Game A or null.
        /// </summary>
        public static bool OfflineCheck(int UserId, bool GameCheck = false, IEvento Game = null)
        {
            var Client = PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(UserId);
            if (!(Client != null && !Client.Desconectado && Client.GetHabbo() != null) || Client.GetRoleplay() == null)
            {
                return true;
            }
            if (GameCheck)
            {
                if (Client.GetRoleplay().Evento == null)
                {
                    return true;
                }
                // The events are compared with != on an interface type, which is reference
                // equality, so only the very same event object counts as a match.
                if (Game != null && Client.GetRoleplay().Evento != Game)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Empleo
        /// <summary>
        /// Grants command Comando only when the user has a company whose Id and Puesto are both at
        /// least 1 and whose PermisosComando accepts the command. Every failed check returns false
        /// instead of throwing.
        /// </summary>
        public static bool EmpleoPermiso(GameClient Usuario, string Comando)
        {
            int EmpresaId, Puesto;

            if (Usuario == null || Usuario.GetRoleplay() == null)
            {
                return false;
            }

            if (Usuario.GetRoleplay().Empresa == null)
            {
                return false;
            }

            EmpresaId = Usuario.GetRoleplay().Empresa.Id;
            Puesto = Usuario.GetRoleplay().Empresa.Puesto;

            // A zero or negative company id or rank denies the command before the permission
            // lookup runs.
            if (EmpresaId < 1 || Puesto < 1)
            {
                return false;
            }

            if (!Usuario.GetRoleplay().Empresa.PermisosComando(Comando))
            {
                return false;
            }

            return true;
        }
        #endregion
        
        #region Movimientos
        /// <summary>
        /// Appends one rol_movimientos row linking two user ids with a movement code. Nothing is
        /// read back or checked.
        /// </summary>
        public static void InsertarMovimiento(int UsuarioUno, int UsuarioDos, int Movimiento)
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("INSERT INTO rol_movimientos (usuario_uno,usuario_dos,movimiento) VALUES (@usuariou,@usuariod,@movimiento)");
                dbClient.AddParameter("usuariou", UsuarioUno);
                dbClient.AddParameter("usuariod", UsuarioDos);
                dbClient.AddParameter("movimiento", Movimiento);
                dbClient.RunQuery();
            }
        }
        #endregion
        
        #region Noticias
        /// <summary>
        /// Stores a news line with the current Unix timestamp as its date.
        /// </summary>
        public static void InsertarNoticia(string Noticia)
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("INSERT INTO rol_noticias (noticia,fecha) VALUES (@noticia,@fecha)");
                dbClient.AddParameter("noticia", Noticia);
                dbClient.AddParameter("fecha", PlusEnvironment.GetUnixTimestamp());
                dbClient.RunQuery();
            }
        }
        #endregion
        
        #region Historial Logros Mafia
        /// <summary>
        /// Records mafia achievement Logro with text Texto only once. If a row already exists for
        /// that mafia and badge (placa), nothing is inserted, so a later call with new text keeps
        /// the old text.
        /// </summary>
        public static void InsertarLogroMafia(int Mafia, string Texto, int Logro)
        {
            using (IQueryAdapter adapter = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                // Duplicates are found by badge and mafia only; Texto plays no part in the check.
                adapter.SetQuery("SELECT * FROM rol_mafias_logros WHERE placa = '" + Logro + "' AND mafia = '" + Mafia + "'");
                DataRow Row = adapter.GetRow();

                if (Row == null)
                {
                    adapter.SetQuery("INSERT INTO rol_mafias_logros (mafia,logro,placa,fecha) VALUES (@mafia,@logro,@placa,@fecha)");
                    adapter.AddParameter("mafia", Mafia);
                    adapter.AddParameter("logro", Texto);
                    adapter.AddParameter("placa", Logro);
                    adapter.AddParameter("fecha", PlusEnvironment.GetUnixTimestamp());
                    adapter.RunQuery();
                }
            }
        }
        #endregion
        
        #region Historial Usuario
        /// <summary>
        /// Appends one history line for user Usuario, dated with the current Unix timestamp.
        /// </summary>
        public static void InsertarHistoriaUsuario(int Usuario, string Historial)
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("INSERT INTO rol_usuarios_historial (id_usuario,historial,fecha) VALUES (@usuario,@historial,@fecha)");
                dbClient.AddParameter("usuario", Usuario);
                dbClient.AddParameter("historial", Historial);
                dbClient.AddParameter("fecha", PlusEnvironment.GetUnixTimestamp());
                dbClient.RunQuery();
            }
        }
        #endregion
        
        #region Autos
        /// <summary>
        /// Sets the fine on one car row, matched by user id and car id. Any Multa of zero or below
        /// stores 0: -5 stores 0 and 300 stores 300. Only the row changes. Estacionar later writes
        /// AutoEquipado.Multa back, so a car parked afterwards stores whatever fine its in-memory
        /// copy holds.
        /// </summary>
        public static void MultaTransito(int UsuarioId, int AutoId, int Multa)
        {
            using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                if (Multa > 0)
                {
                    dbClient.SetQuery("UPDATE rol_usuarios_autos SET multa = @multa_id WHERE usuario_id = @usuario_id AND auto_id = @auto_id");
                    dbClient.AddParameter("usuario_id", UsuarioId);
                    dbClient.AddParameter("auto_id", AutoId);
                    dbClient.AddParameter("multa_id", Multa);
                    dbClient.RunQuery();
                }
                else
                {
                    dbClient.SetQuery("UPDATE rol_usuarios_autos SET multa = '0' WHERE usuario_id = @usuario_id AND auto_id = @auto_id");
                    dbClient.AddParameter("usuario_id", UsuarioId);
                    dbClient.AddParameter("auto_id", AutoId);
                    dbClient.RunQuery();
                }
            }
        }
        #endregion

        #region Cuerpos
        /// <summary>
        /// Per-workplace lists of clients, one list per employer, shared through these static
        /// fields. Entries are client objects, so a client stays listed until something removes it.
        /// </summary>
        public static IList<GameClient> EmpAeropuerto = new List<GameClient>();
        public static IList<GameClient> EmpArmeria = new List<GameClient>();
        public static IList<GameClient> EmpAutomotriz = new List<GameClient>();
        public static IList<GameClient> EmpBanco = new List<GameClient>();
        public static IList<GameClient> EmpHerreria = new List<GameClient>();
        public static IList<GameClient> EmpHospital = new List<GameClient>();
        public static IList<GameClient> EmpPolicia = new List<GameClient>();
        public static IList<GameClient> EmpTaller = new List<GameClient>();
        public static IList<GameClient> EmpDealer = new List<GameClient>();
        public static IList<GameClient> EmpParamedico = new List<GameClient>();
        public static IList<GameClient> EmpTransito = new List<GameClient>();
        public static IList<GameClient> EmpSwat = new List<GameClient>();
        public static IList<GameClient> EmpFarmacia = new List<GameClient>();
        public static IList<GameClient> EmpVeterinario = new List<GameClient>();
        public static IList<GameClient> EmpCorte = new List<GameClient>();
        public static IList<GameClient> EmpRestaurante = new List<GameClient>();
        public static IList<GameClient> EmpBombero = new List<GameClient>();
        #endregion

        #region Juicio
        /// <summary>
        /// Trial state: the client on trial (null when there is none), the jury, and the jurors
        /// split by verdict into guilty and innocent lists.
        /// </summary>
        public static GameClient JugadorEnJuicio = null;
        public static IList<GameClient> Jurado = new List<GameClient>();
        public static IList<GameClient> JuradoCulpable = new List<GameClient>();
        public static IList<GameClient> JuradoInocente = new List<GameClient>();
        #endregion

        #region Eventos
        /// <summary>
        /// A shared list of event ids, empty at start.
        /// </summary>
        public static IList<int> Eventos = new List<int>();
        #endregion

        #region Estados
        /// <summary>
        /// Global state flags, all false when the class is first used.
        /// </summary>
        public static bool EstadoPurga = false;
        public static bool Juicio = false;
        public static bool Fuga = false;
        public static bool Motin = false;
        public static bool EstadoBomba = false;
        #endregion

        #region Incendios
        /// <summary>
        /// Fire state starts with fires enabled and no fire burning, with IncendioId and
        /// IncendioNivel at 0.
        /// </summary>
        public static bool Incendios = true;
        public static int IncendioTiempo = 22;
        public static bool Incendio = false;
        public static int IncendioId = 0;
        public static int IncendioNivel = 0;
        #endregion

        #region Fuga
        /// <summary>
        /// The escaping prisoner and their helper; both are null when no escape is running.
        /// </summary>
        public static GameClient FugaUsuario = null;
        public static GameClient FugaAyudante = null;
        #endregion

        #region Motin
        /// <summary>
        /// Prisoners who take part in a riot.
        /// </summary>
        public static IList<GameClient> MotinPrisioneros = new List<GameClient>();
        #endregion

        #region Buscados
        /// <summary>
        /// Clients currently on the wanted list.
        /// </summary>
        public static IList<GameClient> ListaBuscados = new List<GameClient>();
        #endregion

        #region Configuracion/Menu Usuarios
        /// <summary>
        /// These ids are read from settings once, when Juego is first used; later changes to the
        /// settings are not seen. Convert.ToInt32 turns a null value into 0. A non-numeric value
        /// throws FormatException, which surfaces as a TypeInitializationException on the first use
        /// of Juego.
        /// </summary>
        public static int SalaAeropuerto = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.sala.aeropuerto"));
        public static int SalaArmeria = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.sala.armeria"));
        public static int SalaAutomotriz = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.sala.automotriz"));
        public static int SalaBanco = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.sala.banco"));
        public static int SalaBiblioteca = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.sala.biblioteca"));
        public static int SalaBoveda = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.sala.boveda"));
        public static int SalaCorte = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.sala.corte"));
        public static int SalaFarmacia = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.sala.farmacia"));
        public static int SalaGasolineria = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.sala.gasolineria"));
        public static int SalaGimnasio = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.sala.gimnasio"));
        public static int SalaGranja = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.sala.granja"));
        public static int SalaHerreria = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.sala.herreria"));
        public static int SalaHospital = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.sala.hospital"));
        public static int SalaIglesia = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.sala.iglesia"));
        public static int SalaLago = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.sala.lago"));
        public static int SalaMuseo = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.sala.museo"));
        public static int SalaPrision = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.sala.prision"));
        public static int SalaRopa = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.sala.ropa"));
        public static int SalaTaller = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.sala.taller"));
        public static int SalaTutorial = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.sala.tutorial"));
        public static int SalaVeterinario = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.sala.veterinario"));
        public static int SalaPaqueteria = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.sala.paqueteria"));

        /// <summary>
        /// Item ids are read the same way as the room ids above, with a null value becoming 0.
        /// </summary>
        public static int FurniCajero = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.furni.cajero"));
        public static int FurniGasolineria = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.furni.gasolineria"));
        public static int FurniTerritorio = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.furni.territorio"));
        public static int FurniPiedra = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.furni.piedra"));
        public static int FurniSillaJuicio = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.furni.silla_juicio"));
        public static int FurniSillaJurado = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.furni.silla_jurado"));
        public static int FurniAmbulancia = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.furni.ambulancia"));
        public static int FurniPatrulla = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.furni.patrulla"));
        public static int FurniCamionetaSwat = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.furni.camioneta_swat"));
        public static int FurniPatrullaTransito = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.furni.patrulla_transito"));
        public static int FurniCamionetaValores = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.furni.camioneta_valores"));
        public static int FurniCamionBasura = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.furni.camion_basura"));
        public static int FurniCamionBomberos = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.furni.camion_bomberos"));
        public static int FurniCajaDiaria = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.furni.caja_diaria"));
        public static int FurniCajaUnica = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.furni.caja_unica"));

        /// <summary>
        /// Clothing figure strings are kept as text without conversion, so a missing value stays
        /// null.
        /// </summary>
        public static string RopaPrisionM = PlusEnvironment.GetSettingsManager().TryGetValue("rol.ropa.prision_hombre");
        public static string RopaPrisionF = PlusEnvironment.GetSettingsManager().TryGetValue("rol.ropa.prision_mujer");
        public static string RopaHospitalM = PlusEnvironment.GetSettingsManager().TryGetValue("rol.ropa.hospital_hombre");
        public static string RopaHospitalF = PlusEnvironment.GetSettingsManager().TryGetValue("rol.ropa.hospital_mujer");

        /// <summary>
        /// Counts used by the trial, the riot and the police checks, read once like the ids above.
        /// </summary>
        public static int CantidadJurado = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.otros.cantidad_jurado"));
        public static int PoliciasMotin = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.otros.policias_motin"));
        public static int PoliciasBoveda = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.otros.policias_boveda"));
        public static int PoliciasSala = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.otros.policias_sala"));
        public static int PoliciasFuga = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.otros.policias_fuga"));
        public static int PoliciasMuseo = Convert.ToInt32(PlusEnvironment.GetSettingsManager().TryGetValue("rol.otros.policias_museo"));
        

        /// <summary>
        /// The hotel name is read from settings as text.
        /// </summary>
        public static string NombreHotel = PlusEnvironment.GetSettingsManager().TryGetValue("hotel.nombre");
        #endregion

        #region Tiempos
        /// <summary>
        /// One timer manager shared by all code. It is separate from the per-roleplay AdmTiempos
        /// that EnviarUsuario uses.
        /// </summary>
        public static AdmTiempoSistema AdmTiempos = new AdmTiempoSistema();
        #endregion


        #region Datos Usuario
        /// <summary>
        /// Awards a random number of purge points. Random.Next excludes its upper bound, so the
        /// amount is 1 to MaxPuntos - 1: MaxPuntos 10 gives 1 to 9, and MaxPuntos 1 always gives 1.
        /// MaxPuntos below 1 throws ArgumentOutOfRangeException. The same amount goes to the
        /// statistic and to PuntosPurga.
        /// </summary>
        public static void RecompensaPurga(GameClient Usuario, int MaxPuntos)
        {
            var Calificador = new Random().Next(1, MaxPuntos);

            Usuario.GetRoleplay().AgregarEstadistica(Rol.TipoEstadistica.PuntosPurga, Calificador);
            Usuario.GetRoleplay().PuntosPurga += Calificador;
        }
        #endregion

        #region Autos Robados

        /// <summary>
        /// Gives the car identified by the roleplay's RoboAutoAId to Usuario. If the car is not yet
        /// in MisAutos, its rol_usuarios_autos row is reassigned and a RolAutos built from the
        /// given state is added. In every case the car is then saved through GuardarAutos. The row
        /// is matched by car id and the owner id held in RoboAutoPId, or in the recovered case by
        /// the user's own id.
        /// </summary>
        public static void AgregarAutoRobado(GameClient Usuario, int Estado, int Combustible, int Velocidad, int Efecto, int SalaId, int PosicionX, int PosicionY, int PosicionZ, int FurniId, string Imagen, string Mejora = "", int Multa = 0, bool Recuperado = false, int Blindaje = 10)
        {
            #region Verificadores
            if (!(Usuario != null && Usuario.GetRoleplay() != null) || Usuario.GetHabbo() == null)
            {
                return;
            }
            #endregion

            #region Código
            // If the car is already in MisAutos, both the row update and the dictionary insert are
            // skipped; the save below still runs.
            if (!Usuario.GetRoleplay().MisAutos.ContainsKey(Usuario.GetRoleplay().RoboAutoAId))
            {
                using (IQueryAdapter roboAuto = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                {
                    if (!Recuperado)
                    {
                        // The car moves to the user who took it. propietario_id is only used as a
                        // filter, so the original owner stays recorded in the row.
                        roboAuto.SetQuery("UPDATE rol_usuarios_autos SET usuario_id = @usuarioid WHERE auto_id = @autoid AND propietario_id = @propietarioid");
                        roboAuto.AddParameter("usuarioid", Convert.ToInt32(Usuario.GetHabbo().Id));
                        roboAuto.AddParameter("autoid", Convert.ToInt32(Usuario.GetRoleplay().RoboAutoAId));
                        roboAuto.AddParameter("propietarioid", Convert.ToInt32(Usuario.GetRoleplay().RoboAutoPId));
                        roboAuto.RunQuery();
                    }
                    else
                    {
                        // For a recovered car, both the new user id and the owner filter come from
                        // the roleplay's own Usuario, so the row is found by that user being its
                        // owner.
                        roboAuto.SetQuery("UPDATE rol_usuarios_autos SET usuario_id = @usuarioid WHERE auto_id = @autoid AND propietario_id = @propietarioid");
                        roboAuto.AddParameter("usuarioid", Convert.ToInt32(Usuario.GetRoleplay().Usuario.GetHabbo().Id));
                        roboAuto.AddParameter("autoid", Usuario.GetRoleplay().RoboAutoAId);
                        roboAuto.AddParameter("propietarioid", Convert.ToInt32(Usuario.GetRoleplay().Usuario.GetHabbo().Id));
                        roboAuto.RunQuery();
                    }
                    // The new RolAutos records RoboAutoPId as the owner. Its constructor takes
                    // Mejora before Imagen, the reverse of this method's parameter order.
                    Usuario.GetRoleplay().MisAutos.Add(Usuario.GetRoleplay().RoboAutoAId, new RolAutos(Usuario.GetRoleplay().RoboAutoAId, Estado, Combustible, Velocidad, Efecto, SalaId, PosicionX, PosicionY, PosicionZ, FurniId, Mejora, Imagen, Multa, false, Usuario.GetRoleplay().RoboAutoPId, Blindaje, false));
                }
            }
            #endregion

            #region Decisivo
            // By this point RoboAutoAId must be a key of MisAutos. The stored entry is saved
            // whether it was just added or already there.
            Usuario.GetRoleplay().GuardarAutos(Usuario.GetRoleplay().MisAutos[Usuario.GetRoleplay().RoboAutoAId]);
            #endregion
        }
        #endregion

        #region F
        #region Camas
        /// <summary>
        /// Acuesta al usuario (o al bot indicado) en una cama de la sala
        /// </summary>
        /// <param name="Client"></param>
        /// <param name="BedName"></param>
        public static void SpawnBeds(GameClient Client, string BedName, RoomUser Bot = null)
        {
            #region Local
            RoomUser SalaUsuario;
            List<Item> BedsList = new List<Item>();
            #endregion

            #region Codigo
            // When Bot is given the bot is moved, but beds are always looked up in Client's
            // current room, so Client must be non-null and in a room in both cases.
            if (Bot != null)
            {
                SalaUsuario = Bot;
            }
            else
            {
                SalaUsuario = Client.GetRoomUser();
            }

            if (SalaUsuario == null)
                return;

            // Sitting and lying states are cleared and any walk is stopped before the user is
            // moved, so no old status or path survives the move.
            if (SalaUsuario.isSitting || SalaUsuario.Statusses.ContainsKey("sit"))
            {
                if (SalaUsuario.Statusses.ContainsKey("sit"))
                    SalaUsuario.RemoveStatus("sit");

                SalaUsuario.isSitting = false;
                SalaUsuario.UpdateNeeded = true;
            }

            if (SalaUsuario.isLying || SalaUsuario.Statusses.ContainsKey("lay"))
            {
                if (SalaUsuario.Statusses.ContainsKey("lay"))
                    SalaUsuario.RemoveStatus("lay");

                SalaUsuario.isLying = false;
                SalaUsuario.UpdateNeeded = true;
            }

            if (SalaUsuario != null)
                SalaUsuario.ClearMovement(true);

            // The floor item collection stays locked while beds are collected, chosen and the user
            // is placed, so choosing a bed and placing the user happen under one lock.
            lock (Client.GetHabbo().CurrentRoom.GetRoomItemHandler().GetFloor)
            {
                foreach (Item Item in Client.GetHabbo().CurrentRoom.GetRoomItemHandler().GetFloor)
                {
                    // Beds are matched by exact item name, so only items whose ItemName equals
                    // BedName count.
                    if (Item.GetBaseItem().ItemName == BedName)
                    {
                        if (!BedsList.Contains(Item))
                            BedsList.Add(Item);
                    }
                }

                var FreeBeds = new List<Item>();

                foreach (var Bed in BedsList)
                {
                    // A bed counts as free when no user stands on its origin tile (GetX, GetY);
                    // other tiles of the bed are not checked.
                    if (!Bed.GetRoom().GetGameMap().SquareHasUsers(Bed.GetX, Bed.GetY))
                    {
                        if (!FreeBeds.Contains(Bed))
                            FreeBeds.Add(Bed);
                    }
                }

                Item SelectedBed = null;
                Random Random = new Random();
                // A random free bed is chosen. If every bed is taken, a random bed among all
                // matching beds is used, so the user may share an occupied bed. With no matching
                // bed, nothing is placed and only the cleared states remain. Example: with three
                // beds and one occupied, one of the two free beds is drawn.
                if (FreeBeds.Count >= 1)
                {
                    if (FreeBeds.Count == 1)
                        SelectedBed = FreeBeds[0];
                    else
                        SelectedBed = FreeBeds[Random.Next(0, FreeBeds.Count)];
                }
                else if (BedsList.Count >= 1)
                {
                    if (BedsList.Count == 1)
                        SelectedBed = BedsList[0];
                    else
                        SelectedBed = BedsList[Random.Next(0, BedsList.Count)];
                }

                if (SelectedBed != null)
                {
                    if (SalaUsuario.Statusses.ContainsKey("sit"))
                        SalaUsuario.RemoveStatus("sit");

                    if (SalaUsuario.Statusses.ContainsKey("lay"))
                        SalaUsuario.RemoveStatus("lay");

                    // The "lay" status holds the bed's height as text followed by " null". Old sit
                    // and lay entries are removed just before it is added.
                    SalaUsuario.Statusses.Add("lay", TextHandling.GetString(SelectedBed.GetBaseItem().Height) + " null");

                    Point Point = new Point(SalaUsuario.X, SalaUsuario.Y);
                    Point NewPoint = new Point(SelectedBed.GetX, SelectedBed.GetY);

                    // The position is set directly, with no walking. UpdateUserMovement then moves
                    // the user on the game map from the old tile to the bed tile so the map
                    // matches the new coordinates.
                    SalaUsuario.X = SelectedBed.GetX;
                    SalaUsuario.Y = SelectedBed.GetY;
                    SalaUsuario.Z = SelectedBed.GetZ;
                    SalaUsuario.RotHead = SelectedBed.Rotation;
                    SalaUsuario.RotBody = SelectedBed.Rotation;
                    SalaUsuario.UpdateNeeded = true;

                    Client.GetHabbo().CurrentRoom.GetGameMap().UpdateUserMovement(Point, NewPoint, SalaUsuario);
                }
            }
            #endregion
        }
        #endregion

        #region Distancia
        /// <summary>
        /// Returns the straight-line distance between two tiles. For example, (1, 1) to (4, 5)
        /// gives X = 3 and Y = 4, so the result is 5. The early returns give the same exact values
        /// for shared rows or columns.
        /// </summary>
        public static double GetDistanceBetweenPoints2D(Point From, Point To)
        {
            Vector2D Point1 = new Vector2D(From.X, From.Y);
            Vector2D Point2 = new Vector2D(To.X, To.Y);

            // The horizontal distance, that is e.g. from x - coord: 1 to 5
            double X = Math.Abs(Point1.X - Point2.X);

            // The vertical distance. This is from y - coord: 1 to 5
            double Y = Math.Abs(Point1.Y - Point2.Y);

            //Same point.
            if (X == 0 && Y == 0)
                return 0;

            //No horizontal distance. Simply return the vertical distance.
            if (X == 0)
                return Y;

            //No vertical distance. Simply return the horizontal distance.
            if (Y == 0)
                return X;

            //Pythagorean Theorem
            double Z = Math.Sqrt((X * X) + (Y * Y));

            //Return the distance.
            return Z;
        }
        #endregion

        #region Split Figure
        /// <summary>
        /// Keeps only the part codes listed below from a figure string and rebuilds them in a fixed
        /// order: ha, he, hr, hd, ea, fa, ch, cc, ca, lg, wa, sh, each followed by a dot. Other
        /// parts are dropped. For each code it takes the text after the code's first occurrence, up
        /// to the next dot. Example: "hr-100-40.hd-180-1.sh-290-80" gives
        /// "hr-100-40.hd-180-1.sh-290-80.". The trailing dot lets Poof append further parts
        /// directly.
        /// </summary>
        public static string SplitFigure(string _Figure)
        {
            string NewFigure;

            string _lF_hr = null;
            // A part code that is absent stays null and is left out of the rebuilt figure.
            if (_Figure.ToLower().Contains("hr"))
            {
                // The pattern is two plain letters, so Regex.Split cuts at every occurrence;
                // element [1] is the text between the first occurrence and the next one or the
                // end.
                string _sF_hr = Regex.Split(_Figure, "hr")[1];
                _lF_hr = _sF_hr.Split('.')[0];
            }

            string _lF_hd = null;
            if (_Figure.ToLower().Contains("hd"))
            {
                string _sF_hd = Regex.Split(_Figure, "hd")[1];
                _lF_hd = _sF_hd.Split('.')[0];
            }

            string _lF_he = null;
            if (_Figure.ToLower().Contains("he"))
            {
                string _sF_he = Regex.Split(_Figure, "he")[1];
                _lF_he = _sF_he.Split('.')[0];
            }

            string _lF_ha = null;
            if (_Figure.ToLower().Contains("ha"))
            {
                string _sF_ha = Regex.Split(_Figure, "ha")[1];
                _lF_ha = _sF_ha.Split('.')[0];
            }

            string _lF_ea = null;
            if (_Figure.ToLower().Contains("ea"))
            {
                string _sF_ea = Regex.Split(_Figure, "ea")[1];
                _lF_ea = _sF_ea.Split('.')[0];
            }

            string _lF_fa = null;
            if (_Figure.ToLower().Contains("fa"))
            {
                string _sF_fa = Regex.Split(_Figure, "fa")[1];
                _lF_fa = _sF_fa.Split('.')[0];
            }

            string _lF_ch = null;
            if (_Figure.ToLower().Contains("ch"))
            {
                string _sF_ch = Regex.Split(_Figure, "ch")[1];
                _lF_ch = _sF_ch.Split('.')[0];
            }

            string _lF_cc = null;
            if (_Figure.ToLower().Contains("cc"))
            {
                string _sF_cc = Regex.Split(_Figure, "cc")[1];
                _lF_cc = _sF_cc.Split('.')[0];
            }

            string _lF_ca = null;
            if (_Figure.ToLower().Contains("ca"))
            {
                string _sF_ca = Regex.Split(_Figure, "ca")[1];
                _lF_ca = _sF_ca.Split('.')[0];
            }

            string _lF_lg = null;
            if (_Figure.ToLower().Contains("lg"))
            {
                string _sF_lg = Regex.Split(_Figure, "lg")[1];
                _lF_lg = _sF_lg.Split('.')[0];
            }

            string _lF_wa = null;
            if (_Figure.ToLower().Contains("wa"))
            {
                string _sF_wa = Regex.Split(_Figure, "wa")[1];
                _lF_wa = _sF_wa.Split('.')[0];
            }

            string _lF_sh = null;
            if (_Figure.ToLower().Contains("sh"))
            {
                string _sF_sh = Regex.Split(_Figure, "sh")[1];
                _lF_sh = _sF_sh.Split('.')[0];
            }

            NewFigure = "";
            // Partes holds code and value pairs, so the loop steps by two and reads each value at
            // i + 1.
            string[] Partes = { "ha", _lF_ha, "he", _lF_he, "hr", _lF_hr, "hd", _lF_hd, "ea", _lF_ea, "fa", _lF_fa, "ch", _lF_ch, "cc", _lF_cc, "ca", _lF_ca, "lg", _lF_lg, "wa", _lF_wa, "sh", _lF_sh };
            for (int i = 0; i < Partes.Length; i += 2)
            {
                // A part whose code was absent is null and leaves no trace in the result.
                if (Partes[i + 1] != null)
                    NewFigure += Partes[i] + Partes[i + 1] + ".";
            }

            return NewFigure;
        }
        #endregion

        #region Poof
        /// <summary>
        /// Rebuilds the avatar's look and motto from roleplay state and sends them to the client
        /// and the room. It starts from the current look and motto, or from MiRopa and "Ciudadano"
        /// when Type is "poof" in any case. The dead, arrested and working checks then run in that
        /// order. Each one that applies rewrites the look from the previous result through
        /// SplitFigure plus its own clothes and replaces the motto, so when several apply, the
        /// working motto wins.
        /// </summary>
        public static void Poof(GameClient Client, string Type = "")
        {
            string Extra = "";
            string Summery = Client.GetHabbo().Look;
            string Status = Client.GetHabbo().Motto;
            string Gender = Client.GetHabbo().Gender;

            if (Type.ToLower() == "poof")
            {
                Summery = Client.GetRoleplay().MiRopa;
                Status = "Ciudadano";
            }

            if (Client.GetRoleplay().Muerto)
            {
                // Gender is compared case-insensitively. A gender other than m or f leaves the
                // look as it is, while the motto below is still set.
                if (Gender.ToLower() == "m")
                    Summery = SplitFigure(Summery) + "lg-280-83.ch-215-83";

                if (Gender.ToLower() == "f")
                    Summery = SplitFigure(Summery) + "lg-710-83.ch-635-83";

                Status = "[Muerto] Ciudadano";
            }

            if (Client.GetRoleplay().Arrestado)
            {
                if (Gender.ToLower() == "m")
                    Summery = SplitFigure(Summery) + "lg-280-1323.sh-3016-92.ch-220-1323";

                if (Gender.ToLower() == "f")
                    Summery = SplitFigure(Summery) + "lg-710-1323.sh-3016-92.ch-3067-1323";

                Status = "[PRISIONERO] Convicto [#1]";
            }

            if (Client.GetRoleplay().Trabajando)
            {
                // Company clothes are appended unless the user is a manager and the clothes text
                // contains "*". In that case Extra stays empty and the look is only the
                // SplitFigure result.
                if (Gender.ToLower() == "m" && (!Client.GetRoleplay().Empresa.Gerente || !Client.GetRoleplay().Empresa.RopaHombre.Contains("*")))
                    Extra = Client.GetRoleplay().Empresa.RopaHombre;

                if (Gender.ToLower() == "f" && (!Client.GetRoleplay().Empresa.Gerente || !Client.GetRoleplay().Empresa.RopaMujer.Contains("*")))
                    Extra = Client.GetRoleplay().Empresa.RopaMujer;

                Summery = SplitFigure(Summery) + Extra;
                Status = "[Trabajando] " + Client.GetRoleplay().Empresa.PuestoMision;
            }

            // The look packet goes to the client even when it is not in a room, but the stored
            // Look and Motto change only when a room user exists.
            Client.SendPacket(new AvatarAspectUpdateComposer(Summery, Gender));

            RoomUser User = Client.GetRoomUser();
            if (User != null)
            {
                Client.GetHabbo().Look = Summery;
                // An asleep user's motto gets the "[Ausente] " prefix in front of the new status.
                if (User.IsAsleep)
                    Client.GetHabbo().Motto = "[Ausente] " + Status;
                else
                    Client.GetHabbo().Motto = Status;

                // The user is sent the change with true, and the rest of the room with false.
                Client.SendPacket(new Plus.Communication.Packets.Outgoing.Rooms.Engine.UserChangeComposer(User, true));

                if (Client.GetHabbo().CurrentRoom != null)
                    Client.GetHabbo().CurrentRoom.SendPacket(new Plus.Communication.Packets.Outgoing.Rooms.Engine.UserChangeComposer(User, false), false);
            }
        }
        #endregion


        #endregion
    }
}
