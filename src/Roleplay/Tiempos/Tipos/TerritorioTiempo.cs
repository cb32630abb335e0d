/*
 * Runs one mafia member's five-minute territory capture in the current room. Each Execute call
 * removes 1000 ms and checks that the member is still near Juego.FurniTerritorio, awake, alive,
 * free and in a mafia; any failure clears the capture fields and ends the timer. Every 60 calls it
 * lowers the minute counter and warns the defending mafia, whose id is held in TerritorioMafia. On
 * completion it gives one random reward to every online member of the capturing mafia, updates
 * mafia points and statistics, records the new owner through Juego.ActualizarTerritorio and
 * notifies both mafias.
 */
using System;

using Plus.HabboHotel.Users;
using Plus.HabboHotel.Roleplay.Mafias;

namespace Plus.HabboHotel.Roleplay.Tiempos.Tipos
{
    /// <summary>
    /// Capturando territorio.
    /// </summary>
    public class TerritorioTiempo : TiempoRol
    {
        public TerritorioTiempo(string Tipo, GameClients.GameClient Client, int Tiempo, bool Duracion, object[] Parametros) : base(Tipo, Client, Tiempo, Duracion, Parametros)
        {
            // 5 × 1000 × 60 = 300,000 ms, set here regardless of the Tiempo passed to the
            // constructor.
            TiempoRestante = 5 * 1000 * 60;
        }

