using System.Collections.Generic;
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Roleplay.Eventos
{
    /// <summary>
    /// Los modos de evento.
    /// </summary>
    public enum Eventos
    {
        None,
        UnoVsUno,
        Nascar,
        SoloQueueGuns
    }

    /// <summary>
    /// Un evento en curso en el que participa el jugador (Rol.Evento).
    /// </summary>
    public interface IEvento
    {
        Eventos GetGameMode();
        bool Finished();
        void Check();
        bool HasGameStarted();
        bool IsGameStarting();
        int GetPlayerCount();
        int GetMaxPlayers();
        EquiposEventos GetTeam(string teamName);
        List<int> GetPlayers();
        bool AddPlayerToGame(GameClient player, EquiposEventos team);
        void RemovePlayerFromGame(GameClient player, bool Winner = false);
    }
}
