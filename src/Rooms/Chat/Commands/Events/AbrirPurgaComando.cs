/*
 * Starts the purge event from a chat command. If the shared Juego.EstadoPurga flag is already set,
 * it only whispers back to the caller. Otherwise it walks the client manager's client list under a
 * lock. For each client that is in a room and has a room user and roleplay data, it starts a
 * background countdown thread and resets that client's purge points. When a thread's countdown
 * reaches zero, it clears the shared wanted list, releases that client from arrest and sets
 * EstadoPurga, which CerrarPurgaComando later checks and clears. If anything throws, every client
 * in a room is told the purge could not start.
 */
using System;
using System.Threading;
using Plus.Communication.Packets.Outgoing;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Communication.Packets.Outgoing.Navigator;
using Plus.Communication.Packets.Outgoing.Rooms.Avatar;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Rooms.Chat;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Events
{
    class AbrirPurgaComando : IChatCommand
    {
        public string PermissionRequired => "comando_evento_abrir_purga";

        public string Parameters => "";

        public string Description => "Abrir evento purga.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // The flag is set by the countdown threads, not by this method, so it stays false
            // until the first countdown finishes.
            if (Juego.EstadoPurga == true)
            {
                Session.SendWhisper("Ya esta en progreso el evento de purga.");
                return;
            }
            try
            {
                // The lock is held only while the loop runs here; the countdown threads started
                // inside never take it.
                lock (PlusEnvironment.GetGame().GetClientManager().GetClients)
                {
                    foreach (GameClient Client in PlusEnvironment.GetGame().GetClientManager().GetClients)
                    {
                        // Clients that fail any of these checks get no countdown and keep their
                        // purge points.
                        if (Client == null) { continue; }
                        if (Client.GetHabbo() == null) { continue; }
                        if (Client.GetHabbo().CurrentRoom == null) { continue; }
                        if (Client.GetRoomUser() == null) { continue; }
                        if (Client.GetRoleplay() == null) { continue; }

                        // Counter is declared inside the loop, so each thread captures its own
                        // copy. Starting at 11 gives one "about to start" whisper, then whispers
                        // for 10 down to 1, one second apart.
                        var Counter = 11;
                        new Thread(() =>
                        {
                            while (Counter > 0)
                            {
                                if (Client != null)
                                {
                                    if (Counter == 11)
                                        Client.SendWhisper("La purga esta por comenzar.", 1);
                                    else
                                        Client.SendWhisper("La purga comienza en " + Counter + " segundos!", 1);
                                }
                                Counter--;
                                Thread.Sleep(1000);

                                // This is checked after the decrement and the sleep. When Counter
                                // goes from 1 to 0, activation happens about 11 seconds after the
                                // thread started, and the loop then exits.
                                if (Counter == 0)
                                {
                                    Client.SendWhisper("La purga esta activada, todo crimen es legal.", 34);
                                    // Every client's thread clears the shared list and sets the
                                    // flag, so these steps repeat once per counted-down client.
                                    Juego.ListaBuscados.Clear();
                                    var Rp = Client.GetRoleplay();
                                    // Only the arrest of this thread's client is lifted.
                                    if (Rp != null && Rp.Arrestado)
                                    {
                                        Rp.Arrestado = false;
                                        Rp.ArrestadoDurante = 0;
                                    }
                                    Juego.EstadoPurga = true;

                                }
                            }
                        }).Start();
                        // This runs right after Start, so the points are zeroed before the
                        // countdown ends.
                        Client.GetRoleplay().PuntosPurga = 0; 
                    }
                }
                
            }
            catch (Exception)
            {
                // The failure notice uses a looser filter than the start loop and does not require
                // roleplay data.
                lock (PlusEnvironment.GetGame().GetClientManager().GetClients)
                {
                    foreach (GameClient Client in PlusEnvironment.GetGame().GetClientManager().GetClients)
                    {
                        if (Client == null) { continue; }
                        if (Client.GetHabbo() == null) { continue; }
                        if (Client.GetHabbo().CurrentRoom == null) { continue; }
                        if (Client.GetRoomUser() == null) { continue; }

                        Client.SendWhisper("No se pudo iniciar la purga, contacta a la administración.");
                    }
                }
            }
        } 
    }
}