        public override void Execute()
        {
            try
            {
                if (Client == null || Client.GetHabbo() == null || Client.GetRoleplay() == null)
                {
                    Finalizar();
                    return;
                }

                // Without a room user the call returns before counting, so the capture pauses for
                // that call instead of being cancelled.
                if (Client.GetRoomUser() == null)
                    return;

                // An arrested member may keep capturing only while Fugado is set. Leaving the
                // range of Juego.FurniTerritorio, falling asleep or losing the mafia cancels the
                // capture.
                if (!Client.GetRoleplay().CapturandoTerritorio || (Client.GetRoleplay().Arrestado && !Client.GetRoleplay().Fugado) || Client.GetRoleplay().Muerto || Client.GetHabbo().GetRoomUser().IsAsleep || !Client.GetRoleplay().DistanciaItem(Client.GetHabbo().CurrentRoom, Juego.FurniTerritorio) || Client.GetRoleplay().MiMafia == null)
                {
                    Juego.Chat(Client, "*dejo capturar el territorio*", 3);
                    Client.GetRoleplay().TerritorioMafia = 0;
                    Client.GetRoleplay().CapturandoTerritorio = false;
                    Client.GetRoleplay().TerritorioTiempo = 0;
                    Finalizar();
                    return;
                }

                TiempoCuenta++;
                TiempoRestante = TiempoRestante - 1000;

                // TerritorioTiempo is decremented before the whisper below reads it, so the
                // whisper shows the updated minute count.
                if (TiempoCuenta == 60) //Reducir de minuto en minuto.
                    Client.GetRoleplay().TerritorioTiempo--;

                if (TiempoRestante > 0)
                {
                    if (TiempoCuenta == 60)
                    {
                        Juego.Chat(Client, "*marcado su nuevo territorio, tapando graffitis viejos*", 7);
                        Client.SendWhisper("Te restan " + Client.GetRoleplay().TerritorioTiempo + " minuto(s) para capturar el territorio");
                        // The last argument is the defending mafia's id, so this warning goes to
                        // the mafia being captured from, not to the capturer's own.
                        PlusEnvironment.GetGame().GetClientManager().RadioMafia(Client, "La mafia " + Client.GetRoleplay().MiMafia.Nombre + " esta capturando tu territorio: " + Client.GetHabbo().CurrentRoom.RoomData.Name, Client.GetRoleplay().TerritorioMafia);
                        TiempoCuenta = 0;
                    }
                }
                else
                {
                    NivelesRol.darExperiencia(Client, 10);
                    Client.GetRoleplay().CapturandoTerritorio = false;
                    Client.GetRoleplay().TerritorioTiempo = 0;
                    Juego.Chat(Client, "*capturo el territorio " + Client.GetHabbo().CurrentRoom.RoomData.Name + " en nombre de " + Client.GetRoleplay().MiMafia.Nombre + " *", 26);
                    // Random.Next(1, 4) yields 1, 2 or 3, one value per reward branch below, and
                    // the reward amount ranges from 1 to 99.
                    int PremioTipo = new Random().Next(1, 4);
                    int PremioValor = new Random().Next(1, 100);

                    if (PremioTipo == 1)
                    {
                        // The client collection is locked while it is walked, and every member of
                        // the capturing mafia, the capturer included, is rewarded in one pass.
                        // Clients without a Habbo are passed over by the empty if.
                        lock (PlusEnvironment.GetGame().GetClientManager().GetClients)
                        {
                            foreach (GameClients.GameClient Usuario in PlusEnvironment.GetGame().GetClientManager().GetClients)
                            {
                                if (Usuario == null || Usuario.GetHabbo() == null) { }
                                else
                                {
                                    if (Usuario.GetRoleplay().MiMafia == null) { continue; }
                                    if (Usuario.GetRoleplay().MiMafia.Id != Client.GetRoleplay().MiMafia.Id) { continue; }
                                    Habbo GanarCreditos = Usuario.GetHabbo();
                                    GanarCreditos.Credits += PremioValor;
                                    Usuario.GetRoleplay().ActualizarCreditos();
                                    Usuario.SendWhisper("[Mafia]: Recibiste $" + PremioValor + " de premio por capturar un territorio");
                                }
                            }
                        }
                    }
                    else if (PremioTipo == 2)
                    {
                        lock (PlusEnvironment.GetGame().GetClientManager().GetClients)
                        {
                            foreach (GameClients.GameClient Usuario in PlusEnvironment.GetGame().GetClientManager().GetClients)
                            {
                                if (Usuario == null || Usuario.GetHabbo() == null) { }
                                else
                                {
                                    if (Usuario.GetRoleplay().MiMafia == null) { continue; }
                                    if (Usuario.GetRoleplay().MiMafia.Id != Client.GetRoleplay().MiMafia.Id) { continue; }
                                    // A member with no equipped weapon gets no bullets; the reward
                                    // is added to the equipped weapon's BalasInv.
                                    if (Usuario.GetRoleplay().ArmaEquipada == null) { continue; }
                                    RolArmas EnviarBala = Usuario.GetRoleplay().ArmaEquipada;
                                    EnviarBala.BalasInv += PremioValor;
                                    Usuario.SendWhisper("[Mafia]: Recibiste " + PremioValor + " balas de premio por capturar un territorio");
                                }
                            }
                        }
                    }
                    else if (PremioTipo == 3)
                    {
                        lock (PlusEnvironment.GetGame().GetClientManager().GetClients)
                        {
                            foreach (GameClients.GameClient Usuario in PlusEnvironment.GetGame().GetClientManager().GetClients)
                            {
                                if (Usuario == null || Usuario.GetHabbo() == null) { }
                                else
                                {
                                    if (Usuario.GetRoleplay().MiMafia == null) { continue; }
                                    if (Usuario.GetRoleplay().MiMafia.Id != Client.GetRoleplay().MiMafia.Id) { continue; }
                                    // A member with no equipped car gets no fuel; the reward is
                                    // added to that car's Combustible.
                                    if (Usuario.GetRoleplay().AutoEquipado == null) { continue; }
                                    RolAutos ContarGasolina = Usuario.GetRoleplay().AutoEquipado;
                                    ContarGasolina.Combustible += PremioValor;
                                    Usuario.SendWhisper("[Mafia]: Recibiste " + PremioValor + " litros de combustible de premio por capturar un territorio");
                                }
                            }
                        }
                    }

                    Client.GetHabbo().GetStats().AchievementPoints += 10;
                    NivelesRol.darExperienciaMafia(Client, 15);
                    // The capturing mafia gains 10 points here, on top of the 15 mafia experience
                    // and 10 achievement points given to the capturer.
                    RolMafia Logrados = Client.GetRoleplay().MiMafia;
                    Logrados.Puntos += 10;
                    Mafias.Mafias.ActualizarEstadisticas(Client);
                    // Ownership is recorded against the room the capturer's room user is in.
                    Juego.ActualizarTerritorio(Client.GetRoleplay().MiMafia.Id, Client.GetHabbo().GetRoomUser().RoomId);
                    PlusEnvironment.GetGame().GetClientManager().RadioMafia(Client, "La mafia acaba de capturar el territorio  " + Client.GetHabbo().CurrentRoom.RoomData.Name, Client.GetRoleplay().MiMafia.Id);
                    // This second broadcast still reads TerritorioMafia to reach the losing mafia,
                    // which is why that field is cleared only afterward.
                    PlusEnvironment.GetGame().GetClientManager().RadioMafia(Client, "La mafia " + Client.GetRoleplay().MiMafia.Nombre + " acaba de capturar tu territorio: " + Client.GetHabbo().CurrentRoom.RoomData.Name, Client.GetRoleplay().TerritorioMafia);
                    Juego.InsertarLogroMafia(Client.GetRoleplay().MiMafia.Id, "La mafia capturo el territorio " + Client.GetHabbo().CurrentRoom.RoomData.Name, 4);
                    Client.GetRoleplay().TerritorioMafia = 0;
                    Finalizar();
                }
            }
            catch (Exception e)
            {
                // Any exception ends the capture timer through Finalizar, without clearing
                // CapturandoTerritorio or the other capture fields.
                Finalizar();
            }
        }
    }
}
