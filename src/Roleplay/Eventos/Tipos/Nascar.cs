/*
 * Runs one race event that implements IEvento and tracks entrants only as user ids in Players.
 * Players join through AddPlayerToGame. Check acts only while AdmEventos.RunningGames holds a
 * Nascar entry: it prunes ids that Juego.OfflineCheck flags, calls Start when the roster reaches
 * MaxPlayers, and calls Stop when too few remain after the start. Start runs a countdown for each
 * player on a background thread, and the end of that countdown flips GameStarted and
 * GameIsStarting. Winner pays Prize, removes the winner, announces the result to every connected
 * client and ends the game through Stop.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Timers;
using System.Runtime.CompilerServices;
using Plus.Core;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Communication.Packets.Outgoing.Rooms.Avatar;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Groups;
using Plus.HabboHotel.Rooms;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.Utilities;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Rooms.PathFinding;
using Plus.Communication.Packets.Outgoing.Rooms.Avatar;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using MySql.Data.MySqlClient;
using Plus.Database.Interfaces;
using log4net;
using Plus.HabboHotel.Users;
using Plus.Database;
using Plus.Communication.Packets.Outgoing.Navigator;
using Plus.Communication.Packets;
using Plus.Communication.Packets.Outgoing;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;
using Plus.Communication.Packets.Outgoing.Navigator;
using Plus;
using System.Data.SqlClient;
using Plus.Communication.Packets.Outgoing.Rooms.Notifications;
using Plus.HabboHotel.Roleplay.Combate;
using System.Collections.Concurrent;
using Plus.HabboHotel.Roleplay.Extras;
using Newtonsoft.Json;

namespace Plus.HabboHotel.Roleplay.Eventos.Tipos
{
    public class Nascar : IEvento
    {
        private int MaxPlayers;
        private Eventos GameMode;

        private bool GameStarted;
        private bool GameIsStarting;

        /// <summary>
        /// User ids of the current entrants. AddPlayerToGame keeps it free of duplicates, and Check
        /// and RemovePlayerFromGame remove entries from it.
        /// </summary>
        private List<int> Players;

        public Dictionary<string, EquiposEventos> Teams;

        private AdmNascar Manager;

        /// <summary>
        /// AdmNascar.Initialize, called from the constructor, changes this to 80. Winner adds it to
        /// the winner's GOTWPoints.
        /// </summary>
        public int Prize = 0;

        /// <summary>
        /// Only Stop sets this, and Finished reports it.
        /// </summary>
        public bool finished = false;

        /// <summary>
        /// GameIsStarting keeps its default of false, so a new game is neither started nor starting
        /// until Check sees a full roster.
        /// </summary>
        public Nascar(int maxPlayers, Eventos gameMode)
        {
            MaxPlayers = maxPlayers;
            GameMode = gameMode;

            GameStarted = false;

            Players = new List<int>();

            Teams = new Dictionary<string, EquiposEventos>();

            Manager = new AdmNascar();

            Manager.Initialize(this);
        }


        public bool Finished()
        {
            return finished;
        }
        public string GetName()
        {
            return "Nascar";
        }

        /// <summary>
        /// Each player gets a separate thread. Player and Counter are declared inside the loop
        /// body, so every lambda captures its own copies instead of sharing one.
        /// </summary>
        public void Start()
        {
            try
            {
                GameIsStarting = true;

                foreach (int PlayerId in Players)
                {
                    // Looked up once, before the thread starts. If the user is offline at that
                    // moment, Player is null: the thread still sleeps through the countdown but
                    // sends nothing and never sets the state flags.
                    GameClient Player = PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(PlayerId);

                    // 11 gives one opening message followed by 10 numbered ones. The loop whispers
                    // at 11, 10, …, 1, decrementing and sleeping one second after each, so the
                    // final message arrives after about 11 seconds, when Counter reaches 0.
                    int Counter = 11;

                    new Thread(() =>
                    {
                        while (Counter > 0)
                        {
                            if (Player != null)
                            {
                                if (Counter == 11)
                                    Player.SendWhisper("¡La carrera comenzara en un momento!", 1);
                                else
                                    Player.SendWhisper("La carrera comenzara en " + Counter + " segundos.", 1);
                            }
                            Counter -= 1;
                            Thread.Sleep(1000);

                            if (Counter == 0)
                            {
                                if (Player != null)
                                {
                                    if (Player.GetRoleplay() != null)
                                    {
                                        Player.SendWhisper("¡A correr!", 1);
                                        Player.GetRoleplay().ActualizarEstadisticas(true, true);
                                        // Every thread whose player still has a roleplay object
                                        // sets these flags. Until the first one does,
                                        // GameIsStarting stays true and Check skips both the
                                        // pruning and the start test.
                                        GameStarted = true;
                                        GameIsStarting = false;
                                    }
                                }
                            }
                        }
                    }).Start();
                }
            }
            catch (Exception e)
            {
                ExceptionLogger.LogRoleplayException(e);
            }
        }

        public void Stop()
        {
            try
            {
                // Set before the room work, so Finished reports true even if the room loop then
                // throws.
                finished = true;

                // Finds rooms by a case-sensitive search for the lowercase text "nascar" in their
                // Description, then passes each match's Id to the room manager's LoadRoom.
                List<Room> NascarRooms = PlusEnvironment.GetGame().GetRoomManager().GetRooms().Where(x => x.Description.Contains("nascar")).ToList();
                if (NascarRooms.Count > 0)
                {
                    lock (NascarRooms)
                    {
                        foreach (Room Room in NascarRooms)
                        {
                            PlusEnvironment.GetGame().GetRoomManager().LoadRoom(Room.Id);
                        }
                    }
                }
            }
            catch (Exception e) { ExceptionLogger.LogRoleplayException(e); }
        }

        public void Winner(GameClient Player)
        {
            try
            {
                if (Player != null)
                {
                    if (Player.GetRoleplay() != null)
                        Player.GetRoleplay().ActualizarEstadisticas(true, true);
                    Habbo roleplayleo = Player.GetHabbo();
                    // checked makes an integer overflow in the addition throw OverflowException.
                    // The catch logs it, and the Stop call below is then skipped.
                    checked
                    {
                        roleplayleo.GOTWPoints += Prize;
                        Player.SendPacket(new HabboActivityPointNotificationComposer(Player.GetHabbo().GOTWPoints, Prize, 103));
                    }

                    // Called without Win, so it does not call back into Winner. It removes the id
                    // from Players only if the player's Evento is this game.
                    RemovePlayerFromGame(Player);

                    // ToList takes a snapshot, so the loop does not enumerate the live client
                    // collection.
                    foreach (GameClient GameClient in PlusEnvironment.GetGame().GetClientManager().GetClients.ToList())
                    {
                        if (GameClient == null || GameClient.GetHabbo() == null)
                            continue;

                        GameClient.SendWhisper("[Carrera] " + Player.GetHabbo().Username + " gano la carrera nascar.", 33);
                    }
                }
                // Also reached when Player is null, so Winner(null) still ends the game.
                Stop();
            }
            catch (Exception e) { ExceptionLogger.LogRoleplayException(e); }
        }

        public void Check()
        {
            try
            {
                if (AdmEventos.RunningGames.ContainsKey(Eventos.Nascar))
                {
                    if (Players.Count > 0 && !GameIsStarting)
                    {
                        // Matches are copied into a list first, because removing from Players
                        // while its Where query is still being enumerated would throw
                        // InvalidOperationException.
                        var Remove = Players.Where(x => Juego.OfflineCheck(x, true, this)).ToList();

                        foreach (int Usr in Remove)
                        {
                            Players.Remove(Usr);
                        }
                    }

                    // After the start, five or more players left does nothing, exactly four
                    // returns early, and three or fewer calls Stop; for example, a race that began
                    // with 8 and lost 5 to OfflineCheck stops at 3. Before the start, Start runs
                    // only when the count equals MaxPlayers exactly, such as the 8th join in an
                    // 8-player game.
                    if (GameStarted && !GameIsStarting)
                    {
                        if (Players.Count <= 4)
                        {
                            if (Players.Count <= 3)
                                this.Stop();
                            else
                                return;
                        }
                    }
                    else if (Players.Count == MaxPlayers && !GameStarted && !GameIsStarting)
                        this.Start();
                }
            }
            catch (Exception e)
            {
                ExceptionLogger.LogRoleplayException(e);
            }
        }

        /// <summary>
        /// The team argument is ignored. A repeat join by the same user id returns false and
        /// changes nothing, and any exception, such as one from a null player, is logged and also
        /// reported as false.
        /// </summary>
        public bool AddPlayerToGame(GameClient player, EquiposEventos team)
        {
            try
            {
                if (Players.Contains(player.GetHabbo().Id))
                    return false;

                Players.Add(player.GetHabbo().Id);

                player.GetHabbo().Motto = "Jugando Carreras Nascar.";

                Juego.Poof(player, "");

                return true;
            }
            catch (Exception e)
            {
                ExceptionLogger.LogRoleplayException(e);
                return false;
            }
        }

        public void RemoveTeamMembers(EquiposEventos Team)
        {
        }

        public void NotifyPlayers(string Message)
        {
        }

        public bool CanJoinTeam(EquiposEventos Team)
        {
            return true;
        }

        /// <summary>
        /// With Win true, Winner runs first; it removes the player itself and calls Stop. By the
        /// time the check below runs, Evento no longer points at this game, so nothing more
        /// happens.
        /// </summary>
        public void RemovePlayerFromGame(GameClient player, bool Win = false)
        {
            try
            {
                if (player.GetRoleplay() == null)
                    return;

                if (Win)
                    this.Winner(player);

                // Only a player whose Evento points at this game is removed, so calling this for a
                // player in another event leaves this roster unchanged.
                if (player.GetRoleplay().Evento == this)
                {
                    Players.Remove(player.GetHabbo().Id);

                    Juego.Poof(player, "poof");

                    player.GetRoleplay().Evento = null;
                }
            }
            catch (Exception e) { ExceptionLogger.LogRoleplayException(e); }
        }

        public int GetPlayerCount()
        {
            return Players.Count;
        }

        public int GetMaxPlayers()
        {
            return (MaxPlayers);
        }

        public bool HasGameStarted()
        {
            return GameStarted;
        }

        public bool IsGameStarting()
        {
            return GameIsStarting;
        }

        public Eventos GetGameMode()
        {
            return GameMode;
        }

        /// <summary>
        /// Returns null for every name; Teams is not consulted.
        /// </summary>
        public EquiposEventos GetTeam(string teamName)
        {
            return null;
        }

        /// <summary>
        /// Returns null, not the Teams dictionary.
        /// </summary>
        public Dictionary<string, EquiposEventos> GetTeams()
        {
            return null;
        }

        /// <summary>
        /// Returns the live Players list, not a copy, so a caller's changes alter the roster that
        /// Check and Start use.
        /// </summary>
        public List<int> GetPlayers()
        {
            return Players;
        }

        public List<RoomUser> GetBots()
        {
            return new List<RoomUser>();
        }
    }
}
