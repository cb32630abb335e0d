/*
 * Runs a one-against-one event. Check drives it: it drops players who disconnected, left their
 * room or joined another event; it ends the game once started with at most one player left; and it
 * calls Start when the list reaches MaxPlayers. Start launches a countdown thread per player that
 * sets GameStarted after about eleven seconds. Winner rewards the last player, announces the
 * result to the room and calls Stop, which only sets the flag that Finished reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plus.HabboHotel.GameClients;
using System.Threading;
using Plus;
using Plus.Core;

namespace Plus.HabboHotel.Roleplay.Eventos.Tipos
{
    public class UnoVsUno : IEvento
    {
        private int MaxPlayers;
        private Eventos GameMode;
        private bool GameStarted;
        private bool GameIsStarting;
        /// <summary>
        /// Holds user ids, not clients; each client is looked up through the client manager on
        /// every use.
        /// </summary>
        private List<int> Players;
        /// <summary>
        /// Set only by Stop and read through Finished.
        /// </summary>
        public bool finished = false;

        public UnoVsUno(int maxPlayers, Eventos gameMode)
        {
            MaxPlayers = maxPlayers;
            GameMode = gameMode;
            GameStarted = false;
            GameIsStarting = false;
            Players = new List<int>();
        }

        public bool Finished()
        {
            return finished;
        }

        public string GetName()
        {
            return "UnoVsUno";
        }

        /* Gamemode Methods */

        public void Start()
        {
            try
            {

                // Set before the threads start, so a Check that runs during the countdown does not
                // call Start a second time. It is never reset.
                GameIsStarting = true;

                lock (Players)
                {
                    foreach (var pl in Players)
                    {

                        GameClient Player = PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(pl);

                        // Declared inside the loop, so each thread's closure gets its own counter.
                        int Counter = 11;

                        new Thread(() =>
                        {
                            while (Counter > 0)
                            {


                                if (Player != null)
                                {
                                    // Trace from 11: the first pass sends the "en un momento"
                                    // whisper, and the passes with 10 down to 1 send "N segundos",
                                    // each followed by a one-second sleep. After the sleep that
                                    // brings Counter to 0, the start message goes out and the loop
                                    // ends, about eleven seconds in total.
                                    if (Counter == 11)
                                        Player.SendWhisper("1vs1 comenzara en un momento.", 1);
                                    else
                                        Player.SendWhisper("1vs1 Comenzara en  " + Counter + " segundos.", 1);
                                }

                                Counter--;
                                Thread.Sleep(1000);
                                if (Counter == 0)
                                {
                                    if (Player != null)
                                    {
                                        if (Player.GetRoleplay() != null)
                                        {
                                            Player.SendWhisper("¡Comienza el juego!", 1);
                                            Player.GetRoleplay().ActualizarEstadisticas(true, true);
                                        }
                                    }
                                    // Every player's thread sets this flag; the first thread to
                                    // finish marks the game as started for Check.
                                    GameStarted = true;
                                }
                            }

                        }).Start();
                    }
                }
                }catch (Exception e) { ExceptionLogger.LogRoleplayException(e); }
        }

        public void Stop()
        {
            finished = true;
        }

        public void Winner()
        {
            try
            {
                // Check calls this only when exactly one player remains, so index 0 is that
                // player.
                GameClient Winner = PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(Players[0]);

                if (Winner != null)
                {
                    if (Winner.GetRoleplay() != null)
                        Winner.GetRoleplay().ActualizarEstadisticas(true, true);

                    Winner.SendNotification("¡Felicidades! Ganaste la ronda.");
                    // Removing the winner takes them out of Players and clears their event before
                    // the room announcement.
                    RemovePlayerFromGame(Winner);


                    if (Winner.GetHabbo() != null)
                    {
                        if (Winner.GetHabbo().CurrentRoom != null)
                        {
                            if (Winner.GetHabbo().CurrentRoom.GetRoomUserManager() != null)
                            {
                                if (Winner.GetHabbo().CurrentRoom.GetRoomUserManager().GetRoomUsers() != null)
                                {
                                    lock (Winner.GetHabbo().CurrentRoom.GetRoomUserManager().GetRoomUsers())
                                    {
                                        foreach (Rooms.RoomUser User in Winner.GetHabbo().CurrentRoom.GetRoomUserManager().GetRoomUsers())
                                        {
                                            if (User != null && !User.IsBot && User.GetClient() != null)
                                                User.GetClient().SendWhisper("[1vs1] " + Winner.GetHabbo().Username + " gano la ronda.", 33);
                                        }
                                    }
                                }
                            }
                        }
                    }

                }

                // Runs even when the winner's client is gone, so the event still ends.
                Stop();
                }catch (Exception e) { ExceptionLogger.LogRoleplayException(e); }
        }
        public void Check()
        {
            try
            {
                // Does nothing while this mode is not listed among the running events.
                if (AdmEventos.RunningGames.ContainsKey(Eventos.UnoVsUno))
                {
                    //Verificación de jugadores vivos.
                    if (Players.Count > 0)
                    {
                        foreach (int team in Players)
                        {
                            GameClient client = PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(team);
                            if (client == null || client.GetHabbo() == null || client.GetRoleplay() == null || client.GetRoomUser() == null || client.GetRoomUser().RoomId <= 0 || client.GetHabbo().CurrentRoom == null || client.GetHabbo().CurrentRoomId <= 0)
                            {
                                Players.Remove(team);
                                // Removing from Players inside its own foreach would make the next
                                // enumeration step throw, so the loop stops after one removal. Any
                                // further stale players are dropped on later calls.
                                break;//Evita hacer mas llamadas
                            }
                            else
                            {
                                if (client.GetRoleplay().Evento != this)
                                {
                                    Players.Remove(team);
                                    break;//Evita hacer mas llamadas
                                }
                            }
                        }
                    }

                    //Verificamos si el juego ya termino o si estamos listos para empezarlo
                    if (GameStarted && Players.Count <= 1)
                    {
                        // With one player left the game goes to Winner; with none left it simply
                        // stops.
                        if (Players.Count == 1)
                            Winner();
                        else
                            Stop();
                        return;
                    }

                    // Start runs only when the list is exactly full and no start is already under
                    // way.
                    if (Players.Count == MaxPlayers && !GameStarted && !GameIsStarting)
                        Start();
                }
            }catch (Exception e) { ExceptionLogger.LogRoleplayException(e); }
        }

        public bool AddPlayerToGame(GameClient player, EquiposEventos team)
        {
            try
            {
                // A user already in the list is refused with false, and an exception also yields
                // false.
                if (Players.Contains(player.GetHabbo().Id))
                    return false;

                Players.Add(player.GetHabbo().Id);
                player.GetHabbo().Motto = "Jugando 1vs1.";
                Juego.Poof(player, "");
                return true;

            }catch (Exception e) { ExceptionLogger.LogRoleplayException(e); return false; }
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

        public void RemovePlayerFromGame(GameClient player, bool Winner = false)
        {
            try
            {
                if (player.GetRoleplay() == null)
                    return;

                // Acts only when the player's current event is this one, so a player who has
                // already moved to another event is left alone.
                if (player.GetRoleplay().Evento == this)
                {
                    Players.Remove(player.GetHabbo().Id);
                    Juego.Poof(player, "poof");
                    player.GetRoleplay().Evento = null;
                    player.GetRoleplay().ActualizarEstadisticas();
                }
            }catch(Exception e) { ExceptionLogger.LogRoleplayException(e); }
        }

        /* Getter Methods */

        public int GetPlayerCount()
        {
            return Players.Count;
        }

        public int GetMaxPlayers()
        {
            return MaxPlayers;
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

        public EquiposEventos GetTeam(string teamName)
        {
            return null;
        }

        public Dictionary<string, EquiposEventos> GetTeams()
        {
            return null;
        }

        public List<int> GetPlayers()
        {
            // Returns the live list, so any change the caller makes changes this game's players.
            return Players;
        }

        /// <summary>
        /// Always returns a new empty list, because this mode has no bots.
        /// </summary>
        public List<Rooms.RoomUser> GetBots()
        {
            List<Rooms.RoomUser> Bots = new List<Rooms.RoomUser>();
            return Bots;
        }

    }
}
